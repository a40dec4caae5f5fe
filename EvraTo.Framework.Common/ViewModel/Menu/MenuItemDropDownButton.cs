namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// A toolbar button that opens a drop-down of menu items.
    /// </summary>
    public class MenuItemDropDownButton : MenuItem
    {
        /// <summary>
        /// Creates a drop-down button.
        /// </summary>
        /// <param name="label">The text shown.</param>
        /// <param name="icon">The icon: a resource key or an icon view model.</param>
        /// <param name="items">The items of the drop-down.</param>
        public MenuItemDropDownButton(string label, object icon, params MenuItem[] items)
            : base(label, label, icon, null, items)
        {
        }
    }
}
