using System;
namespace Formula.Services.Platform.Sts.Data
{
    /// <summary>
    /// Data of a push message received from the server.
    /// </summary>
    public class MapPushMessageEventArgs : EventArgs
    {
        public string Type { get; set; }

        public string Body { get; set; }
    }
}
