/*
 * Holds state for one content tab: the activity category it shows and a count for that category.
 * Both public values are written through the base class Set helper, so bound views are notified
 * when they are assigned.
 */
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Performance.Enumeration;

using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Performance
{
    /// <summary>
    /// View model for a content tab item.
    /// </summary>
    internal class ContentTabItemViewModel : TabItemViewModel
    {
        #region Properties

        /// <summary>
        /// Count reads zero until a caller assigns it.
        /// </summary>
        int _count = 0;

        bool _isHighlighted = false;

        private ActivityCategoryType _contentType;
        public ActivityCategoryType ContentType
        {
            get { return _contentType; }
            set { Set(() => ContentType, ref _contentType, value); }
        }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }

        #endregion
    }
}
