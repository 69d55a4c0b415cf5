/*
 * Holds the system message list for one locale, as returned by the gateway's localization call;
 * List maps from systemMessageList.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
    public class LimeLocalizationMessageTable {
        public string Locale { get; set; }
        [JsonProperty("systemMessageList")]
        public IList<LimeLocalizationMessage> List { get; set; }
    }
}
