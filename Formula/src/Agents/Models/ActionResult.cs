namespace Formula.Agents.Models
{
    /// <summary>
    /// Result of an action the agent ran.
    /// </summary>
    public class ActionResult
    {
        public ActionResult(bool isSuccess, int code = 0)
        {
            IsSuccess = isSuccess;
            Code = code;
        }

        public bool IsSuccess { get; }

        /// <summary>
        /// The agent's code; 0 when it gave none.
        /// </summary>
        public int Code { get; }
    }
}
