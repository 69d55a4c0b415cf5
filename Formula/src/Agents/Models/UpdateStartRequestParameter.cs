using System;

namespace Formula.Agents.Models
{
    /// <summary>
    /// Parameters for starting an update through the agent.
    /// </summary>
    public class UpdateStartRequestParameter : UpdateRequestParameter
    {
        public int CompanyId { get; set; }

        /// <summary>
        /// Where the agent fetches the files from.
        /// </summary>
        public string Address { get; set; }

        public string GameId { get; set; }

        public string SelectedFolders { get; set; }

        /// <summary>
        /// The agent returns the tag with every push about this update.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// Updated and total bytes, as the agent pushes them.
        /// </summary>
        public Action<ulong, ulong> Progress { get; set; }

        public Action Finished { get; set; }

        public Action Stopped { get; set; }

        public Action Paused { get; set; }

        /// <summary>
        /// The agent's error code and message.
        /// </summary>
        public Action<uint, string> Error { get; set; }
    }
}
