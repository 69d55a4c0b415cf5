using ZalvoMex.Services.UpdateCenter;
using ReactiveUI;

namespace ZalvoMex.Models {
    /// <summary>
    /// Update center entry with its context, number and type.
    /// </summary>
    public class UpdateCenterItem : ReactiveObject {
        private IUpdateCenterContext _context;
        private int _number;
        private UpdateCenterItemType _updateCenterItemType;
    }
}
