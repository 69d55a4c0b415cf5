/*
 * Fields for a member's declaring type, parameter types, metadata token and access kind.
 */
using System;

public partial class Interpreter
{
    private sealed partial class MemberSignature
    {
        private Type declaringType;
        private Type[] parameterTypes;
        private uint metadataToken;
        private AccessFlags kind;
    }
}
