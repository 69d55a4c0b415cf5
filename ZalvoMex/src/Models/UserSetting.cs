/*
 * A user's stored settings: a custom game order, an installed flag, and the group to continue
 * with.
 */
using System.Collections.Generic;
using DynamicData.Binding;
using Formula.Data.Game;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class UserSetting : SettingObject {
        private IEnumerable<GroupId> _customizedGameOrder;
        private bool _isInstalled;
        private string _continueGameGroupId;
    }
}
