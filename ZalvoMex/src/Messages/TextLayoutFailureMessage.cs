/*
 * A sealed message that holds the exception of a failed text layout.
 */
using System;

namespace ZalvoMex.Messages
{
    public sealed class TextLayoutFailureMessage
    {
        private readonly Exception _exception = null;
    }
}
