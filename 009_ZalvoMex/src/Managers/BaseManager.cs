using System;
using Formula.Data.Managers;

namespace ZalvoMex.Managers
{
    /// <summary>
    /// Factory가 생성하는 각 Manager 인스턴스가 Reload 시에 재생성될 수 있도록 초기화 속성을 가지는 initializer
    /// </summary>
    public interface IManagerInitializer
    {
        void Initialize();
    }
    /// <summary>
    /// Reload can only reach initializers that were passed to Add before it runs.
    /// </summary>
    public interface IManagerReloadHandler
    {
        void Add(IManagerInitializer initializer);

        void Reload();
    }

    /// <summary>
    /// Pairs one manager instance with the action that sets it up. T must be a reference type, and
    /// both fields are fixed at construction.
    /// </summary>
    public class ManagerInitializer<T> : IManagerInitializer
        where T : class
    {
        private readonly T _manager;
        private readonly Action<T> _initializeAction;
    }
}
