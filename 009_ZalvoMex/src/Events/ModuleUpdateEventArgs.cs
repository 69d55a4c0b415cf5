using System;
using Formula.Data.Modules;
using ZalvoMex.Exceptions;
using ZalvoMex.Models;

namespace ZalvoMex.Events
{
    public class ModuleUpdateEventArgs : EventArgs
    {
        private readonly ModulePods _modulePods;

        private readonly ModuleServiceStatus _status;

        private readonly UpdateMode _updateMode;

        private readonly string _message;

        private readonly ModuleUpdateException _exception;
    }
}
