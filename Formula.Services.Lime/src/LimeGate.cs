/*
 * REST client for the chat gateway. LoginAsync must run first: it posts fixed client details with
 * the caller's token, then stores the result and the Authorization header the server returns, and
 * every later call sends that stored value. Each request creates a new RestSharp client for Host,
 * adds JSON, trace and version headers, logs its latency, and throws LimeGateException on any
 * status other than 200 OK.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Launcher;
using Formula.Logging;
using Formula.Logging.Data;
using Formula.Logging.Handlers;
using Formula.Services.Core;
using Formula.Services.Core.Extensions;
using Formula.Services.Lime.Data;
using RestSharp;

namespace Formula.Services.Lime
{
    public class LimeGate: ILimeGate
    {
	    private const string Login = "/chat/login/loginCALVENIX";
		private const string Logout = "/chat/logout/logoutCALVENIX";
		private const string GetSubscriptionInfo = "/chat/user/getSubscriptionInfo";
		private const string UpdateGroupUserPushStatus = "/chat/updateGroupUserPushStatus";
		private const string GetSystemMessagePropertiesList = "/chat/getSystemMessagePropertiesList";

		private readonly ILatencyLogHandler _latencyLogHandler;

		private string Version { get; }
		public Uri Host { get; }
		public LimeLoginResult AuthResult { get; private set; }
		/// <summary>
		/// Both the subscription details and the Authorization header value must be present; a
		/// login whose response lacked that header does not count as authenticated.
		/// </summary>
		public bool IsAuthenticated => AuthResult?.SubscriptionInfo != null && AuthResult?.Authorization != null;

        internal LimeGate(LimeApiServiceInfo limeApiServiceInfo, bool allowProxy = false) {
            if (limeApiServiceInfo == null) throw new ArgumentNullException(nameof(limeApiServiceInfo));
            _latencyLogHandler = new LatencyLogHandler(LatencyType.LimeGate);

            Version = limeApiServiceInfo.Version;
			Host = new Uri(limeApiServiceInfo.HostWithProtocol);

            // DefaultWebProxy is process-wide, so this setting applies to every WebRequest in the
            // process, not just this gateway.
            if (!allowProxy) // 프록시 서버를 통한 통신이 허가되지 않은 경우에 시스템 설정을 사용하지 못하게 한다. 
				System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy();
		}

		public Task<IRestResponse> LogoutAsync() {
			return ExecuteAsync(GetBuilderWithAuthorization(Logout, Method.POST));
		}

		public async Task RefreshSubscriptionAsync() {
			var builder = GetBuilderWithAuthorization(GetSubscriptionInfo, Method.POST);
			var response = await ExecuteAsync(builder).ConfigureAwait(false);
			// Only SubscriptionInfo is replaced; the stored Authorization and feature flags are
			// kept as they were.
			AuthResult.SubscriptionInfo = response.Deserialize<LimeLoginResult>().SubscriptionInfo;
		}

		public async Task<PushStatusResult> SetPushStatusOffAsync(string groupUserId) {

			if (string.IsNullOrEmpty(groupUserId)) 
				throw new ArgumentNullException(nameof(groupUserId));

			var body = new PushStatusRequest {
				GroupUserId = groupUserId,
				PushStatus = false
			};

			var builder = GetBuilderWithAuthorization(UpdateGroupUserPushStatus, Method.POST).Body(body);
			var response = await ExecuteAsync(builder).ConfigureAwait(false);
			return response.Deserialize<PushStatusResult>();
		}

		public async Task<LimeLocalizationMessageTable> GetLimeLocalizationMessageTableAsync(string langCode) {
			var builder = GetBuilderWithAuthorization(GetSystemMessagePropertiesList, Method.POST).Body(new { LangCode = langCode});
			var response = await ExecuteAsync(builder).ConfigureAwait(false);
			return response.Deserialize<LimeLocalizationMessageTable>();
		}

		public async Task<LimeLoginResult> LoginAsync(string authnToken) {
			if (string.IsNullOrEmpty(authnToken))
				throw new ArgumentNullException(nameof(authnToken));

			// The old result is cleared first, so a failed login leaves IsAuthenticated false
			// instead of keeping the previous session.
			AuthResult = null;

			// All double quotes are removed from the token before it is sent as the Authorization
			// header.
			authnToken = authnToken.Replace("\"", string.Empty);

			var body = new LimeLoginRequest {
				ClientType = "PC",
				GameCode = "calvenix",
				DeviceId = "deviceId",
				Language = "ko",
				Location = "KR"
			};

			var builder = GetBuilder(Login, Method.POST).Header("Authorization", authnToken).Body(body);
			var response = await ExecuteAsync(builder).ConfigureAwait(false);

			AuthResult = response.Deserialize<LimeLoginResult>();
			// The session value comes from the response's Authorization header, not the body;
			// without that header it is null.
			AuthResult.Authorization = response.Headers.Where(x=>x.Name == "Authorization").Select(x=> x.Value.ToString()).FirstOrDefault();
			return AuthResult;
		}

		private RestBuilder GetBuilder(string uri, Method method = Method.GET) {
            // Lime-Trace-Id is the local time formatted as yyyyMMddHHmmssff, precise to hundredths
            // of a second, so requests within the same hundredth share an id.
            return new RestBuilder(uri, method, "application/json").Header("Content-Type", "application/json;charset=UTF-8")
			.Header("Lime-Trace-Id", DateTime.Now.ToString("yyyyMMddHHmmssff"))
			.Header("Lime-API-Version", Version);
		}

		private RestBuilder GetBuilderWithAuthorization(string uri, Method method = Method.GET)
		{
			// Requires a completed LoginAsync; while AuthResult is null, this line throws
			// NullReferenceException.
			return GetBuilder(uri, method).Header("Authorization", AuthResult.Authorization);
		}

        private RestSharpClient CreateClient()
        {
            return new RestSharpClient(Host.AbsoluteUri);
        }

        private async Task<IRestResponse> ExecuteAsync(RestBuilder builder)
        {                      
            var client = CreateClient();
            var request = builder.Build();

            var message = $"{request.Method} {request.Resource}";
            // Latency is logged per request, under a label made of the HTTP method and the
            // resource.
            var latencyId = _latencyLogHandler.MeasureStart(message);
            var response = await client.ExecuteAsync(request).ConfigureAwait(false);
            _latencyLogHandler.MeasureStop(latencyId, message);

            // Any status other than 200, including other 2xx codes, throws, and the exception
            // keeps the whole response.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                throw new LimeGateException(response);

            return response;
        }
    }
}
