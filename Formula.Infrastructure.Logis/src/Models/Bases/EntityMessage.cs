/*
 * Entity message subclass that adds no state of its own.
 */
using Formula.Infrastructure.Logis.Core.Models;

namespace Formula.Infrastructure.Logis.Models.Bases
{
    public class EntityMessage : BaseEntityMessage
    {
        public EntityMessage()
        {
        }
    }
}
