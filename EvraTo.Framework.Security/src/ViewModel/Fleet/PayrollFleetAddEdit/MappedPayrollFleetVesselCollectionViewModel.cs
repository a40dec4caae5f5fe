/*
 * Keeps a paged, scrollable list of vessels that is loaded one page at a time from the vessel
 * service for the fleet id set by SetFleetId. While that id is null or blank, no request is made
 * and every page comes back empty. SetFleetType picks which service call is used, so both setters
 * should run before paging starts. Vessels are added through MapItems, directly or from Drop, and
 * duplicates by VesselManagementId are skipped. They are removed through UnMapselectedItems.
 * TransferItemsAction and OnSelectedItemsChange report moves and selection changes back to the
 * owner.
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
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit;

namespace EvraTo.Framework.Security.ViewModel.Fleet.PayrollFleetAddEdit
{
    public class MappedPayrollFleetVesselCollectionViewModel: BaseScrollCollection<ScrollableManagementVesselDetailViewModel>, IDropTarget
    {
        /// <summary>
        /// Called by MapItems with the full selection it received, including duplicates it did not
        /// add.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        public Action OnSelectedItemsChange;
        #region Properties
        private FleetType? _fleetType;
        private string _fleetId;

        #endregion
        #region Constructor
        public MappedPayrollFleetVesselCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = true;
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            // Only vessel detail view models are kept, and the list is copied before RemoveRange
            // changes the collection.
            var tempList = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            RemoveRange(tempList);
        }
        #endregion
        public void SetFleetId(string fleetId)
        {
            _fleetId = fleetId;
        }

        public void SetFleetType(FleetType? fleettype)
        {
            _fleetType = fleettype;
        }
        #region Public Methods
        public void MapItems(IEnumerable selectedItems)
        {
            var tempList = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();

            foreach (ScrollableManagementVesselDetailViewModel item in tempList)
            {
                // Matching is by VesselManagementId. An item whose id is already present is
                // skipped even if it is a different object.
                bool IsExists = Items.Any(x => x.Entity.VesselManagementId == item.Entity.VesselManagementId);
                if (!IsExists)
                {
                    item.AddIsDirty();
                    this.Add(item);
                }
            }
            // These steps run even when nothing new was added. The callback gets the selection
            // exactly as passed in.
            TransferItemsAction?.Invoke(selectedItems);
            AddIsDirty();
            OnSelectedItemsChange?.Invoke();
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // All drops are accepted. Entries that are not vessel view models are filtered out
            // inside MapItems.
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }
        #endregion
        #region Protected Methods

        protected override async Task<ScrollResult<List<ScrollableManagementVesselDetailViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            // A null, empty or whitespace fleet id skips the service call and goes straight to the
            // empty result below.
            if (!string.IsNullOrWhiteSpace(_fleetId))
            {
                PagedResponse<List<ManagementVesselDetail>> searchResponse = null;

                try
                {
                    // Only FleetType.Account uses the first call. Null or any other type uses the
                    // payroll call.
                    if(_fleetType == FleetType.Account)
                    {
                        searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsForTechFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
                    }
                    else
                    {
                        searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsForPayrollFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
                    }
                }
                catch (OperationCanceledException)
                {

                }

                // Cancellation leaves searchResponse null. That case, a null Result or an empty
                // Result all fall through to an empty page.
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    // Each record becomes a detail view model wrapped in a scrollable one. The
                    // page counts and numbers come from the response.
                    return new ScrollResult<List<ScrollableManagementVesselDetailViewModel>>(
                        searchResponse.Result.Select(x => new ScrollableManagementVesselDetailViewModel(new ManagementVesselDetailViewModel(x, NavigationContext), NavigationContext)).ToList(),
                        searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
                }
            }
            return ScrollResult<List<ScrollableManagementVesselDetailViewModel>>.EmptyResult();
        }

        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<ScrollableManagementVesselDetailViewModel> selectedItems)
        {
            OnSelectedItemsChange?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }
        public override void Cleanup()
        {
            // The delegates are cleared before base cleanup, so the owner is not called back after
            // this collection is torn down.
            TransferItemsAction = null;
            OnSelectedItemsChange = null;
            base.Cleanup();
        }
        #endregion
    }
}
