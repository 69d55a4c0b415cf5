/*
 * Data for a system push message: a title, a message and an optional URL. Only the constructor
 * writes the fields.
 */
using System;

namespace ZalvoMex.Events
{
    public class SystemPushMessageEventArgs : EventArgs
    {
        private string _title;

        private string _message;

        private string _url;

        /// <param name="url">Where the message leads; null when nowhere.</param>
        public SystemPushMessageEventArgs(string title, string message, string url = null)
        {
            _title = title;
            _message = message;
            _url = url;
        }

        public string Title => _title;

        public string Message => _message;

        public string Url => _url;
    }
}
