using System.Collections.Generic;
using System.Windows;
using Formula.Data.Game;

namespace ZalvoMex.Helpers
{
    /// <summary>
    /// 2020.06.22 : 프로세스의 ID를 생성하는 과정에서 레지스트리 DB를 연동해 등록하는건 문제가 생길 여지가 많다.
    /// - DB연결이 실패
    /// - DB에 중복된 ID가 발견 (테이블이 변경되는 과정에서 잘못 적용되는 경우 포함)
    /// - DB에서 기존에 등록된 프로세스 ID가 사라짐
    /// - 한 인스턴스로 실행된 PurpleBox, Updater는 프로세스를 시작하고 직접 등록함. 등록 실패는 동일하게 소유주가 처리
    /// 그래서 프로세스를 시작하면 Mutex로 유니크 Key를 등록해 소유를 진단토록 처리 방식으로 변경.
    /// </summary>
    public static class GamePresence
    {
        /// <summary>
        /// One named mutex per presence key; holding it marks this process as the owner, and
        /// disposing it releases ownership. The dictionary is not thread-safe.
        /// </summary>
        private static readonly Dictionary<string, System.Threading.Mutex> _presences = new Dictionary<string, System.Threading.Mutex>();

        /// <summary>
        /// Takes ownership of <paramref name="key"/>; false when an owner holds it already.
        /// </summary>
        public static bool Register(string key)
        {
            var mutex = new System.Threading.Mutex(true, key, out bool createdNew);
            if (!createdNew)
            {
                mutex.Dispose();
                return false;
            }
            _presences[key] = mutex;
            return true;
        }

        /// <summary>
        /// Gives up the ownership of <paramref name="key"/> that Register took, on the thread that
        /// took it.
        /// </summary>
        public static void Unregister(string key)
        {
            if (_presences.TryGetValue(key, out var mutex))
            {
                _presences.Remove(key);
                mutex.ReleaseMutex();
                mutex.Dispose();
            }
        }

        /// <summary>
        /// Whether a process owns <paramref name="key"/>.
        /// </summary>
        public static bool IsPresent(string key)
        {
            if (!System.Threading.Mutex.TryOpenExisting(key, out var mutex))
            {
                return false;
            }
            mutex.Dispose();
            return true;
        }
    }
}
