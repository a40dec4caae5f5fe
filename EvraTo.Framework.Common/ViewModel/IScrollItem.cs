using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// An item of a scrolling, grouped list: its position, its group, and whether it is a placeholder shown
    /// while its page loads.
    /// </summary>
    public interface IScrollItem
    {
        /// <summary>
        /// Raised when the view of the item has loaded (a placeholder then asks for its page).
        /// </summary>
        event EventHandler ViewLoaded;

        /// <summary>
        /// Gets or sets the group of the item.
        /// </summary>
        ScrollGroup Group { get; set; }

        /// <summary>
        /// Gets or sets the position of the item in the whole list.
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// Gets whether the item is a placeholder for an item not loaded yet.
        /// </summary>
        bool IsDummy { get; }

        /// <summary>
        /// Releases the item.
        /// </summary>
        void Cleanup();
    }
}
