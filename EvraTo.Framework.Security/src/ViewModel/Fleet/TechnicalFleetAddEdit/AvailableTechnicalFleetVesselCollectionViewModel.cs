/*
 * Backs a paged, scrollable list of vessels not yet mapped to a technical fleet, and also serves
 * as a drop target. The owner calls SetProperties before pages load; GetItems sends those ids to
 * the vessel service and wraps each returned detail as a scroll item. Vessels arrive through Drop
 * or MapItems, which add the ones not already present and then notify the owner through
 * TransferItemsAction and OnSelectedItemsChange. Cleanup clears both callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit
{
    public class AvailableTechnicalFleetVesselCollectionViewModel : BaseScrollCollection<ScrollableManagementVesselDetailViewModel>, IDropTarget
    {
        #region Constructor

        public AvailableTechnicalFleetVesselCollectionViewModel(INavigationContext navigationContext) : base(
            navigationContext, false)
        {
            AutoPage = true;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Un Map Items
        /// </summary>
        /// <param name="selectedItems"></param>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            // Only vessel items are removed and anything else in selectedItems is ignored. The
            // list is built first, so removal does not run while selectedItems is still being
            // enumerated.
            var listToRemove = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            RemoveRange(listToRemove);
        }

        /// <summary>
        /// Query filters for GetItems. While _officeId is null or blank, no request is made and
        /// every page comes back empty.
        /// </summary>
        private string _fleetId;
        private string _officeId;

        private string _depId;

        public void SetProperties(string fleetId,string officeId,string depId)
        {
            _fleetId = fleetId;
            _officeId = officeId;
            _depId = depId;
        }
        /// <summary>
        /// MapItems passes the full, unfiltered selection here, including items it skipped as
        /// duplicates.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;

        /// <summary>
        /// Raised at the end of MapItems and on every selection change.
        /// </summary>
        public System.Action OnSelectedItemsChange;

        /// <summary>
        /// Map items
        /// </summary>
        /// <param name="selectedItems"></param>
        public void MapItems(IEnumerable selectedItems)
        {
            List<ScrollableManagementVesselDetailViewModel> vessels =
                selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            foreach (var item in vessels)
            {
                // Duplicates are matched by Entity.VesselManagementId, not by reference. For
                // example, dropping vessels A and B onto a list that already holds A adds and
                // flags only B.
                var alreadyExists = Items.Any(x => x.Entity.VesselManagementId == item.Entity.VesselManagementId);
                if (!alreadyExists)
                {
                    item.AddIsDirty();
                    Add(item);
                }
            }

            if (TransferItemsAction != null)
            {
                TransferItemsAction(selectedItems);
            }

            // The collection is flagged even when every dropped vessel was already present.
            AddIsDirty();
            if (OnSelectedItemsChange != null)
            {
                OnSelectedItemsChange();
            }
        }

        #endregion Public Methods

        #region IDropTarget

        /// <summary>
        /// Can drop
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Every drop is accepted, and MapItems ignores anything that is not a vessel item.
            return true;
        }

        /// <summary>
        /// Drops items
        /// </summary>
        /// <param name="data"></param>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        #endregion

        #region Scrolling Methods

        protected override async Task<ScrollResult<List<ScrollableManagementVesselDetailViewModel>>> GetItems(
            PagedRequest pageRequest, CancellationToken token)
        {
            // Only the office id is required; the fleet and department ids are sent as they stand,
            // even when null.
            if (!string.IsNullOrWhiteSpace(_officeId))
            {
                PagedResponse<List<ManagementVesselDetail>> searchResponse = null;
                // A cancelled fetch is swallowed, which leaves searchResponse null, so the method
                // falls through to the empty result.
                try
                {
                    searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetUnMappedVesselsForTechFleet(new CorePagedRequest<GetUnMappedVesselsForTechFleetRequest>(pageRequest, new GetUnMappedVesselsForTechFleetRequest()
                    {
                        FleetId = _fleetId,
                        OfficeId = _officeId,
                        DepId = _depId
                    }), token);

                }
                catch (OperationCanceledException)
                {

                }

                // A null response, a null result or an empty result all end in EmptyResult.
                // Otherwise each detail is wrapped twice, and the service's paging figures pass
                // through unchanged.
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    return new ScrollResult<List<ScrollableManagementVesselDetailViewModel>>(
                            searchResponse.Result.Select(x => new ScrollableManagementVesselDetailViewModel(
                                new ManagementVesselDetailViewModel(x, NavigationContext), NavigationContext)).ToList(),
                            searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize,
                            searchResponse.PageNumber
                        );
                }
            }

            return ScrollResult<List<ScrollableManagementVesselDetailViewModel>>.EmptyResult();
        }
        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<ScrollableManagementVesselDetailViewModel> selectedItems)
        {
            if (OnSelectedItemsChange != null)
            {
                OnSelectedItemsChange();
            }
            base.SelectedItemsChanged(selectedItems);
        }

        public override void Cleanup()
        {
            // Releases the owner's handlers, so no callback fires after cleanup.
            TransferItemsAction = null;
            OnSelectedItemsChange = null;
            base.Cleanup();
        }

        #endregion Scrolling Methods
    }
}
