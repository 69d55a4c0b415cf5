/*
 * A trigger action on a Button that carries Uri, empty by default, and NeedSso, true by default,
 * as dependency properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Splat;
using ZalvoMex.Services.Desktop;

namespace ZalvoMex.Behaviours
{
    public class OpenBrowserAction : TriggerAction<Button>
    {
        public static readonly DependencyProperty UriProperty = DependencyProperty.Register("Uri", typeof(string), typeof(OpenBrowserAction), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty NeedSsoProperty = DependencyProperty.Register("NeedSso", typeof(bool), typeof(OpenBrowserAction), new UIPropertyMetadata(true));
    }
}
