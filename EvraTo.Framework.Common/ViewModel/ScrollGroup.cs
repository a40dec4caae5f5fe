using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A group of a scrolling list, described by the summary the server returns for it.
    /// </summary>
    public class ScrollGroup
    {
        /// <summary>
        /// Creates a group.
        /// </summary>
        public ScrollGroup(GroupedItemSummary itemSummary)
        {
            ItemSummary = itemSummary;
        }

        /// <summary>
        /// Gets the summary of the group (description and number of records).
        /// </summary>
        public GroupedItemSummary ItemSummary { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            return ItemSummary?.Description ?? string.Empty;
        }
    }
}
