using System;
using Formula.Services.Platform.Sts;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.WebService;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login.Sub;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sub-account user; equality is per SubUser.
    /// </summary>
    public class SubUser : PurpleUserBase, IEquatable<SubUser>
    {
        private SubSignInService _subSignInService;
        private ISubUserInfoService _subUserInfoService;
    }
}
