using ReactiveUI;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// The shell window exposes four screens, each of which can be recreated.
    /// </summary>
    public interface IAppShellWindow
    {
        IScreen SplashShell { get; }

        IScreen SignInShell { get; }

        IScreen MainShell { get; }

        IScreen GuideShell { get; }

        /// <summary>
        /// Recreate methods replace a screen, so any reference to the old IScreen becomes stale.
        /// </summary>
        void RecreateSplashShell();

        void RecreateSignInShell();

        void RecreateGuideShell();

        void RecreateMainShell();
    }
}
