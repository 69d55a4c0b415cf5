/*
 * Category types for log records, each tagged with the id and name that the extension methods
 * read.
 */
using Formula.Infrastructure.Logis.Attributes;

namespace Formula.Infrastructure.Logis.Models
{
    public enum LogisCategoryType
    {
        /// <summary>
        /// As the first member, UnKnown is the default value, and its id and name must match the
        /// fallback literals in the extension class, which apply if this attribute is missing.
        /// </summary>
        [LogisCategoryDetail(id: 12999, name: "lcUnknown")]
        // ReSharper disable once InconsistentNaming
        UnKnown,

        [LogisCategoryDetail(id: 12001, name: "lcActive")]
        Active,

        [LogisCategoryDetail(id: 12002, name: "lcLogin")]
        Login,

        [LogisCategoryDetail(id: 12003, name: "lcMain")]
        Main,

        [LogisCategoryDetail(id: 12004, name: "lcUpdate")]
        Update,

        [LogisCategoryDetail(id: 12005, name: "lcGameUpdate")]
        GameUpdate,

        [LogisCategoryDetail(id: 12006, name: "lcModule")]
        Module,

        [LogisCategoryDetail(id: 12007, name: "lcPurpleOn")]
        PurpleOn,

        [LogisCategoryDetail(id: 12008, name: "lcGame")]
        Game,

        [LogisCategoryDetail(id: 12009, name: "lcDeactive")]
        Deactive,

        [LogisCategoryDetail(id: 12010, name: "lcApiGate")]
        ApiGate,

        /// <summary>
        /// Ids are not ordinals: ordinary categories run from 12001 to 12010, while error kinds
        /// step by hundreds from 12100.
        /// </summary>
        [LogisCategoryDetail(id: 12100, name: "lcError")]
        Error,

        [LogisCategoryDetail(id: 12200, name: "lcErrorReport")]
        ErrorReport,

        [LogisCategoryDetail(id: 12300, name: "lcException")]
        Exception
    }
}
