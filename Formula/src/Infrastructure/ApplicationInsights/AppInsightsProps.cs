using System.Collections.Generic;

namespace Formula.Infrastructure.ApplicationInsights
{
    /// <summary>
    /// Collects the properties of one event; each value is sent as its text, null as null.
    /// </summary>
    public class AppInsightsProps
    {
        public IDictionary<string, string> Values { get; } = new Dictionary<string, string>();

        public static AppInsightsProps Create() => new AppInsightsProps();

        /// <summary>
        /// Sets <paramref name="key"/>, replacing an earlier value, and returns this for chaining.
        /// </summary>
        public AppInsightsProps Add(string key, object value)
        {
            Values[key] = value?.ToString();
            return this;
        }
    }
}
