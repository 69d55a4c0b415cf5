/*
 * Dialog content that keeps a callback taking the dialog's nullable result; the callback is null
 * by default.
 */
using System;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.Services;
using ZalvoMex.Models;

namespace ZalvoMex.Messages
{
    public class DialogInteractionMessage : DialogContent
    {
        private readonly Action<bool?> _onResult = null;
    }
}
