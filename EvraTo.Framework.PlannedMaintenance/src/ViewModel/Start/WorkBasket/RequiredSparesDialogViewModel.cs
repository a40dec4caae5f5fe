/*
 * Backs a dialog that lists the spare parts a work order needs, lets the user edit quantities and
 * reorder details, and saves them. RefreshAsync first reads the vessel, component, schedule task
 * and work order ids from a PMSNavigationParameter. It then loads the vessel header, component
 * hierarchy, component details, work order header and purchase basket count concurrently. After
 * that it builds the parts collection from the same ids. The parts collection reports edits
 * through OnValueChanged into RaiseCommandChanges, which keeps Save enabled only while some part
 * is dirty. Saving validates all parts, shows an error alert on failure, and closes the dialog
 * only when the collection reports a successful save.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public class RequiredSparesDialogViewModel: BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// These four ids are written only by ExtractNavigationParameters and read by every loader
        /// and by the parts collection.
        /// </summary>
        private string _scheduleTaskId;
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private System.Collections.Generic.List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderHeaderDetailViewModel _workOrderHeaderDetails;

        private WorkOrderPartsCollectionViewModel _partList;
        /// <summary>
        /// Backing value for the purchase basket badge; it stays at its previous value when no
        /// vessel id is available.
        /// </summary>
        private int _purchaseBasketCount;

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewPurchaseBasketCommand;

        #endregion Members

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set { Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); } }

        public System.Collections.Generic.List<ComponentHierarchyResponseViewModel> ComponentHierarchy { get => _componentHierarchy; set { Set(() => this.ComponentHierarchy, ref _componentHierarchy, value); } }

        public ComponentSearchResponseViewModel ComponentDetails { get => _componentDetails; set { Set(() => this.ComponentDetails, ref _componentDetails, value); } }

        public WorkOrderHeaderDetailViewModel WorkOrderHeaderDetails { get => _workOrderHeaderDetails; set { Set(() => this.WorkOrderHeaderDetails, ref _workOrderHeaderDetails, value); } }

        public WorkOrderPartsCollectionViewModel PartList { get => _partList; set => Set(() => this.PartList, ref _partList, value); }

        public int PurchaseBasketCount
        {
            get => _purchaseBasketCount;
            set
            {
                // Set returns true only when the value actually changed, so the dependent
                // visibility flag is re-raised only then.
                if (Set(() => this.PurchaseBasketCount, ref _purchaseBasketCount, value))
                    RaisePropertyChanged(() => this.IsShowPurchaseBasketCount);
            }
        }

        /// <summary>
        /// For example, a count of 0 hides the badge and a count of 4 shows it.
        /// </summary>
        public bool IsShowPurchaseBasketCount => PurchaseBasketCount > 0;

        #region Command Method

        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                // Created once on first access; its enabled state is re-queried whenever
                // RaiseCommandChanges runs.
                return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveRequiredSpareParts, CanSaveRequiredSpareParts));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ViewPurchaseBasketCommand
        {
            get
            {
                return _viewPurchaseBasketCommand ?? (_viewPurchaseBasketCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigatePurchaseBasket));
            }
        }

        #endregion Command Method

        #endregion Properties

        #region Constructor

        public RequiredSparesDialogViewModel() : base("Required Spares", "Required Spares", null)
        {
            if (this.IsInDesignMode)
            {
                // Sample values so the designer renders the badge and an empty parts list.
                this.PurchaseBasketCount = 4;

                this.PartList = new WorkOrderPartsCollectionViewModel();
            }
        }

        #endregion Constructor

        #region Public Methods

        public async override Task RefreshAsync(object parameter)
        {
            // Ids must be extracted first because every loader and the parts collection read them.
            ExtractNavigationParameters(parameter);

            await GetHeaderDetails();

            // A new collection replaces the previous one on each refresh, and its OnValueChanged
            // hook lets part edits re-evaluate the Save command.
            this.PartList = new WorkOrderPartsCollectionViewModel(NavigationContext, this._vesselId, this._scheduleTaskId, this._componentId, this._workOrderId) { OnValueChanged = RaiseCommandChanges };

            this.PartList.Refresh();
        }

        #endregion Public Methods

        #region Override Method

        public override void RaiseCommandChanges()
        {
            // Re-evaluates CanSaveRequiredSpareParts so the Save button follows the parts' dirty
            // state.
            if (this.SaveCommand != null)
                this.SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion  Override Method

        #region Data Binding

        private void ExtractNavigationParameters(object parameter)
        {
            // A parameter of any other type leaves the ids from the previous refresh in place.
            if (parameter is PMSNavigationParameter workNavParam)
            {
                this._scheduleTaskId = workNavParam.ScheduleTaskId;
                this._vesselId = workNavParam.VesselId;
                this._componentId = workNavParam.ComponentId;
                this._workOrderId = workNavParam.WorkOrderId;
            }
        }

        private async Task GetHeaderDetails()
        {
            AddIsBusy();
            // The previous token is released before a new one is created. That token is passed to
            // four loaders; the vessel header loader takes none.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Each loader catches OperationCanceledException itself, so cancellation does not
                // fault WhenAll. Any other exception still propagates after the finally block
                // removes the busy state.
                await Task.WhenAll(GetVesselHeaderDetail(),
                    GetComponentHierarchy(cancelToken),
                    GetComponentDetails(cancelToken),
                    GetWorkOrderHeaderDetails(cancelToken),
                    GetPurchaseBasketCount(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The vessel header view model is reused across refreshes; only its vessel id is
            // updated before it reloads.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            this.VesselHeaderDetail.VesselId = this._vesselId;

            AddIsBusy();
            try
            {
                await this.VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            var componentHierarchy = new System.Collections.Generic.List<ComponentHierarchyResponse>();

            try
            {
                // Both vessel id and component id are required. If either is blank, the list stays
                // empty and ComponentHierarchy ends up null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null,
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // A null or empty result, including one left empty by cancellation, clears the
            // hierarchy instead of keeping stale data.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                this.ComponentHierarchy = new System.Collections.Generic.List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));
                // Sorted by Index descending, so entries with indexes 0, 1 and 2 come out as 2, 1,
                // 0.
                this.ComponentHierarchy = this.ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                this.ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this._componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(this._componentId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // When nothing is returned, the previous ComponentDetails are kept rather than
            // cleared.
            if (componentDetail != null)
            {
                this.ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this._workOrderId))
                {
                    // A schedule task id selects the planned work order header from the core API.
                    // Without one, the work order is treated as unplanned and its header comes
                    // from the PMS service.
                    if (!string.IsNullOrWhiteSpace(this._scheduleTaskId))
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                    }
                    else
                    {
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workOrderId, cancelToken);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }

            // As with component details, a null result leaves the earlier header in place.
            if(data != null)
            {
                this.WorkOrderHeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
            }
        }

        private async Task GetPurchaseBasketCount(CancellationToken token)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(this._vesselId))
                {
                    this.PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(this._vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private bool CanSaveRequiredSpareParts()
        {
            // Save is enabled only when the collection exists and at least one part has been
            // edited.
            return this.PartList != null && this.PartList.Any(x => x.IsDirty);
        }

        private void SaveRequiredSpareParts()
        {
            var isValid = true;
            var errorMessage = string.Empty;
            if (this.PartList != null)
            {
                // Each check scans every part. The second check assigns rather than appends, so
                // when both fail only the greater-than-zero message is shown.
                if (PartList.Any(x => !x.QuantityRequired.HasValue))
                {
                    isValid = false;
                    errorMessage = "Quantity required cannot be blank.";
                }

                if (PartList.Any(x => x.QuantityRequired.HasValue && x.QuantityRequired <= 0))
                {
                    isValid = false;
                    errorMessage = "Quantity Required should be greater than zero.";
                }

                // The reorder message is appended on a new line. The remark check runs only when
                // every reordered part has a valid order quantity, and its message replaces
                // anything collected so far. For example, a part marked for reorder with quantity
                // 5 and blank remarks yields only "Remark cannot be blank".
                if (PartList.Any(x => x.IsMarkedForReorder && (!x.ReorderQuantity.HasValue || x.ReorderQuantity <= 0)))
                {
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        errorMessage += "\n";
                    }

                    isValid = false;
                    errorMessage += "Order quantity cannot be blank and should be greater than zero.";
                }
                else if ((this.PartList.Any(x => x.IsMarkedForReorder && string.IsNullOrWhiteSpace(x.Remarks))))
                {
                    isValid = false;
                    errorMessage = "Remark cannot be blank";
                }
            }

            if (isValid)
            {
                // The save task is started but not awaited, so this method returns before the save
                // finishes.
                var t = SaveRequiredSparePartsAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, errorMessage);
            }
        }

        private async Task SaveRequiredSparePartsAsync()
        {
            bool result = await this.PartList.SaveRequiredSparesDetail();

            // The dialog stays open when the collection reports failure, so the user can correct
            // the parts and retry.
            if (result)
                this.CloseAfterSave();
        }

        private void NavigatePurchaseBasket()
        {
            // With no vessel id, the command does nothing.
            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(this.NavigationContext, this._vesselId, null);
            }
        }

        public override void Cleanup()
        {
            // Fields are cleared directly rather than through the properties, so no property
            // change notifications are raised during cleanup.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_workOrderHeaderDetails != null)
            {
                _workOrderHeaderDetails.Cleanup();
                _workOrderHeaderDetails = null;
            }

            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }

            // Dropping the cached commands means their getters would build new instances if
            // accessed after cleanup.
            _saveCommand = null;
            _viewPurchaseBasketCommand = null;

            base.Cleanup();
        }

        #endregion Data Binding
    }
}
