/*
 * Outcome of Apply; Applied is the first member, so it is also the default value.
 */
namespace Formula.Infrastructure.Logis.Mappings
{
    public enum LogisApplyResult
    {
        Applied,
        PayloadTypeMismatch,
        PayloadNull,
        LogNull,
        ContextNull
    }
}
