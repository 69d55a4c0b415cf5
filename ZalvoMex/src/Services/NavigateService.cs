using System;
using Formula.Data.Models;
using Formula.View.Core;
using ZalvoMex.Core.Enums;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Navigates the shell between its phases. A phase changes where the shell's window follows it:
    /// the view side registers that as an <see cref="Action{Action}"/> (the window's dispatcher).
    /// </summary>
    public class NavigateService : INavigateService
    {
        private readonly Lazy<IntegratedShellViewModel> _integratedShell;
        private readonly Lazy<Action<Action>> _showInShell;
        private readonly Lazy<IAdornerContentHostViewModel> _adornerContentHost;

        public NavigateService(Lazy<IntegratedShellViewModel> integratedShell, Lazy<Action<Action>> showInShell, Lazy<IAdornerContentHostViewModel> adornerContentHost)
        {
            _integratedShell = integratedShell;
            _showInShell = showInShell;
            _adornerContentHost = adornerContentHost;
        }

        /// <summary>
        /// The shell enters its splash phase, whose splash is the region SplashRouter keeps; its
        /// sign-in follows.
        /// </summary>
        public void NavigateToSplash(ServiceRegionType region) => _showInShell.Value(() => _ = _integratedShell.Value.EnterPhaseAsync(AppShellPhase.Splash));

        /// <summary>
        /// The main shell's adorner host shows the content in place of what it showed, which is closed.
        /// </summary>
        public void ShowAdorner(CALVENIXViewModelBase contentViewModel) => _showInShell.Value(() =>
        {
            var host = _adornerContentHost.Value;
            host.ClosedCommand.Execute(null);
            host.ShowClose = true;
            host.ContentViewModel = contentViewModel;
        });

        public void CloseAdorner() => _showInShell.Value(() => _adornerContentHost.Value.ClosedCommand.Execute(null));
    }
}
