using System.Reactive.Linq;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Consent;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 약관의 수락 조건을 확인하기 위한 서비스
	/// </summary>
    public class TermsConsentService : ITermsConsentService
    {
        private readonly ApiGate _apiGate;
        /// <summary>
        /// Supplies the terms configuration for consent checks.
        /// </summary>
        private readonly ITermsConfigManager _termsConfigManager;
    }
}
