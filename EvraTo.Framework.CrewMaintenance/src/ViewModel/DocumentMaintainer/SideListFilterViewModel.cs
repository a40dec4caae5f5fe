/*
 * Search filter for the document maintainer's side list that keeps the latest search text in
 * GroupNameFilter and publishes it through FilterChanged. OnSearch and OnClearSearch update the
 * text before deferring to BaseFilterViewModel, and the RaiseFilterChange override sends the
 * current text to subscribers.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Events;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.DocumentMaintainer
{
    public class SideListFilterViewModel : BaseFilterViewModel
    {

        #region [Declarations]

        private string _groupNamefilter;

        #endregion [Declarations]

        #region [Property Region]

        public string GroupNameFilter
        {
            get => _groupNamefilter;
            set => Set(() => GroupNameFilter, ref _groupNamefilter, value);
        }

        #endregion [Property Region]

        #region Event

        /// <summary>
        /// Starts with an empty delegate, so RaiseFilterChange can invoke it without a null check
        /// when nobody has subscribed.
        /// </summary>
        public event System.EventHandler<EventArgs<string>> FilterChanged = delegate { };

        #endregion Event

        #region [Constructors Region]

        /// <summary>
        ///     Initializes a new instance
        /// </summary>
        public SideListFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }



        #endregion [Constructors Region]

        #region Events

        protected override void OnSearch(string searchText)
        {
            // The text is stored before the base call, so any filter change raised from there
            // sends the new value.
            GroupNameFilter = searchText;
            base.OnSearch(searchText);
        }

        protected override void OnClearSearch()
        {
            // The setter runs only when there is text to clear, so an already blank filter raises
            // no property change. A whitespace-only value is left as is.
            if (!string.IsNullOrWhiteSpace(GroupNameFilter)) GroupNameFilter = string.Empty;
            base.OnClearSearch();
        }

        protected override void RaiseFilterChange()
        {
            // Sends the current text, which may be null before any search or empty after a clear.
            FilterChanged(this, new EventArgs<string>(GroupNameFilter));
        }

        #endregion Events

        #region [Cleanup Methods]

        public override void Cleanup()
        {
            // The backing field is cleared directly, so no change notification is raised during
            // cleanup.
            _groupNamefilter = null;
            base.Cleanup();
        }

        #endregion [Cleanup Methods]
    }
}
