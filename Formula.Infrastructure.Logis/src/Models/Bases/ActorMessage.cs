/*
 * Actor message whose Name is the log key; the beta flag goes to the base.
 */
using Formula.Infrastructure.Logis.Core.Models;

namespace Formula.Infrastructure.Logis.Models.Bases
{
    public class ActorMessage : BaseActorMessage
    {
        public ActorMessage(string logKey, bool isBeta)
               : base(isBeta)
        {
            Name = logKey;
        }
    }
}
