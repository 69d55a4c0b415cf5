using System.Collections.Generic;
namespace Formula.Services.Log.Models
{
    /// <summary>
    /// Number properties attached to a log entry, by name.
    /// </summary>
    public class NumberProps : Dictionary<string, double>
    {
    }
}
