/*
 * Base for types that turn an integer error code into a message string through GetErrorMessage,
 * which each subclass supplies.
 */
using System.Collections.Generic;
using Formula.Core.Extensions;
using ZalvoMex.Extensions;
using ZalvoMex.Properties;

namespace ZalvoMex.Helpers
{
    public abstract class ErrorMapperBase
    {
        private IDictionary<int, string> _errorMap = null;

        public abstract string GetErrorMessage(int code);
    }
}
