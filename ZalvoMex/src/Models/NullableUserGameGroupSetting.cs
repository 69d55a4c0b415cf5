/*
 * A group setting whose selected build id may be left unset.
 */
using Formula.Domain;

namespace ZalvoMex.Models {
    public class NullableUserGameGroupSetting : INullableSetting {
        private string _selectedGameBuildId;
    }
}
