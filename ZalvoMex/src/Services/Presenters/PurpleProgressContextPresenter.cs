/*
 * A progress presenter on the shared progress constants whose only member is a field holding the
 * self-update context, set nowhere in its shown code.
 */
using ZalvoMex.Converters;
using ZalvoMex.Services.SelfUpdate;
using System.Windows;
using ZalvoMex.Models;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using FormulaHelpers = Formula.Helper.Helpers;

namespace ZalvoMex.Services.Presenters
{
    public class PurpleProgressContextPresenter : ProgressContextPresenterBase
    {
        #region Private Fields
        private readonly SelfUpdateContext _selfUpdateContext;
        #endregion
    }
}
