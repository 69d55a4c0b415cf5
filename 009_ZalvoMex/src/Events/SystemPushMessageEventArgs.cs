using System;

namespace ZalvoMex.Events
{
    public class SystemPushMessageEventArgs : EventArgs
    {
        private string _title;

        private string _message;

        private string _url;
    }
}
