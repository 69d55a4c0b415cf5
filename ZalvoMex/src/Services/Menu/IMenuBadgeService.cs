/*
 * Contract for the counts shown on menu badges: talk alarms, games in development, and clearing a
 * badge.
 */
using ZalvoMex.Models;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Menu
{
    public interface IMenuBadgeService
    {
        Task LoadTalkMenuBadgeAsync();
        void SetTalkMenuBadge(int alarmCount);
        void UpdateDevelopmentGamesMenuCount();
        void ClearBadge(PurpleBadgedMenuItem badgedMenuItem);
    }
}
