/*
 * A game's stored settings: its id, its languages and the lists to choose them from, play mode,
 * auto-update, cloud save, HD mode and the selected build.
 */
using System.Collections.Generic;
using DynamicData.Binding;
using Formula.Data.Game;
using Formula.Domain;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class GameSetting : SettingObject {
        private string _gameId;
        private GameLanguage _gameLanguage;
        private GamePlayMode _gamePlayMode;
        private bool _isAutoUpdate;
        private bool _isCloudSaveOn;
        private IEnumerable<AppLanguage> _textLanguages;
        private IEnumerable<AppLanguage> _voiceLanguages;
        private bool _isHdEvoMode;
        private BuildId _selectedBuildId;
    }
}
