using ReactiveUI;

namespace ZalvoMex.Services.ContextSupplier
{
    /// <summary>
    /// Shared screen lock state: the PIN that unlocks the screen and whether it is locked.
    /// </summary>
    public class ScreenLockContext : ReactiveObject
    {
        private bool _isLocked;

        /// <summary>
        /// Null until a PIN is set.
        /// </summary>
        public string Password { get; set; }

        public bool IsLocked { get => _isLocked; set => this.RaiseAndSetIfChanged(ref _isLocked, value); }
    }
}
