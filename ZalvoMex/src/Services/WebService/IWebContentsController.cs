/*
 * Controls the launcher's named embedded browsers: loading, navigating, history, popups,
 * visibility and the home page's state. It also reports when the web interface has loaded. Each
 * call names the browser context it acts on.
 */
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZalvoMex.Cef;
using ZalvoMex.Core.Enums;

namespace ZalvoMex.Services.WebService
{
    public interface IWebContentsController : System.IDisposable
    {
        event System.EventHandler WebInterfaceLoaded;
        /// <summary>
        /// Observable of the home page's content state.
        /// </summary>
        System.IObservable<WebContentState> HomeStateObservable  { get; }

        /// <summary>
        /// The calling member's name is passed automatically through CallerMemberName unless given.
        /// </summary>
        void Reload(string browserContextName, string hostUri = null, bool needRefresh = true, bool needErrorAction = true, [CallerMemberName] string methodName = null);

        Task LoadAsync(string browserContextName, string uri);

        void InitializeAllBrowser();

        void RegisterJavascriptObjectRepositories(string browserContextName);

        void Navigate(string browserContextName, string homeUri, bool useMainThreadScheduler = true);

        void NavigateToMenuOrDefault(string browserContextName, string uri, string menuId);

        void SetDefaultHomeUri(string browserContextName, string homeUri);

        void OnAddressChanged(WebBrowserKey webBrowserKey, string uri);

        bool GetIsBrowserInitialized(string browserContextName);

        void Refresh(string browserContextName, bool needErrorAction = false);

        void Back(string browserContextName);

        void Forward(string browserContextName);

        void ClosePopup(string browserContextName, string popupName);

        void OpenPopup(string browserContextName, string url, string popupName, int width, int height);

        bool IsHomeContentError();

        bool IsHomeContentValid();

        void SettingBrowserHidden(string browserContextName, bool hidden);

        void Clear();

        void SetWebInterfaceLoaded();
    }
}
