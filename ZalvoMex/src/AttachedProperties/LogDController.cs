/*
 * Declares the attached properties by which an element carries its LogD settings. They cover
 * whether LogD is used, an entity button type, a game id and an enable value, plus button types
 * for contract and expand, the ads item and type keys, and a custom string. Only EntityButtonType
 * has a change callback. The game info manager is read from the Splat locator once, when the type
 * is initialized.
 */
using System.Windows;
using ZalvoMex.Dialogs;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models.EntityButtonType;
using ZalvoMex.ViewModels.Mvvm;
using Splat;

namespace ZalvoMex.AttachedProperties
{
    public static partial class LogDController
    {
        /// <summary>
        /// Resolved in the static initializer, so the registration has to exist before any member
        /// of this class is first touched. A later registration is not picked up.
        /// </summary>
        private static IGameInfoManager _gameInfoManager = Locator.Current.GetService<IGameInfoManager>();
        public static readonly DependencyProperty UseLogDProperty = DependencyProperty.RegisterAttached("UseLogD", typeof(bool), typeof(LogDController), new PropertyMetadata(false));
        /// <summary>
        /// None is the default, and OnEntityButtonTypeChanged runs whenever the type changes.
        /// </summary>
        public static readonly DependencyProperty EntityButtonTypeProperty = DependencyProperty.RegisterAttached("EntityButtonType", typeof(EntityButtonType), typeof(LogDController), new PropertyMetadata(EntityButtonType.None, (OnEntityButtonTypeChanged)));
        /// <summary>
        /// Nullable, so an element with no game has null rather than 0.
        /// </summary>
        public static readonly DependencyProperty GameIdProperty = DependencyProperty.RegisterAttached("GameId", typeof(uint?), typeof(LogDController), new PropertyMetadata(null));
        public static readonly DependencyProperty IsEnableValueProperty = DependencyProperty.RegisterAttached("IsEnableValue", typeof(bool), typeof(LogDController), new PropertyMetadata(false));
        public static readonly DependencyProperty ContractEntityButtonTypeProperty = DependencyProperty.RegisterAttached("ContractEntityButtonType", typeof(EntityButtonType), typeof(LogDController), new PropertyMetadata(EntityButtonType.None));
        public static readonly DependencyProperty ExpandEntityButtonTypeProperty = DependencyProperty.RegisterAttached("ExpandEntityButtonType", typeof(EntityButtonType), typeof(LogDController), new PropertyMetadata(EntityButtonType.None));
        public static readonly DependencyProperty AdsItemKeyProperty = DependencyProperty.RegisterAttached("AdsItemKey", typeof(string), typeof(LogDController), new PropertyMetadata(null));
        public static readonly DependencyProperty AdsTypeKeyProperty = DependencyProperty.RegisterAttached("AdsTypeKey", typeof(string), typeof(LogDController), new PropertyMetadata(null));
        public static readonly DependencyProperty CustomString2Property = DependencyProperty.RegisterAttached("CustomString2", typeof(string), typeof(LogDController), new PropertyMetadata(null));
        private static ILogDHandler _logDHandler;
    }
}
