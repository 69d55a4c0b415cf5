/*
 * An exception carrying the EULA status that caused it.
 */
using System;
using ZalvoMex.Models;

namespace ZalvoMex.Exceptions
{
    public class EulaException : Exception
    {
        private readonly EulaStatus _eulaStatus;
    }
}
