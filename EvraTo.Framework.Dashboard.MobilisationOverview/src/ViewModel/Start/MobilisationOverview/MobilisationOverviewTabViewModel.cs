/*
 * Hosts the OVERVIEW tab, which holds three sub-tabs built the first time Items is read. Refresh
 * passes its parameter to that child collection. Cleanup tears the children down and clears the
 * field, so a later read of Items builds a new set.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    public class MobilisationOverviewTabViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        private INavigationChildCollection _items;

        public INavigationChildCollection Items
        {
            get
            { return _items ?? (_items = GetChildItems()); }
        }

        public MobilisationOverviewTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "OVERVIEW", false)
        {

        }

        /// <summary>
        /// Items is never null here, because GetChildItems always returns a new collection. Reading
        /// it on the first refresh is what builds the children.
        /// </summary>
        public override void Refresh(MobilisationTabRefreshParameter parameter)
        {
            if (Items != null)
            {
               Items.Refresh(parameter);
            }
        }

        #region Helper def

        INavigationChildCollection GetChildItems()
        {
            var items = new List<TabItemViewModel>
            {
                new MobilisationOverviewOperationsViewModel(NavigationContext),
                new MobilisationOverviewStatisticsViewModel(NavigationContext),
                new MobilisationOverviewComplianceViewModel(NavigationContext)
            };

            if (items.Any())
            {
                // The first child starts selected, so the collection opens on the operations
                // sub-tab.
                items.FirstOrDefault().IsSelected = true;
            }

            return new TabCollectionViewModel(NavigationContext, items.ToArray());
        }

        #endregion

        /// <summary>
        /// Cleans up the children only if they were ever built, so a tab that was never shown
        /// creates nothing here.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            base.Cleanup();
        }
    }
}
