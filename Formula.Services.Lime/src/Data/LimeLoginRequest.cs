/*
 * Body of the login request; LimeGate fills every field with fixed values before posting it.
 */
namespace Formula.Services.Lime.Data {
	public class LimeLoginRequest {
        public string ClientType { get; set; }

        public string DeviceId { get; set; }

        public string GameCode { get; set; }

        public string Language { get; set; }

        public string Location { get; set; }
    }
}
