using System.Collections.Generic;
namespace Formula.Services.Log.Models
{
    /// <summary>
    /// Text properties attached to a log entry, by name.
    /// </summary>
    public class StringProps : Dictionary<string, string>
    {
    }
}
