namespace Formula.Agents.Models
{
    /// <summary>
    /// Message sent to a PurpleBox module through the agent: the function it runs and its argument.
    /// </summary>
    public class PurpleBoxCommonMessage
    {
        public string Function { get; set; }

        public string Arg { get; set; }
    }
}
