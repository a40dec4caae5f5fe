namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// A labelled group of menu items.
    /// </summary>
    public class MenuItemGroup : MenuItem
    {
        /// <summary>
        /// Creates a group.
        /// </summary>
        /// <param name="label">The title of the group.</param>
        public MenuItemGroup(string label)
            : base(label)
        {
        }
    }
}
