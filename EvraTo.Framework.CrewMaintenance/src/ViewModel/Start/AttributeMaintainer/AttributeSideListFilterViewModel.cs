/*
 * Holds the group-name filter for the attribute side list. A search stores its text in
 * GroupNameFilter, and clearing resets that text to empty. When the base class requests a filter
 * change, FilterChanged publishes the current text to subscribers.
 */
using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer
{
    public class AttributeSideListFilterViewModel : BaseFilterViewModel
    {
        private string _groupNamefilter;

        /// <summary>
        /// Starting with a no-op handler keeps the invocation in RaiseFilterChange from failing
        /// when nothing has subscribed.
        /// </summary>
        public event EventHandler<EventArgs<string>> FilterChanged = new EventHandler<EventArgs<string>>((a, b) =>
        {
            //do nothing
        });

        public string GroupNameFilter
        {
            get
            {
                return _groupNamefilter;
            }
            set
            {
                Set(() => GroupNameFilter, ref _groupNamefilter, value);
            }
        }
        
        public AttributeSideListFilterViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <inheritdoc/>
        protected override void OnSearch(string searchText)
        {
            // The text is stored before the base search runs, so any filter change it triggers
            // publishes the new value.
            GroupNameFilter = searchText;
            base.OnSearch(searchText);
        }

        /// <inheritdoc/>
        protected override void OnClearSearch()
        {
            // Clear the search in the filter.
            if (!string.IsNullOrWhiteSpace(GroupNameFilter))
            {
                // Blank text is left untouched, which avoids a redundant property change
                // notification.
                GroupNameFilter = string.Empty;
            }

            base.OnClearSearch();
        }

        /// <inheritdoc/>
        protected override void RaiseFilterChange()
        {
            // The event carries the filter text, which is empty after clearing and null after
            // Cleanup.
            FilterChanged(this, new EventArgs<string>(GroupNameFilter));
        }

        public override void Cleanup()
        {
            _groupNamefilter = null;
            base.Cleanup();
        }

    }
}
