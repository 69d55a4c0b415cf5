/*
 * Reads the LogisKeyMetaAttribute from the enum field behind a LogisLogKeys value, and throws if
 * it is missing.
 */
using System;
using System.Reflection;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings;

public static class LogisKeyMetaResolver
{
    public static LogisKeyMetaAttribute GetRequiredMeta(LogisLogKeys key)
    {
        // A value that matches no named member returns no field, so it also ends in the exception.
        var field = typeof(LogisLogKeys).GetField(
            key.ToString(),
            BindingFlags.Public | BindingFlags.Static);

        var attribute = field?.GetCustomAttribute<LogisKeyMetaAttribute>(false);
        if (attribute is null)
        {
            throw new InvalidOperationException(
                $"LogisLogKeys.{key}에  {nameof(LogisKeyMetaAttribute)} 등록은 필수입니다.");
        }

        return attribute;
    }
}
