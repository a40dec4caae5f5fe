/*
 * Supplies the side list of shared planning fleets. GetItems asks the crewing data service for
 * planning vessel groups that match the filter's SearchText, wraps each Lookup, selects the first
 * and returns them all as a single page. The filter's FilterChanged event and any
 * EntityChangedMessage for the wrapper type both call Refresh. The Messenger registration made in
 * the constructor is undone in Cleanup, together with the filter and the cached items.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Events;

using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer;
using System.Threading;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer
{
    public class PlanningFleetMaintainerStartItemsViewModel : SideListViewModel<PlanningFleetMaintainerWrapper>
    {
        #region Fields
        private List<PlanningFleetMaintainerWrapper> _allItems;
        private PlanningFleetSideListFilterViewModel _sideListFilter;
        #endregion

        #region Notifying Poperty
        public PlanningFleetSideListFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }
        #endregion

        #region Constructor
        public PlanningFleetMaintainerStartItemsViewModel(INavigationContext context) : base(context, "Shared Planning Fleet")
        {
            _sideListFilter = new PlanningFleetSideListFilterViewModel(NavigationContext);
            _sideListFilter.FilterChanged += _sideListFilter_FilterChanged;

            Messenger.Default.Register<EntityChangedMessage<PlanningFleetMaintainerWrapper>>(this, RefreshList);
        }
        #endregion

        #region ScrollCollectionListViewModel Overrides

        /// <summary>
        /// The paged request is not used, and the search text is read from
        /// SideListFilter.SearchText. A cancellation is swallowed and leaves the list empty, which
        /// makes the method return EmptyResult.
        /// </summary>
        protected override async Task<ScrollResult<List<PlanningFleetMaintainerWrapper>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            var filterText = SideListFilter.SearchText;
            List<Lookup> resultList = new List<Lookup>();
            try
            {
                resultList = await VMService.DataService.CrewingDataserviceAPI.GetVesselGroupsforMyGroups(FleetType.Planning, filterText, GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException _)
            {
            }

            if (resultList.Any())
            {
                //Workaround for Broken Contract
                var pagedResponse = new PagedResponse<List<Lookup>> { Result = resultList, TotalPages = 1, TotalRecords = resultList.Count(), PageSize = 1 };


                // All results form one page. For example, 5 vessel groups give TotalPages 1,
                // TotalRecords 5 and PageSize 1.
                _allItems = pagedResponse.Result.Select(x => new PlanningFleetMaintainerWrapper(x)).ToList();

                // Every successful load replaces the current selection with the first fleet.
                SelectedItem = _allItems.FirstOrDefault();

                // PageNumber is not set in the initializer, so it carries the default value of
                // PagedResponse.
                return new ScrollResult<List<PlanningFleetMaintainerWrapper>>(_allItems, pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize, pagedResponse.PageNumber);
            }

            return ScrollResult<List<PlanningFleetMaintainerWrapper>>.EmptyResult();
        }
        #endregion

        #region Events
        private void _sideListFilter_FilterChanged(object sender, EventArgs<string> e)
        {
            Refresh();
        }

        private void RefreshList(EntityChangedMessage<PlanningFleetMaintainerWrapper> message)
        {
            Refresh();
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_allItems != null)
            {
                _allItems.Clear();
                _allItems = null;
            }

            if (SideListFilter != null)
            {
                SideListFilter.Cleanup();
                SideListFilter = null;
            }

            // Unregistering stops Messenger.Default from delivering change messages to this
            // instance after cleanup.
            Messenger.Default.Unregister<EntityChangedMessage<PlanningFleetMaintainerWrapper>>(this, RefreshList);

            base.Cleanup();
        }
        #endregion
    }
}
