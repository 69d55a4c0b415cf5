using System;
namespace Formula.Services.Platform.Sts.Data
{
    /// <summary>
    /// Data of the server notice that a play ended.
    /// </summary>
    public class NotifyPlayEndedEventArgs : EventArgs
    {
        public string AppGroupCode { get; set; }
    }
}
