namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Count of unread chat messages.
    /// </summary>
    public class ChatUnreadMessageCountResponse
    {
        public int Count { get; set; }
    }
}
