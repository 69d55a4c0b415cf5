namespace Formula.Agents.Models
{
    /// <summary>
    /// Setting command sent to PurpleTalk.
    /// </summary>
    public class PurpleTalkSettingCommand
    {
    }
}
