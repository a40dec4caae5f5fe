/*
 * Forwards search and clear requests from a filter panel to one callback, ApplyFilterAction, which
 * its owner sets. Search fires the callback only for non-empty text, while clear always fires it,
 * and searching is always allowed. The navigation-context constructor runs Initialise; the
 * design-time constructor does not.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class MapClientSideListFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// The owner sets this to its own filter method. Cleanup clears it so this filter no longer
        /// holds the owner.
        /// </summary>
        public Action ApplyFilterAction;

        public MapClientSideListFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            Initialise();
        }

        public MapClientSideListFilterViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        /// <summary>
        ///  Check whether to raise an search condition 
        /// </summary>
        protected override bool CanSearch()
        {           
            return true;
        }

        protected override void RaiseFilterChange()
        {
            //Do Nothing
        }

        /// <summary>
        /// Search on Click of search 
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            // An empty search does nothing here; OnClearSearch handles clearing.
            if (!string.IsNullOrEmpty(searchText))
            {
                if (ApplyFilterAction != null)
                {
                    ApplyFilterAction();
                }
            }
        }

        protected override void OnClearSearch()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction();
            }
        }

        public void Initialise()
        {
            // Wraps the no-op RaiseFilterChange in a busy mark.
            AddIsBusy();
            RaiseFilterChange();
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            base.Cleanup();
        }
    }
}
