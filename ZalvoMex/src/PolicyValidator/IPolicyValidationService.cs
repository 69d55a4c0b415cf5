/*
 * Gives the deficient policy that keeps a user from playing a build, with optional validator types
 * to leave out.
 */
namespace ZalvoMex.PolicyValidator
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Formula.Data.Game;

    using ZalvoMex.Models;

    public interface IPolicyValidationService
    {
        Task<PolicyValidationResult> GetDeficientPolicyAsync(UserInfo userInfo, BuildId buildId, IEnumerable<Type> excludeTypes = null);
    }
}
