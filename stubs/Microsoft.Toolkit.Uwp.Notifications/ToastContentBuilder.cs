// Stands in for the toolkit's ToastContentBuilder: the texts and logo of an OS toast, shown as a tray balloon.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    public class ToastContentBuilder
    {
        /// <summary>
        /// How long the balloon stays up, in milliseconds.
        /// </summary>
        private const int BalloonTimeout = 5000;

        private readonly List<string> _texts = new List<string>();

        private Uri _appLogo;

        public ToastContentBuilder AddText(string text)
        {
            _texts.Add(text);
            return this;
        }

        public ToastContentBuilder AddAppLogoOverride(Uri uri)
        {
            _appLogo = uri;
            return this;
        }

        /// <summary>
        /// Shows the toast: the first text as the title, the rest as the message, with the logo as the icon.
        /// </summary>
        public void Show()
        {
            var icon = new NotifyIcon
            {
                Icon = _appLogo != null && _appLogo.IsFile ? new Icon(_appLogo.LocalPath) : SystemIcons.Application,
                Visible = true
            };
            icon.BalloonTipClosed += (sender, args) => icon.Dispose();
            icon.BalloonTipTitle = _texts.Count > 1 ? _texts[0] : string.Empty;
            icon.BalloonTipText = string.Join(Environment.NewLine, _texts.Count > 1 ? _texts.GetRange(1, _texts.Count - 1) : _texts);
            icon.ShowBalloonTip(BalloonTimeout);
        }
    }
}
