/*
 * Lets a list item report and take whether it is being dragged.
 */
namespace ZalvoMex.Models {
    public interface IDraggableItem {
        bool IsDragging { get; set; }
    }
}
