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
        /// Resolved once, when the type is initialised. If IGameInfoManager is not yet registered
        /// with Splat at that point, the field holds null.
        /// </summary>
        private static IGameInfoManager _gameInfoManager = Locator.Current.GetService<IGameInfoManager>();
        public static readonly DependencyProperty UseLogDProperty = DependencyProperty.RegisterAttached("UseLogD", typeof(bool), typeof(LogDController), new PropertyMetadata(false));
        /// <summary>
        /// Only this property runs a callback on change; the others just store values.
        /// </summary>
        public static readonly DependencyProperty EntityButtonTypeProperty = DependencyProperty.RegisterAttached("EntityButtonType", typeof(EntityButtonType), typeof(LogDController), new PropertyMetadata(EntityButtonType.None, (OnEntityButtonTypeChanged)));
        /// <summary>
        /// Nullable uint, so null means no game id, which is different from id 0.
        /// </summary>
        public static readonly DependencyProperty GameIdProperty = DependencyProperty.RegisterAttached("GameId", typeof(uint?), typeof(LogDController), new PropertyMetadata(null));
        public static readonly DependencyProperty IsEnableValueProperty = DependencyProperty.RegisterAttached("IsEnableValue", typeof(bool), typeof(LogDController), new PropertyMetadata(false));
        /// <summary>
        /// Like EntityButtonType, the contract and expand types default to None.
        /// </summary>
        public static readonly DependencyProperty ContractEntityButtonTypeProperty = DependencyProperty.RegisterAttached("ContractEntityButtonType", typeof(EntityButtonType), typeof(LogDController), new PropertyMetadata(EntityButtonType.None));
        public static readonly DependencyProperty ExpandEntityButtonTypeProperty = DependencyProperty.RegisterAttached("ExpandEntityButtonType", typeof(EntityButtonType), typeof(LogDController), new PropertyMetadata(EntityButtonType.None));
        public static readonly DependencyProperty AdsItemKeyProperty = DependencyProperty.RegisterAttached("AdsItemKey", typeof(string), typeof(LogDController), new PropertyMetadata(null));
        public static readonly DependencyProperty AdsTypeKeyProperty = DependencyProperty.RegisterAttached("AdsTypeKey", typeof(string), typeof(LogDController), new PropertyMetadata(null));
        public static readonly DependencyProperty CustomString2Property = DependencyProperty.RegisterAttached("CustomString2", typeof(string), typeof(LogDController), new PropertyMetadata(null));
        /// <summary>
        /// Not initialised here, so null until assigned.
        /// </summary>
        private static ILogDHandler _logDHandler;

        public static bool GetUseLogD(DependencyObject element) => (bool)element.GetValue(UseLogDProperty);

        public static void SetUseLogD(DependencyObject element, bool value) => element.SetValue(UseLogDProperty, value);

        public static EntityButtonType GetEntityButtonType(DependencyObject element) => (EntityButtonType)element.GetValue(EntityButtonTypeProperty);

        public static void SetEntityButtonType(DependencyObject element, EntityButtonType value) => element.SetValue(EntityButtonTypeProperty, value);

        public static uint? GetGameId(DependencyObject element) => (uint?)element.GetValue(GameIdProperty);

        public static void SetGameId(DependencyObject element, uint? value) => element.SetValue(GameIdProperty, value);

        public static bool GetIsEnableValue(DependencyObject element) => (bool)element.GetValue(IsEnableValueProperty);

        public static void SetIsEnableValue(DependencyObject element, bool value) => element.SetValue(IsEnableValueProperty, value);

        public static EntityButtonType GetContractEntityButtonType(DependencyObject element) => (EntityButtonType)element.GetValue(ContractEntityButtonTypeProperty);

        public static void SetContractEntityButtonType(DependencyObject element, EntityButtonType value) => element.SetValue(ContractEntityButtonTypeProperty, value);

        public static EntityButtonType GetExpandEntityButtonType(DependencyObject element) => (EntityButtonType)element.GetValue(ExpandEntityButtonTypeProperty);

        public static void SetExpandEntityButtonType(DependencyObject element, EntityButtonType value) => element.SetValue(ExpandEntityButtonTypeProperty, value);

        public static string GetAdsItemKey(DependencyObject element) => (string)element.GetValue(AdsItemKeyProperty);

        public static void SetAdsItemKey(DependencyObject element, string value) => element.SetValue(AdsItemKeyProperty, value);

        public static string GetAdsTypeKey(DependencyObject element) => (string)element.GetValue(AdsTypeKeyProperty);

        public static void SetAdsTypeKey(DependencyObject element, string value) => element.SetValue(AdsTypeKeyProperty, value);

        public static string GetCustomString2(DependencyObject element) => (string)element.GetValue(CustomString2Property);

        public static void SetCustomString2(DependencyObject element, string value) => element.SetValue(CustomString2Property, value);
    }
}
