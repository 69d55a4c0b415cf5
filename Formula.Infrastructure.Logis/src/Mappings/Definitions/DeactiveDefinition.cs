/*
 * Ties DeactivePayload to the Deactive category and registers no log key handlers in its
 * constructor.
 */
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    public class DeactiveDefinition : LogisCategoryDefinitionBase<DeactivePayload>
    {
        public DeactiveDefinition() : base(LogisDefinitionCategory.Deactive)
        {

        }
    }
}
