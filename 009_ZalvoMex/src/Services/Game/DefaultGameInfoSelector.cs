using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Picks a group's default game using the user's settings.
    /// </summary>
    public class DefaultGameInfoSelector : IDefaultGameInfoSelector
    {
        private readonly IUserSettingContext _userSettingContext;
    }
}
