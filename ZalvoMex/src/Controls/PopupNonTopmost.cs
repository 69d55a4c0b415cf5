using System.Windows;
using System.Windows.Controls.Primitives;
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// This class extends the WPF Popup control. It allows you to control the behaviour of the Popup window.
    /// </summary>
    public class PopupNonTopmost : Popup
    {
        /// <summary>
        /// Gets or sets a value that indicates whether Popup overlaps the calling app.
        /// </summary>
        public static DependencyProperty TopmostProperty = DependencyProperty.Register("IsTopmost", typeof(System.Boolean), typeof(PopupNonTopmost));

        public System.Boolean IsTopmost
        {
            get => (System.Boolean)GetValue(TopmostProperty);
            set => SetValue(TopmostProperty, value);
        }

        private static readonly IntPtr HwndTopmost = new IntPtr(-1);
        private static readonly IntPtr HwndNoTopmost = new IntPtr(-2);
        private const uint SwpNoSize = 0x0001;
        private const uint SwpNoMove = 0x0002;
        private const uint SwpNoActivate = 0x0010;

        /// <summary>
        /// A popup's window is topmost by nature: once open, it is set topmost or not as IsTopmost
        /// says, so a popup that isn't stays behind other programs' windows.
        /// </summary>
        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            if (Child != null && PresentationSource.FromVisual(Child) is HwndSource source)
            {
                SetWindowPos(source.Handle, IsTopmost ? HwndTopmost : HwndNoTopmost, 0, 0, 0, 0, SwpNoSize | SwpNoMove | SwpNoActivate);
            }
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
    }
}
