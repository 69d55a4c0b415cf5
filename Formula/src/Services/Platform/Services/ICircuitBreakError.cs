namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// An error that opens the circuit breaker of a platform service.
    /// </summary>
    public interface ICircuitBreakError
    {
    }
}
