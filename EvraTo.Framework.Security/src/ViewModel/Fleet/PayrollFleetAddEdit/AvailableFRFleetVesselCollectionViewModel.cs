/*
 * Keeps a scroll-loaded, paged list of vessel rows fetched through GetUnMappedVesselForFRFleet for
 * the fleet id set by SetProperties. Rows come in by drag-and-drop or a direct MapItems call.
 * Duplicates are skipped by VesselManagementId, and new rows are marked dirty before the owner's
 * callbacks fire. Because GetItems reads _fleetId on every page request, SetProperties must run
 * before loading; a null id is sent as it is. Cleanup clears both callbacks before base cleanup.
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
    public class AvailableFRFleetVesselCollectionViewModel : BaseScrollCollection<ScrollableManagementVesselDetailViewModel>, IDropTarget
    {

        /// <summary>
        /// Set by the owner; MapItems invokes it after adding rows, passing the caller's whole
        /// selection.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        public Action OnSelectedItemsChange;

        private string _fleetId;
        private FleetType? _fleetType;

        public AvailableFRFleetVesselCollectionViewModel(INavigationContext navigationContext, FleetType? fleetType) : base(navigationContext, false)
        {
            _fleetType = fleetType;
            AutoPage = true;
        }

        /// <summary>
        /// Only elements of the vessel row type are removed and others are ignored; unlike
        /// MapItems, no dirty flag is set and no callback fires.
        /// </summary>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            this.RemoveRange(items);
        }

        /// <summary>
        /// The id is not used until the next GetItems call, so an already loaded page keeps
        /// whatever the previous id returned.
        /// </summary>
        public void SetProperties(string fleetId = null)
        {
            this._fleetId = fleetId;
        }

        public void MapItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            foreach (var item in items)
            {

                // Deduplicates by VesselManagementId against the loaded rows. Example: with rows 5
                // and 7 present, dropping 7 and 9 adds only 9.
                if (!this.Items.Any(x => x.Entity != null && x.Entity.VesselManagementId == item.Entity.VesselManagementId))
                {
                    item.AddIsDirty();
                    this.Add(item);
                }
            }

            // Receives the unfiltered selection, including skipped duplicates and objects of other
            // types.
            this.TransferItemsAction?.Invoke(selectedItems);
            // The collection is marked dirty even when every item was a duplicate and nothing was
            // added.
            AddIsDirty();
            this.OnSelectedItemsChange?.Invoke();
        }

        /// <summary>
        /// Every drag is accepted; MapItems filters the payload with OfType, so drag data that is
        /// not a vessel row is simply dropped.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        protected override async Task<ScrollResult<List<ScrollableManagementVesselDetailViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            PagedResponse<List<ManagementVesselDetail>> searchResponse = null;
            // Cancellation is swallowed, which leaves searchResponse null so the method returns an
            // empty result; any other exception propagates to the caller.
            try
            {
                searchResponse = await this.VMService.DataService.VesselServiceCoreAPI.GetUnMappedVesselForFRFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
            }
            catch (OperationCanceledException)
            { }


            if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
            {
                // Each ManagementVesselDetail is wrapped in a detail view model and then a
                // scrollable row, and the paging figures are copied from the response.
                return new ScrollResult<List<ScrollableManagementVesselDetailViewModel>>(searchResponse.Result.Select(x => new ScrollableManagementVesselDetailViewModel(new ManagementVesselDetailViewModel(x, NavigationContext), NavigationContext)).ToList(), searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
            }

            return ScrollResult<List<ScrollableManagementVesselDetailViewModel>>.EmptyResult();
        }

        public override void SelectedItemsChanged(ObservableCollection<ScrollableManagementVesselDetailViewModel> selectedItems)
        {
            // The owner is notified before the base implementation handles the new selection.
            this.OnSelectedItemsChange?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }

        public override void Cleanup()
        {

            // Dropping the delegates releases this collection's references to the owner's
            // handlers.
            this.TransferItemsAction = null;
            this.OnSelectedItemsChange = null;
            
            base.Cleanup();
        }

    }
}
