/*
 * Holds the department name typed into the rank maintainer side-list filter and announces it to
 * subscribers. A search stores the text, a clear empties it, and each filter change raises
 * FilterChanged with the current name.
 */
using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer
{
    public class SideListFilterViewModel : BaseFilterViewModel
    {
        private string _departmentName;
        public string DepartmentName
        {
            get
            {
                return _departmentName;
            }
            set
            {
                Set(() => DepartmentName, ref _departmentName, value);
            }
        }
       
        /// <summary>
        /// Starts with an empty handler so the event can be raised when no one has subscribed,
        /// without a null check.
        /// </summary>
        public event EventHandler<EventArgs<string>> FilterChanged = (a, b) => { };

        public SideListFilterViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EventArgs<string>(DepartmentName));
        }

        protected override void OnClearSearch()
        {
            // Assigns only when the name is not already blank, which avoids a change notification
            // that would change nothing.
            if (!string.IsNullOrWhiteSpace(DepartmentName)) DepartmentName = string.Empty;
            base.OnClearSearch();
        }

        protected override void OnSearch(string searchText)
        {
            // Set before the base call, so anything the base does afterwards sees the new name.
            DepartmentName = searchText;
            base.OnSearch(searchText);
        }

        public override void Cleanup()
        {
            // The backing field is cleared directly, so Cleanup raises no change notification.
            _departmentName = null;
            base.Cleanup();
        }
    }
}
