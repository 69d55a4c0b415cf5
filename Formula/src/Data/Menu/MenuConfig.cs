using System;

namespace Formula.Data.Menu
{
    /// <summary>
    /// Menu configuration of the launcher.
    /// </summary>
    public class MenuConfig
    {
        /// <summary>
        /// The default menus of every group.
        /// </summary>
        public MenuItemConfig[] Menus { get; set; }
    }

    /// <summary>
    /// One default menu: its id, label, address, group, sub group and the view model type of the screen it opens.
    /// </summary>
    public class MenuItemConfig
    {
        public string Id { get; set; }

        public string LabelId { get; set; }

        public string Uri { get; set; }

        public MenuGroup MenuGroup { get; set; }

        public MenuSubGroup SubGroup { get; set; }

        public Type Type { get; set; }
    }
}
