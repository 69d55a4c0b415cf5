/*
 * Lets an item carry two selection flags that a view can set.
 */
namespace ZalvoMex.Models {
    public interface ISelectableItem {
        bool IsSelectable { get; set; }
        bool IsSelectionEnable{ get; set; }
    }
}
