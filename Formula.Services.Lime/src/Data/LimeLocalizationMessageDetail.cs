/*
 * Base push payload with text content and an Optional string; assigning Optional also parses it
 * into DetailOptional.
 */
using System;
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
    public class LimeLocalizationMessageDetail : LimePushDetail {
        private string _optional;
        public string Content { get; set; }

        public string Optional {
            get => _optional;
            set {
                _optional = value;
                try {
                    // Every backslash is removed before parsing. Null, empty or unparsable input
                    // leaves DetailOptional null, and the raw string is still kept.
                    DetailOptional = string.IsNullOrEmpty(_optional) ? null : JsonConvert.DeserializeObject<LimePushDetailOptional>(_optional.Replace("\\", string.Empty));
                }
                catch (Exception) {
                    DetailOptional = null;
                }
            }
        }

        public LimePushDetailOptional DetailOptional { get; private set; }
    }
}
