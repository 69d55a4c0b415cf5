using System;
using Formula.Domain.WhatsNews;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Behaviours;
using ZalvoMex.Constants;
using ZalvoMex.Events;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Update;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Keeps the update centre menu item in step with update contexts; the disposable ends that
    /// subscription.
    /// </summary>
    public class UpdateCenterMenuStatusHandler : IMenuStatusHandler
    {
        private IUpdateCenterContextSupplier _updateCenterContextSupplier;

        private UpdateCenterMenuItem _updateCenterMenuItem;

        private IDisposable _disposable;
    }
}
