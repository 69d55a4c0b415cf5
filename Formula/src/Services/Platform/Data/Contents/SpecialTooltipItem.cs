using System;

namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Special tooltip content.
    /// </summary>
    public class SpecialTooltipItem
    {
        public string Id { get; set; }

        public string Version { get; set; }

        public DateTime UpdatedAt { get; set; }
    }
}
