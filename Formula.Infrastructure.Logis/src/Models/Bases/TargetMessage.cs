/*
 * Target message subclass whose constructor sets nothing beyond the base.
 */
using Formula.Infrastructure.Logis.Core.Models;

namespace Formula.Infrastructure.Logis.Models.Bases
{
    public class TargetMessage : BaseTargetMessage
    {
        public TargetMessage()
        {
            
        }
    }
}
