/*
 * Translates the category from the log service models into the matching category type of this
 * assembly, one member at a time, so callers can then read its id and name through the category
 * type extensions.
 */
using Formula.Infrastructure.Logis.Models;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Extensions
{
    public static class LogisDefinitionCategoryExtension
    {
        public static LogisCategoryType ToCategoryType(
            this LogisDefinitionCategory category
        )
        {
            // Each listed member maps to the member of the same meaning, for example Login to
            // Login, whose attached id is 12002 and name lcLogin; only Unknown differs in
            // spelling, mapping to UnKnown.
            switch (category)
            {
                case LogisDefinitionCategory.Unknown:
                    return LogisCategoryType.UnKnown;
                
                case LogisDefinitionCategory.Active:
                    return LogisCategoryType.Active;
                
                case LogisDefinitionCategory.Login:
                    return LogisCategoryType.Login;
                
                case LogisDefinitionCategory.Main:
                    return LogisCategoryType.Main;
                
                case LogisDefinitionCategory.Update:
                    return LogisCategoryType.Update;
                
                case LogisDefinitionCategory.GameUpdate:
                    return LogisCategoryType.GameUpdate;
                
                case LogisDefinitionCategory.Module:
                    return LogisCategoryType.Module;
                
                case LogisDefinitionCategory.PurpleOn:
                    return LogisCategoryType.PurpleOn;
                
                case LogisDefinitionCategory.Game:
                    return LogisCategoryType.Game;
                
                case LogisDefinitionCategory.Deactive:
                    return LogisCategoryType.Deactive;
                
                case LogisDefinitionCategory.ApiGate:
                    return LogisCategoryType.ApiGate;
                
                case LogisDefinitionCategory.Error:
                    return LogisCategoryType.Error;
                
                case LogisDefinitionCategory.ErrorReport:
                    return LogisCategoryType.ErrorReport;
                
                case LogisDefinitionCategory.Exception:
                    return LogisCategoryType.Exception;

                // Reached for any value not listed above, such as an integer cast to the enum or a
                // member not covered here, so the method never throws and such values report as
                // unknown.
                default:
                    return LogisCategoryType.UnKnown;
            }
        }
    }
}
