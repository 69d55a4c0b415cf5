/*
 * Two states of dimming, none or dimmed.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using Formula.Core;
using Formula.Data.Game;
using Formula.Data.Menu;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using Newtonsoft.Json;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Core.Enums
{
    public enum DimmedState
    {
        /// <summary>
        /// None is 0, so it is the value of an unset field of this type.
        /// </summary>
        None,
        Dimmed,
    }
}
