/*
 * Raised by LimeGate for any non-200 response. It exposes that response and uses the response's
 * transport error, if there is one, as the inner exception.
 */
using System;
using RestSharp;

namespace Formula.Services.Lime {
    public class LimeGateException : Exception {
        public LimeGateException(IRestResponse response) : base("LimeGateway 통신 도중 오류가 발생 되었습니다.", response?.ErrorException) {
            Response = response ?? throw new ArgumentNullException(nameof(response));
        }

        public IRestResponse Response { get; }
    }
}
