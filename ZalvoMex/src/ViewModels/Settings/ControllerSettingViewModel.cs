/*
 * Backs the controller settings tab: it shows how many game pads are connected and passes the
 * input-mapping switch on to the agent service. While the tab is open it listens to the pad
 * service's status changes, and each change recounts the pads and rebuilds the list, the count
 * flag and the description. OnOpened subscribes and OnClosed unsubscribes, so the two must be
 * paired or the handler stays attached to the service.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using ReactiveUI;
using DynamicData;
using DynamicData.Binding;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels.Settings
{
    public class ControllerSettingViewModel : SettingViewModelBase<ControllerSetting>
    {
        private readonly ILogHandler _logHandler;
        private readonly IGamePadService _gamePadService;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        private bool _hasConnectedGamePad;
        private int _connectedGamePadCount;
        private string _gamePadInfoDescription;
        /// <summary>
        /// A public field, not a property; Load clears and refills it on every status change.
        /// </summary>
        public IObservableCollection<GamePadInformation> GamePadInfos;

        public ControllerSettingViewModel(AppSettingService appSettingService, ILogHandler logHandler, IGamePadService gamePadService, IPurpleZoneAgentService purpleZoneAgentService)
            : base(appSettingService)
        {
            _logHandler = logHandler;
            _gamePadService = gamePadService;
            _purpleZoneAgentService = purpleZoneAgentService;
            GamePadInfos = new ObservableCollectionExtended<GamePadInformation>();
            // A change of the input mapping is written at once and told to the agent.
            Setting.WhenAnyValue(x => x.IsEnableInputMapping).Skip(1).Subscribe(async isEnable =>
            {
                // Runs before the agent is called, and a false answer from the agent is only
                // logged.
                OnCommandSettingAction();
                if (!await _purpleZoneAgentService.SetControllerStateAsync(isEnable))
                    _logHandler.Debug("The agent was not told the controller state.");
            });
        }

        public bool HasConnectedGamePad { get => _hasConnectedGamePad; private set => this.RaiseAndSetIfChanged(ref _hasConnectedGamePad, value); }

        public int ConnectedGamePadCount { get => _connectedGamePadCount; private set => this.RaiseAndSetIfChanged(ref _connectedGamePadCount, value); }

        public string GamePadInfoDescription { get => _gamePadInfoDescription; private set => this.RaiseAndSetIfChanged(ref _gamePadInfoDescription, value); }

        /// <summary>
        /// The pads are followed while the tab is open.
        /// </summary>
        public override void OnOpened()
        {
            base.OnOpened();
            // Subscribes first and then runs the handler once, so the tab shows the current pads
            // without waiting for a change.
            _gamePadService.GamePadStatusChanged += OnGamePadStatusChanged;
            OnGamePadStatusChanged(this, EventArgs.Empty);
        }

        public override void OnClosed()
        {
            // Detaching here is what stops the service from updating a tab that has been closed.
            _gamePadService.GamePadStatusChanged -= OnGamePadStatusChanged;
            base.OnClosed();
        }

        private void OnGamePadStatusChanged(object sender, EventArgs e)
        {
            // UpdateGamePadCount both recounts and returns the number, and every field below is
            // derived from this one value.
            var count = _gamePadService.UpdateGamePadCount();
            ConnectedGamePadCount = count;
            HasConnectedGamePad = count > 0;
            // Pads are numbered from 1, so a count of 2 gives orders 1 and 2, both marked
            // connected, and a count of 0 gives an empty list.
            GamePadInfos.Load(Enumerable.Range(1, count).Select(order => new GamePadInformation { GamePadOrder = order, IsConnected = true }));
            // The load-error text takes priority over the count, even when pads were counted.
            GamePadInfoDescription = _gamePadService.IsOccuredLoadError ? "The controller driver could not be loaded."
                : count > 0 ? $"{count} controller(s) connected." : "No controller connected.";
        }
    }
}
