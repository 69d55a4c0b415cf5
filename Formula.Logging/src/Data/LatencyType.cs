/*
 * Kinds of timed operation; each one tags latency log lines and telemetry.
 */
namespace Formula.Logging.Data
{
    public enum LatencyType
    {
        CliGate,
        ApiGate,
        LimeGate,
        Maintenance,
        PurpleUpdateServer,
        GameUpdateServer
    }
}
