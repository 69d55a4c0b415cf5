namespace Formula.Services.Log.Models.Logis.Payloads
{
    /// <summary>
    /// Payload of the sign-in, account and user environment logs.
    /// </summary>
    public class LoginPayload : ILogisLogPayload
    {
        public LogisLogKeys Key { get; set; }
        public string TotalMemoryMb { get; set; }
        public string CpuSpeedMhz { get; set; }
        public string UsedMemoryMb { get; set; }
        public string NumberOfLogicalProcessor { get; set; }
        public string NumberOfPhysicalProcessor { get; set; }
        public string DirectXVersion { get; set; }
        public string VisualCppRedistFileCheckSystemX64 { get; set; }
        public string VisualCppRedistFileCheckSystemX86 { get; set; }
        public string VisualCppRedistX64 { get; set; }
        public string VisualCppRedistX86 { get; set; }
        public string CpuName { get; set; }
        public string MainBoard { get; set; }
        public string Vga { get; set; }
        public string OsVersion { get; set; }
        public string RenderTier { get; set; }
        public string SecurityProtocol { get; set; }
        public string PrimaryMonitorResolution { get; set; }
        public bool UseDisableAcceleration { get; set; }
        public int? Error { get; set; }
        public string ErrorMessage { get; set; }
        public string UserId { get; set; }
        public string AccountType { get; set; }
        public string AccountMarketType { get; set; }
        public string UserCredentialCode { get; set; }
        public string UserProfileState { get; set; }
        public bool IsStaySignedIn { get; set; }
        public bool IsSuccess { get; set; }
        public int SignInType { get; set; }
        public int UserAge { get; set; }
        public int LoadedCount { get; set; }
        public int MultiAccountMaxCount { get; set; }
        public int ValidCount { get; set; }
        public int SubUserCount { get; set; }
        public string LaterSessionSecret { get; set; }
        public string LaterSession { get; set; }
        public string PreviousSessionSecret { get; set; }
        public string PreviousSession { get; set; }
        public string RetryError { get; set; }
        public string DeletedUserId { get; set; }
        public bool CanRegister { get; set; }
        public bool IsRegistered { get; set; }
        public int CurrentCount { get; set; }
        public int GameUserCount { get; set; }
        public int ConnectionCount { get; set; }
        public int EnableActiveProbing { get; set; }
        public bool IsRegistrySuccessAndEquals { get; set; }
        public string ActiveDnsProbeContent { get; set; }
        public string ActiveDnsProbeHost { get; set; }
        public string WebApiResult { get; set; }
        public string Type { get; set; }
        public bool IsConnected { get; set; }
        public bool IsConnectedToInternet { get; set; }
        public bool IsOpen { get; set; }
        public string ExternalBrowserKind { get; set; }
        public string TrackingBrowsers { get; set; }
        public string BrowserPosition { get; set; }
        public string TicketId { get; set; }
        public string CompleteParams { get; set; }
        public string SelectedBrowser { get; set; }
        public string UserCountryCode { get; set; }
        public bool IsOverlayBillingTarget { get; set; }
    }
}
