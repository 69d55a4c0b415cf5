namespace ZalvoMex.PolicyValidator
{
    using Formula.Data.Game;
    using Formula.Services.Platform.Data;
    using Formula.Services.Platform.Services;

    public class BillingService : IBillingService
    {
        private readonly ApiGate _apiGate;
    }
}
