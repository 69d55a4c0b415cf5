using ZalvoMex.Models;

namespace ZalvoMex.Services.Menu
{
    /// <summary> 로그인 후 기본 메뉴 관련 핸들러 인터페이스 </summary>
    public interface IDefaultMenuHandler
    {
        /// <summary>
        /// Call SetDefaultMenu first; GetDefaultMenu returns what it set.
        /// </summary>
        void SetDefaultMenu();
        NavigationBarMenu GetDefaultMenu();
    }
}
