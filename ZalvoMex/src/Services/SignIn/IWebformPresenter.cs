using System;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// The web form's window as the web view controllers reach it: the view side opens it on an
    /// address, tells when the user closed it, and closes it when the returned handle is disposed.
    /// </summary>
    public interface IWebformPresenter
    {
        IDisposable Show(string address, string title, int width, int height, Action closed);
    }
}
