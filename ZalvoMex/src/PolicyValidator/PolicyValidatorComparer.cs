/*
 * Compares Type values for policy validators. One shared instance is exposed internally through
 * the static Instance field.
 */
using System;
using System.Collections.Generic;

namespace ZalvoMex.PolicyValidator
{
    /// <summary>
    /// 정책 처리 유효성 검사기 비교자
    /// </summary>
    public sealed class PolicyValidatorComparer : IComparer<Type>
    {
        #region Fields

        private readonly Type[] _policyValidatorTypes;
        
        internal static readonly PolicyValidatorComparer Instance = new PolicyValidatorComparer();

        #endregion Fields
    }
}
