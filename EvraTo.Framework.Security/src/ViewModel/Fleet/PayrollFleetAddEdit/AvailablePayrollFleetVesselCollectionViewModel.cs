/*
 * Keeps a paged, scrollable list of vessels that is filled one page at a time from the vessel
 * service. The fleet type given to the constructor picks the service call, and the fleet id from
 * SetProperties is sent with every page request. It is null if SetProperties was never called.
 * Vessels come in through MapItems, called directly or from Drop, and MapItems skips any
 * VesselManagementId already listed. They are taken out through UnMapselectedItems. The owner
 * learns of moves through TransferItemsAction and of selection changes through
 * OnSelectedItemsChange.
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
    public class AvailablePayrollFleetVesselCollectionViewModel: BaseScrollCollection<ScrollableManagementVesselDetailViewModel>, IDropTarget
    {
        /// <summary>
        /// Called by MapItems with the whole selection it was given, including items it skipped as
        /// duplicates.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        public Action OnSelectedItemsChange;
        #region Properties
        private string _fleetId;
        private FleetType? _fleetType;

        #endregion
        #region Constructor
        public AvailablePayrollFleetVesselCollectionViewModel(INavigationContext navigationContext, FleetType? fleetType) : base(navigationContext, false)
        {
            _fleetType = fleetType;
            AutoPage = true;
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            // OfType drops entries of any other type, and ToList takes a snapshot before
            // RemoveRange changes the collection.
            var tempList = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            RemoveRange(tempList);
        }
        #endregion
        public void SetProperties(string fleetId)
        {
            _fleetId = fleetId;
        }

        #region Public Methods
        public void MapItems(IEnumerable selectedItems)
        {
            var tempList = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();

            foreach (ScrollableManagementVesselDetailViewModel item in tempList)
            {
                // The duplicate check compares VesselManagementId, not references. If id 42 is
                // already listed, a different view-model object for id 42 is still skipped.
                bool IsExists = Items.Any(x => x.Entity.VesselManagementId == item.Entity.VesselManagementId);
                if (!IsExists)
                {
                    item.AddIsDirty();
                    this.Add(item);
                }
            }
            // These three steps run even when every item was a duplicate. The callback gets the
            // original selection, not only the added items.
            TransferItemsAction?.Invoke(selectedItems);
            AddIsDirty();
            OnSelectedItemsChange?.Invoke();
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Every drop is accepted. MapItems then ignores any entry that is not a vessel detail
            // view model.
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
            PagedResponse<List<ManagementVesselDetail>> searchResponse = null;

            try
            {
                // Only FleetType.Account takes the accounts call. Any other value, including null,
                // goes to the payroll call, because null == FleetType.Account is false.
                if(_fleetType == FleetType.Account)
                {
                    searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetUnMappedVesselForAccountsFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
                }
                else
                {
                    searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetUnMapVesselForPayrollFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
                }
            }
            catch (OperationCanceledException)
            {

            }

            // A cancelled fetch leaves searchResponse null, so it ends in an empty result, as a
            // null or empty Result does.
            if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
            {
                // Each record is wrapped first in a detail view model and then in a scrollable
                // one. The paging figures are copied from the response.
                return new ScrollResult<List<ScrollableManagementVesselDetailViewModel>>(
                    searchResponse.Result.Select(x => new ScrollableManagementVesselDetailViewModel(new ManagementVesselDetailViewModel(x, NavigationContext), NavigationContext)).ToList(),
                    searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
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
            // The delegates are cleared before base cleanup, so the owner is no longer called back
            // or referenced through them.
            TransferItemsAction = null;
            OnSelectedItemsChange = null;
            base.Cleanup();
        }
        #endregion
    }
}
