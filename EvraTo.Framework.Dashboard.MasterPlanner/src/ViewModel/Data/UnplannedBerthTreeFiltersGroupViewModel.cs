/*
 * Builds an unplanned-berth filter tree. Initialise copies the selected filters into a request
 * with an "All" root, fetches the hierarchy from the crewing data service, and adds a single
 * wrapping filter item when the result has children. Selection changes on that item are raised
 * again as this group's IsSelectedChanged. The filter model is shared by reference with the items,
 * and Cleanup both detaches all listeners and cleans that model up.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class UnplannedBerthTreeFiltersGroupViewModel : FilterGroupTree<UnplannedBerthHierarchyItemViewModel>
    {
        #region Private members

        /// <summary>
        /// Also handed to the created filter item. It is cleaned up and cleared in Cleanup, so
        /// Initialise cannot run after Cleanup without a null reference.
        /// </summary>
        private UnplannedTreeSelectedFiltersViewModel _treeRequestFilters;
        #endregion

        #region Events
        public event EventHandler IsSelectedChanged;


        #endregion

        #region Constructors

        /// <summary>
        /// The base receives empty strings and a null in its other slots.
        /// </summary>
        public UnplannedBerthTreeFiltersGroupViewModel(INavigationContext navigationContext,
            UnplannedTreeSelectedFiltersViewModel treeRequestFilters) : base(navigationContext, "", null, "")
        {
            _treeRequestFilters = treeRequestFilters;
        }
        #endregion

        #region Public methods

        public async Task Initialise()
        {
            // SpecifyKind keeps each date's clock value and only drops its Local or Utc marking.
            UnplannedBerthTreeFilters unplannedBerthTreeRequest = new UnplannedBerthTreeFilters
            {
                ReliefStartDate = DateTime.SpecifyKind(_treeRequestFilters.ReliefStartDateFilter, DateTimeKind.Unspecified),
                ReliefEndDate = DateTime.SpecifyKind(_treeRequestFilters.EndDateFilter, DateTimeKind.Unspecified),
                PlanningHorizonInWeeks = _treeRequestFilters.PlanningHorizonFilter,
                VesselMainType = _treeRequestFilters.SelectedVesselMainType,
                RankIdList = _treeRequestFilters.SelectedRankList,
                VesselTypeList = _treeRequestFilters.SelectedVesselTypeList,
                DepartmentIdList = _treeRequestFilters.SelectedDepartmentList,
                RankCategoryIdList = _treeRequestFilters.SelectedRankCategoryList,
                IncludeOptimiser = _treeRequestFilters.IncludeOptimiser,
                BerthTypeId = _treeRequestFilters.BerthTypeList,
                CrwOptimiserRequestId = _treeRequestFilters.CrwOptimiserRequestId,
                Item = new UnplannedBerthHierarchyItem
                {
                    DisplayText = "All",
                    HasChildren = true,
                    Identifier = null,
                    UnplannedBerthItemType = DataServices.Shared.Enumerations.Common.UnplannedBerthHierarchyItemType.None
                },
                IncludeEmptyBerth = _treeRequestFilters.IncludeEmptyBerth
            };

            // Stays null when the request is cancelled, which the check below relies on.
            UnplannedBerthHierarchyItem item = null;

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is cleared
            // after success, cancellation or any other exception. Only cancellation is swallowed;
            // other exceptions propagate once busy is removed.
            AddIsBusy();
            try
            {
                item = await VMService.DataService.CrewingDataserviceAPI.GetOptUnplannedBerthsHierarchy(unplannedBerthTreeRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // We don't care, this is called if a new request is performed before the old one is complete
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null result or a root with no children adds nothing to the group.
            if (item != null && item.Children != null && item.Children.Any())
            {
                // The root starts expanded only when the request carries an optimiser request id.
                item.IsExpanded = !string.IsNullOrWhiteSpace(unplannedBerthTreeRequest.CrwOptimiserRequestId);
                UnplannedBerthTreeFiltersItemViewModel allFilterItem = new UnplannedBerthTreeFiltersItemViewModel(NavigationContext, null, this, _treeRequestFilters,
                    new UnplannedBerthHierarchyItemViewModel(item, this.NavigationContext, false));

                // Forwards the item's selection changes to this group's own event.
                allFilterItem.IsSelectedChanged += OnEntityIsSelectedChanged;
                Add(allFilterItem);
            }
        }

        #endregion


        #region Private methods

        private void OnEntityIsSelectedChanged(object sender, EventArgs e)
        {
            RaiseIsSelectedChanged();
        }


        private void RaiseIsSelectedChanged()
        {
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region IHasSelectedFilter implementation



        /// <summary>
        /// Each item is cast to UnplannedBerthTreeFiltersItemViewModel, because Initialise adds
        /// only that type. Null Items gives false.
        /// </summary>
        public bool IsAnySelected()
        {
            return Items != null && Items.Any(x => ((UnplannedBerthTreeFiltersItemViewModel)x).IsAnySelected());
        }


        /// <summary>
        /// Iterates the group itself and asks each item to expand, using the same cast as
        /// IsAnySelected.
        /// </summary>
        public void ExpandIsAnySelected()
        {
            foreach (FilterItemTree<UnplannedBerthHierarchyItemViewModel> x in this)
            {
                ((UnplannedBerthTreeFiltersItemViewModel)x).ExpandIsAnySelected();
            }
        }

        #endregion
        public override void Cleanup()
        {
            // Removes every subscribed delegate one by one, then nulls the field, so no outside
            // handler keeps this object reachable.
            if (IsSelectedChanged != null)
            {
                foreach (EventHandler d in IsSelectedChanged.GetInvocationList().Cast<EventHandler>())
                {
                    IsSelectedChanged -= d;
                }

                IsSelectedChanged = null;
            }
            if (_treeRequestFilters != null)
            {
                _treeRequestFilters.Cleanup();
                _treeRequestFilters = null;
            }

            // Runs after this class's own references are released.
            base.Cleanup();
        }

    }

}
