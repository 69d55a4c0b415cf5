namespace ZalvoMex.PolicyValidator
{
    using Formula.Services.Platform.Data;
    using Formula.Services.Platform.Data.MobileWeb.Request;
    using Formula.Services.Platform.Services;

    using ZalvoMex.PolicyValidator.Exceptions;

    /// <summary>
    /// Blocks launch before the game's opening date.
    /// </summary>
    internal class GameOpenValidator : IPolicyValidator
    {
        private IPolicyNotificationFactory _policyNotificationFactory;
    }
}
