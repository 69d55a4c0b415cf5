namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Gate to the platform API.
    /// </summary>
    public class ApiGate
    {
    }
}
