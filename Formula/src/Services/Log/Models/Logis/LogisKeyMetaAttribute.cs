using System;

namespace Formula.Services.Log.Models.Logis
{
    /// <summary>
    /// Names the category of a <see cref="LogisLogKeys"/> member; the mapping registry requires it on
    /// every key but the default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LogisKeyMetaAttribute : Attribute
    {
        public LogisKeyMetaAttribute(LogisDefinitionCategory category)
        {
            Category = category;
        }

        public LogisDefinitionCategory Category { get; }
    }
}
