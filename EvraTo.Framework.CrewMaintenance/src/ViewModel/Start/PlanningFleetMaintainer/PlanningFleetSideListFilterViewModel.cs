/*
 * Filters the planning fleet side list. OnSearch stores the search text in PlanningFleetlName and
 * OnClearSearch blanks it, each before deferring to the base. RaiseFilterChange publishes the
 * current PlanningFleetlName through FilterChanged.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Events;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer
{
    public class PlanningFleetSideListFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// The empty delegate lets RaiseFilterChange invoke the event without a null check when
        /// nothing is subscribed.
        /// </summary>
        public event EventHandler<Common.Events.EventArgs<string>> FilterChanged = delegate { };

        #region Fields
        private string _planningFleetlName;
        #endregion

        #region Notifying Properties
        public string PlanningFleetlName
        {
            get { return _planningFleetlName; }
            set { Set(() => PlanningFleetlName, ref _planningFleetlName, value); }
        }
        #endregion

        #region Constructor
        public PlanningFleetSideListFilterViewModel(INavigationContext navigationContext) : base(navigationContext)
        {

        }
        #endregion

        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EventArgs<string>(PlanningFleetlName));
        }

        protected override void OnClearSearch()
        {
            // The assignment is skipped when the name is null, empty or whitespace only.
            if (!string.IsNullOrWhiteSpace(PlanningFleetlName))
            {
                PlanningFleetlName = string.Empty;
            }
            base.OnClearSearch();
        }

        protected override void OnSearch(string searchText)
        {
            // The name is updated before base.OnSearch runs.
            PlanningFleetlName = searchText;
            base.OnSearch(searchText);
        }
    }
}
