/*
 * Holds the per-log values that LogisService gathers, read by category definitions and by
 * LogisLogBase when it builds its messages. Every property is get-only and set only by a
 * constructor.
 */
namespace Formula.Infrastructure.Logis.Mappings
{
    public sealed class LogisContext
    {
        /// <summary>
        /// Leaves every string null, the numbers at 0 and the flags false; LogisLogBase uses it
        /// when no context is given.
        /// </summary>
        public LogisContext()
        {
        }

        public LogisContext(
            int sequence,
            string machineId,
            string launcherId,
            string? userId,
            string? pcName,
            int companyCode,
            string? country,
            bool isBeta,
            string applicationVersion,
            bool isInternetCafe,
            string serviceNetwork,
            string serviceRegion,
            string sessionId)
        {
            // Sequence is also the sequence that CreateBase passes to LogisLogBase.
            Sequence = sequence;
            MachineId = machineId;
            LauncherId = launcherId;
            UserId = userId;
            PcName = pcName;
            // LogisService passes 0 here when no company code has been set.
            CompanyCode = companyCode;
            // The country argument is stored as CountryCode.
            CountryCode = country;
            IsBeta = isBeta;
            ApplicationVersion = applicationVersion;
            IsInternetCafe = isInternetCafe;
            ServiceNetwork = serviceNetwork;
            ServiceRegion = serviceRegion;
            SessionId = sessionId;
        }
        
        public string? ServiceRegion { get; }
        public string? ServiceNetwork { get; }
        public int Sequence { get; }
        public string? MachineId { get; }
        public string? LauncherId { get; }
        public string? UserId { get; }
        public string? PcName { get; }
        public int CompanyCode { get; }
        public string? CountryCode { get; }
        public bool IsBeta { get; }
        public bool IsInternetCafe { get; }
        public string? ApplicationVersion { get; }
        public string? SessionId { get; }
    }
}
