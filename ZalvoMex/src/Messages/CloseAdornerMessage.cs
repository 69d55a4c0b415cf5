/*
 * A message that holds the name of an adorner, null by default.
 */
namespace ZalvoMex.Messages
{
    public class CloseAdornerMessage
    {
        private readonly string _adornerName = null;
    }
}
