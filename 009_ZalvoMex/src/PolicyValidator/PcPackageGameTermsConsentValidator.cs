namespace ZalvoMex.PolicyValidator
{
    using Formula.Services.Platform.Services;

    using ZalvoMex.PolicyValidator.Exceptions;
    using ZalvoMex.Services.SingleActivateStatus;

    /// <summary>
    /// Checks consent to the PC package game terms, using the same app group code as
    /// IdentificationService.
    /// </summary>
    internal class PcPackageGameTermsConsentValidator : IPolicyValidator
    {
        private const string PcPackageGameTermsAppGroupCode = "pps";
    }
}
