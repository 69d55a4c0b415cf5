/*
 * Carries what an error report needs: the executable's path and version, error codes from several
 * sides, a silent flag, a runtime exception and named catch-point properties.
 */
using System;
using System.Collections.Generic;

namespace ZalvoMex.Models {
    public class ErrorReportContext {
        private readonly string _executableFilePath;
        private readonly string _executableVersion;
        private readonly string _gameServerErrorCode;
        private readonly string _gameAppErrorCode;
        private readonly string _gameErrorCode;
        private readonly bool _isSilent;
        private readonly string _windowsErrorCode;
        private readonly Exception _runtimeException;
        private readonly IDictionary<string, string> _catchPositionProperties;
    }
}
