using System;

namespace Formula.View.Core
{
    /// <summary>
    /// Names a view for the page-view log.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PageViewAttribute : Attribute
    {
        public string ViewName { get; set; }
    }
}
