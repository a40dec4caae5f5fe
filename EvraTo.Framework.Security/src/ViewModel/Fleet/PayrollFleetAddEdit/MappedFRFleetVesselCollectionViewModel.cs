/*
 * Keeps a scroll-loaded, paged list of vessel rows fetched through GetMappedVesselsForFRFleet for
 * a fleet id set by SetFleetId. Until that id is non-blank, no service call is made and every page
 * is empty. Rows can be added by drag-and-drop or MapItems, which skip duplicates by
 * VesselManagementId, mark new rows and the collection dirty, then fire TransferItemsAction with
 * the raw selection and then OnSelectedItemsChange. UnMapselectedItems removes rows without
 * marking dirty or firing callbacks, and Cleanup releases both callbacks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using System.Collections;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Security.ViewModel.Fleet.PayrollFleetAddEdit
{
    public class MappedFRFleetVesselCollectionViewModel : BaseScrollCollection<ScrollableManagementVesselDetailViewModel>, IDropTarget
    {

        /// <summary>
        /// Owner callbacks; both are cleared in Cleanup, so an invocation after that does nothing.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        public Action OnSelectedItemsChange;

        private FleetType? _fleetType;
        private string _fleetId;

        public MappedFRFleetVesselCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = true;
        }

        /// <summary>
        /// Elements that are not vessel rows are ignored, and missing rows are skipped by
        /// RemoveRange rather than reported.
        /// </summary>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            this.RemoveRange(items);
        }

        /// <summary>
        /// Takes effect on the next page request; rows that are already loaded are not refreshed
        /// here.
        /// </summary>
        public void SetFleetId(string fleetId)
        {
            this._fleetId = fleetId;
        }

        public void SetFleetType(FleetType? fleettype)
        {
            _fleetType = fleettype;
        }

        public void MapItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            foreach (var item in items)
            {
               
                // Compares Entity.VesselManagementId of existing rows with the incoming row.
                // Example: with rows 3 and 4 loaded, mapping 4 and 8 adds only 8.
                if (!this.Items.Any(x => x.Entity.VesselManagementId == item.Entity.VesselManagementId))
                {
                    item.AddIsDirty();
                    this.Add(item);
                }
            }

            // Receives the original selection, so duplicates and objects of other types are passed
            // on too.
            this.TransferItemsAction?.Invoke(selectedItems);
            // Marked dirty even when every item was a duplicate and nothing was added.
            AddIsDirty();
            this.OnSelectedItemsChange?.Invoke();
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Accepts any drag payload; MapItems keeps only vessel rows through OfType.
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        protected override async Task<ScrollResult<List<ScrollableManagementVesselDetailViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {

            // A null, empty or whitespace fleet id goes straight to EmptyResult, so the list stays
            // empty until SetFleetId provides one.
            if (!string.IsNullOrWhiteSpace(_fleetId))
            {
                PagedResponse<List<ManagementVesselDetail>> searchResponse = null;
                try
                {
                    // The fleet id travels inside a GetMappedVesselsForFRFleetRequest, together
                    // with the paging request.
                    searchResponse = await this.VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsForFRFleet(new CorePagedRequest<GetMappedVesselsForFRFleetRequest>(pageRequest, new GetMappedVesselsForFRFleetRequest {  FleetId = _fleetId }), token);
                }
                catch (OperationCanceledException)
                { }

                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    // Each service record is wrapped in a detail view model and then a scrollable
                    // row, with paging metadata copied from the response.
                    return new ScrollResult<List<ScrollableManagementVesselDetailViewModel>>(searchResponse.Result.Select(x => new ScrollableManagementVesselDetailViewModel(new ManagementVesselDetailViewModel(x, NavigationContext), NavigationContext)).ToList(), searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
                }
            }
            return ScrollResult<List<ScrollableManagementVesselDetailViewModel>>.EmptyResult();
        }

        public override void SelectedItemsChanged(ObservableCollection<ScrollableManagementVesselDetailViewModel> selectedItems)
        {
            // The owner is notified first, then the base implementation handles the selection.
            this.OnSelectedItemsChange?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }

        public override void Cleanup()
        {

            // Both callbacks are nulled before base cleanup so the owner's delegates are no longer
            // referenced.
            this.TransferItemsAction = null;
            this.OnSelectedItemsChange = null;
         
            base.Cleanup();
        }

    }
}
