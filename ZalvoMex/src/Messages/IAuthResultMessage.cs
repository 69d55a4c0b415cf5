/*
 * Declares an authentication result as a success flag and an error text.
 */
namespace ZalvoMex.Messages
{
    public interface IAuthResultMessage
    {
        bool IsSuccess { get; }
        string Error { get; set; }
    }
}
