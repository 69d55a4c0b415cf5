/*
 * Declares the self-update's log writes for payloads, exceptions and messages; props on the two
 * WriteAll methods default to null.
 */
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis;
using System;

namespace ZalvoMex.Services.SelfUpdate
{
    public interface ISelfUpdateLogger
    {
        void WriteLog(ILogisLogPayload payload);
        void WriteException(Exception exception);
        void WriteLog(string message);
        void WriteLog(Exception exception, string message);
        void WriteUpdateLog(string message);
        void WriteAllErrorLog(Exception exception, string message, StringProps props = null);
        void WriteAllLog(string pageName, string message, StringProps props = null);
    }
}
