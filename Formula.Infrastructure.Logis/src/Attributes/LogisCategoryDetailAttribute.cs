/*
 * Attribute placed on fields, such as enum members, to attach a numeric id and a name that are
 * fixed at declaration.
 */
using System;

namespace Formula.Infrastructure.Logis.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class LogisCategoryDetailAttribute : Attribute
    {
        public LogisCategoryDetailAttribute(
            int id,
            string name
        )
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }
        
        public string Name { get; }
    }
}
