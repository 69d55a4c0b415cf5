namespace Formula.Agents.Models
{
    /// <summary>
    /// Message a PurpleBox module sends back through the agent: the launcher function it asks for
    /// and its argument.
    /// </summary>
    public class PurpleBoxCommonResponseMessage
    {
        public string Function { get; set; }

        public string Arg { get; set; }
    }
}
