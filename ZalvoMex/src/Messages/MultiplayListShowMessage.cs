/*
 * A message that holds whether the multiplay list is shown.
 */
namespace ZalvoMex.Messages
{
    public class MultiplayListShowMessage
    {
        private readonly bool _isShow = false;
    }
}
