using System;
using System.Collections.Generic;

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

        public ManagerInitializer(T manager, Action<T> initializeAction)
        {
            _manager = manager;
            _initializeAction = initializeAction;
        }

        public void Initialize() => _initializeAction(_manager);
    }

    /// <summary>
    /// Keeps the initializers of the managers that factories made, and runs them all again on Reload.
    /// </summary>
    public class ManagerReloadHandler : IManagerReloadHandler
    {
        private readonly List<IManagerInitializer> _initializers = new List<IManagerInitializer>();

        public void Add(IManagerInitializer initializer)
        {
            lock (_initializers)
            {
                _initializers.Add(initializer);
            }
        }

        public void Reload()
        {
            IManagerInitializer[] initializers;
            lock (_initializers)
            {
                initializers = _initializers.ToArray();
            }

            foreach (var initializer in initializers)
            {
                initializer.Initialize();
            }
        }
    }
}
