using System.Collections.Generic;
using Newtonsoft.Json;

namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// The accounts synchronised with Purple On: by game id, the users of each game.
    /// </summary>
    public class MultiAccountsResult
    {
        [JsonProperty("accounts")]
        public IDictionary<string, IList<string>> Accounts { get; set; } = new Dictionary<string, IList<string>>();
    }
}
