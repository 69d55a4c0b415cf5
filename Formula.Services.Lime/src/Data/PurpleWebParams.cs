/*
 * Web link descriptor serialized by GetWebLink: a type, a subtype, and its details under the param
 * key.
 */
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data
{
    public class PurpleWebParams {
        public string Type { get; set; }
// ReSharper disable once InconsistentNaming
        public string SubType { get; set; }
        [JsonProperty("param")]
        public PurpleWebParamDetail Details { get; set; }
    }
}
