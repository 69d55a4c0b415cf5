namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Gate to the platform for the client.
    /// </summary>
    public class CliGate
    {
    }
}
