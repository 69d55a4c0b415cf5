using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
    /// <summary>
    /// Feature switches returned at login under the "feature" property.
    /// </summary>
    public class FeatureInfo {
        // ReSharper disable once InconsistentNaming
        public bool EnableSubscribeTopic { get; set; }
        // ReSharper disable once InconsistentNaming
        public bool DisableCreateGroup { get; set; }
        // ReSharper disable once InconsistentNaming
        public bool DisableCreateChannel { get; set; }
    }
}
