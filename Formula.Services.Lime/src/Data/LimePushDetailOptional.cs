/*
 * Parsed form of a detail's Optional string: a locale, a system message code, and string
 * parameters keyed by name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
    public class LimePushDetailOptional {
        /// <summary>
        /// locale
        /// </summary>
        public string Locale { get; set; }
        [JsonProperty("systemMessageCode")]
        public string Code { get; set; }
        [JsonProperty("systemMessageParams")]
        public IDictionary<string, string> Params { get; set; }
    }
}
