/*
 * Event data for a module update: the module pod, its service status and update mode, plus an
 * optional message and exception. All five are set in the constructor and only read afterwards.
 */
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

        /// <summary>
        /// Message and exception default to null, so a plain status change passes only the first
        /// three.
        /// </summary>
        public ModuleUpdateEventArgs(ModulePods modulePods, ModuleServiceStatus status, UpdateMode updateMode, string message = null, ModuleUpdateException exception = null)
        {
            _modulePods = modulePods;
            _status = status;
            _updateMode = updateMode;
            _message = message;
            _exception = exception;
        }

        public ModulePods ModulePods => _modulePods;

        public ModuleServiceStatus Status => _status;

        public UpdateMode UpdateMode => _updateMode;

        /// <summary>
        /// While updating, the progress in percent.
        /// </summary>
        public string Message => _message;

        public ModuleUpdateException Exception => _exception;
    }
}
