namespace ZalvoMex.Messages
{
    /// <summary>
    /// The identification page's end (purple://identity.example): the identification is done.
    /// </summary>
    public class IdentificationResultMessage : AuthResultMessageBase
    {
    }
}
