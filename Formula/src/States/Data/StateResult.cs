using System;

namespace Formula.States.Data
{
    /// <summary>
    /// Result of a state job.
    /// </summary>
    public class StateResult
    {
        public bool IsSuccess { get; set; }

        /// <summary>
        /// The job was cancelled before it ended.
        /// </summary>
        public bool IsCanceled { get; set; }

        /// <summary>
        /// What made the job fail; null when it did not throw.
        /// </summary>
        public Exception Exception { get; set; }
    }
}
