/*
 * Command-line option model; --latency-check turns on latency logging.
 */
using CommandLine;

namespace Formula.Logging.Models
{
    public class LoggingExecutingOptions
    {
        [Option("latency-check", HelpText = "지연시간 로그를 기록 여부를 설정합니다.")]
        public bool LatencyCheck { get; set; }
    }
}
