/*
 * A user setting whose custom game order may be left unset.
 */
using System.Collections.Generic;
using Formula.Data.Game;
using Formula.Domain;

namespace ZalvoMex.Models {
    public class NullableUserSetting : INullableSetting {
        private IEnumerable<GroupId> _customizedGameOrder;
    }
}
