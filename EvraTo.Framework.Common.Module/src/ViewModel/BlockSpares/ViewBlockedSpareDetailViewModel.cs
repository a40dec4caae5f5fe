/*
 * Drives a screen that shows where a selected spare part is allocated across work orders, with
 * vessel and spare header panels above the list. RefreshAsync is the entry point. It copies the
 * ids from the navigation parameter into fields, loads both headers in parallel under one
 * cancellation token, sets the explanatory note, and then rebuilds the work-order collection from
 * those ids. This order matters because the collection's navigation parameter takes the vessel
 * name from the header loaded just before. The commands read the same id fields to open the
 * vessel, its pending orders and the spare's edit view, and Cleanup releases the child view
 * models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.BlockSpares
{
    public partial class ViewBlockedSpareDetailViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Ids received from the navigation parameter. They are kept between refreshes and are read
        /// by the header loaders, the work-order collection and every navigation command.
        /// </summary>
        private string _sourceId;
        private string _vesselId;
        private string _componentId;
        private string _parentId;
        private string _inventoryId;
        private string _sourceTypeId;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private SearchPartResponseViewModel _spareHeaderDetails;
        private string _importantNote;
        private BlockedSpareDetailEntityCollection _workOrders;
        #endregion

        #region Constructor
        /// <summary>
        /// Parameterless constructor. Outside the designer it leaves the header and list properties
        /// null until RefreshAsync fills them.
        /// </summary>
        public ViewBlockedSpareDetailViewModel()
            : base("Allocate Spare", "Allocate Spare", null)
        {
            // Sample header values and an empty list are created only for the XAML designer.
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                VesselHeaderDetail = new VesselPreviewViewModel(new VesselPreview { Name = "ATHENIAN PHOENIX", Imo = "9451616", VesselBuiltDate = new DateTime(2009, 07, 15), Type = "Bulk Carrier" }, context);
                SpareHeaderDetails = new SearchPartResponseViewModel(new SearchPartResponse
                { PartName = "Balancing Cylinder", MakerReferenceNumber = "90201-0220", DrawingPosition = "075", PendingOrderCount = 5, QuantityROB = 2 }, context);
                WorkOrders = new BlockedSpareDetailEntityCollection();
            }
        }
        #endregion

        #region Commands
        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Each command is created on first access and then reused.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private RelayCommand _navigatePendingOrderDetailCommand;
        public RelayCommand NavigatePendingOrderDetailCommand
        {
            get
            {
                return _navigatePendingOrderDetailCommand ?? (_navigatePendingOrderDetailCommand = new RelayCommand(NavigatePendingOrderDetail));
            }
        }

        private RelayCommand _viewSpareDetailCommand;
        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // The spare detail can only be opened once an inventory id is known, which
                // CanViewSpareDetail checks.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }

        #endregion

        public override async Task RefreshAsync(object parameter)
        {
            // Ids must be extracted first, because both header loaders and the list read them from
            // the fields.
            ExtractNavigationParameters(parameter);
            // Headers are awaited before the list is built, so that VesselHeaderDetail is already
            // in place to supply the vessel name for the list's navigation parameter.
            await GetHeaderDetails();
            _importantNote = "Selected Spare part is allocated on following Work Orders. Current work order is highlighted green color.";
            RaisePropertyChanged(() => ImportantNote);
            InitialiseBlockedWorkOrderList();
        }

        #region Helper Methods

        private void ExtractNavigationParameters(object parameter)
        {
            // A parameter of another type, or null, leaves every id field with its previous value,
            // so the refresh reuses the earlier ids.
            PMSNavigationParameter navigationParam = parameter as PMSNavigationParameter;
            if (navigationParam != null)
            {
                _vesselId = navigationParam.VesselId;
                _sourceId = navigationParam.SourceId;
                _componentId = navigationParam.ComponentId;
                _inventoryId = navigationParam.VesselInventoryId;
                _parentId = navigationParam.ParentId;
                _sourceTypeId = navigationParam.SourceTypeId;
            }
        }

        /// <summary>
        /// Releases the previous cancellation token and creates a fresh one that both loaders
        /// share. The busy indicator added here is removed in finally, even if a loader throws.
        /// </summary>
        private async Task GetHeaderDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var _cancelationTokenSource = CreateCurrentCancelationToken();

            try
            {
                // Both requests run at the same time, and WhenAll completes only when both have
                // finished.
                await Task.WhenAll(GetVesselHeaderDetail(_cancelationTokenSource), GetSpareHeaderDetails(_cancelationTokenSource));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail(System.Threading.CancellationToken token)
        {
            VesselPreview vesselDetail = null;
            try
            {
                // With a blank vessel id no call is made and an empty preview is shown.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore If the task is cancelled
            }

            // A cancelled or skipped load leaves vesselDetail null, which still produces an empty
            // VesselPreviewViewModel, so the header property is replaced on every refresh.
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        private async Task GetSpareHeaderDetails(System.Threading.CancellationToken cancelToken)
        {
            SearchPartResponse data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_inventoryId))
                {
                    data = await VMService.DataService.VesselPMSService.GetSparePartHeaderDetail(_inventoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore If the task is cancelled
            }

            // Unlike the vessel header, a missing result keeps whatever SpareHeaderDetails held
            // before, which is null on the first refresh.
            if (data != null)
            {
                SpareHeaderDetails = new SearchPartResponseViewModel(data, NavigationContext);
            }
        }

        /// <summary>
        /// Builds the list request from the vessel and inventory ids. It also builds a separate
        /// navigation parameter with the component, source and source type ids plus the vessel
        /// name, which is null when no header exists yet.
        /// </summary>
        private void InitialiseBlockedWorkOrderList()
        {
            BlockedSpareDetailRequest requestParam = new BlockedSpareDetailRequest { VesselId = _vesselId, InventoryId = _inventoryId };

            PMSNavigationParameter navigationParameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                SourceId = _sourceId,
                SourceTypeId = _sourceTypeId,
                VesselName = _vesselHeaderDetail?.Name,
            };

            #region Entity Collections/Command Intialisations
            // The collection is recreated on every refresh so that it always uses the current ids.
            // Any previous collection is cleaned up first.
            if (WorkOrders != null)
            {
                WorkOrders.Cleanup();
            }
            WorkOrders = new BlockedSpareDetailEntityCollection(NavigationContext, requestParam, navigationParameter);
            // The list is loaded only after the new collection has been assigned and announced to
            // the view.
            WorkOrders.Refresh();
            #endregion

        }

        #endregion

        #region Private Methods

        private void NavigateVessel()
        {
            // Does nothing when the vessel id is blank.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        /// <summary>
        /// Navigates to pending order's detail view.
        /// </summary>
        private void NavigatePendingOrderDetail()
        {
            // Passes the current inventory, vessel and component ids as they are, including blank
            // values.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPendingOrdersView(NavigationContext, _inventoryId, _vesselId, _componentId);
        }

        /// <summary>
        /// Determines whether this instance can navigate [view spare detail].
        /// </summary>
        /// <returns></returns>
        private bool CanViewSpareDetail()
        {
            return !string.IsNullOrWhiteSpace(_inventoryId);
        }

        /// <summary>
        /// Views the spare detail.
        /// </summary>
        private void ViewSpareDetail()
        {
            // The menu item points at the vessel's inventories module, and the inventory and
            // component ids select the spare to open.
            UserMenuItem userMenuItem = new UserMenuItem()
            {
                Identifier = _vesselId,
                UserMenuItemType = UserMenuItemType.ModuleInventories
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, userMenuItem, _inventoryId, _componentId, null, true);
        }

        #endregion

        /// <summary>
        /// Cleans up each child view model that exists and drops its reference so it is not cleaned
        /// up twice, then lets the base class finish.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_spareHeaderDetails != null)
            {
                _spareHeaderDetails.Cleanup();
                _spareHeaderDetails = null;
            }
            if (_workOrders != null)
            {
                _workOrders.Cleanup();
                _workOrders = null;
            }
            _navigateVesselCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// These public setters change the same fields that RefreshAsync fills, so a value set here
        /// is overwritten by the next refresh that carries a navigation parameter.
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string InventoryId
        {
            get { return _inventoryId; }
            set
            {
                _inventoryId = value;
                RaisePropertyChanged(() => InventoryId);
            }
        }

        public string SourceTypeId
        {
            get { return _sourceTypeId; }
            set
            {
                _sourceTypeId = value;
                RaisePropertyChanged(() => SourceTypeId);
            }
        }

        /// <summary>
        /// The loaders replace the header objects rather than updating them in place, so the view
        /// rebinds to a new object whenever a header is loaded.
        /// </summary>
        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                _vesselHeaderDetail = value;
                RaisePropertyChanged(() => VesselHeaderDetail);
            }
        }

        public SearchPartResponseViewModel SpareHeaderDetails
        {
            get { return _spareHeaderDetails; }
            set
            {
                _spareHeaderDetails = value;
                RaisePropertyChanged(() => SpareHeaderDetails);
            }
        }

        public string ImportantNote
        {
            get { return _importantNote; }
            set
            {
                _importantNote = value;
                RaisePropertyChanged(() => ImportantNote);
            }
        }

        /// <summary>
        /// Replaced on each refresh by InitialiseBlockedWorkOrderList, which cleans up the previous
        /// collection first.
        /// </summary>
        public BlockedSpareDetailEntityCollection WorkOrders
        {
            get { return _workOrders; }
            set
            {
                _workOrders = value;
                RaisePropertyChanged(() => WorkOrders);
            }
        }
    }
}
