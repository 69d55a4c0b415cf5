using System;
using ZalvoMex.Services.Modules;

namespace ZalvoMex.Events
{
    /// <summary>
    /// 모듈 서비스 이벤트 인자
    /// </summary>
    public class ModuleServiceEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Readonly, so the context is fixed when the args are created.
        /// </summary>
        private readonly IModuleServiceContext _moduleServiceContext;

        #endregion Fields
    }
}
