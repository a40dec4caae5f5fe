/*
 * Presents spare forecast summary rows for one vessel as an editable list, where the user enters a
 * requested quantity and remark per part and then sends the filled rows to the purchase basket or
 * clears them. RefreshList stores the filter and refreshes; RefreshItems pulls every page of
 * summary data with that filter, wraps each row in a view model and selects the first. Row edits
 * and selection changes both re-check the three commands, and selection changes are also broadcast
 * through the messenger and the OnSelectionUpdated delegate. After a successful basket save the
 * list reloads with the same stored filter.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.SpareForecast;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.PlannedMaintenance.View.Start.SpareForecast;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SpareForecast
{
    public class SpareForecastPartEditableCollection : BaseEditableCollection<SpareForecastSummaryDetailViewModel>
    {
        #region Variables

        public Action<SpareForecastSideDetailViewModel> OnSelectionUpdated;         //// Event - to directly refresh the siddetail view
        /// <summary>
        /// Invoked at the end of every RefreshItems run, including when the load was cancelled and
        /// no rows were added.
        /// </summary>
        public Action OnRefreshItemsComplete;

        /// <summary>
        /// Vessel the list belongs to; its Identifier is stamped on each row and on each basket
        /// entry, and it is passed on when navigating to spares or work orders.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Filter set by RefreshList and attached to every page request, so it must be set before a
        /// refresh for the filter to apply; the reload after a basket save reuses it.
        /// </summary>
        private SpareForecastSummaryRequest _spareForecastSummaryRequest;
        /// <summary>
        /// Created only in the constructor, and only when a vessel is supplied; the context menu
        /// reads its ShowDetailsMenu.
        /// </summary>
        private SpareForecastSideDetailViewModel _spareSideDetail;

        private RelayCommand _addPartsCommand;
        private RelayCommand _viewSpareCommand;
        private RelayCommand _cancelAllocatedSpareCommand;

        #endregion Variables

        #region Properties

        public SpareForecastSideDetailViewModel SpareSideDetail
        {
            get
            {
                return _spareSideDetail;
            }
            set
            {
                Set(() => SpareSideDetail, ref _spareSideDetail, value);
            }
        }

        #region Add To Purchase Basket Commands

        public RelayCommand AddPartsCommand
        {
            get
            {
                return _addPartsCommand
                    ?? (_addPartsCommand = new RelayCommand(AddToPurchaseBasket, CanAddToPurchaseBasket));
            }
        }

        #endregion Add To Purchase Basket Commands

        public RelayCommand ViewSpareCommand
        {
            get
            {
                return _viewSpareCommand
                    ?? (_viewSpareCommand = new RelayCommand(ViewSpares, CanViewSpares));
            }
        }

        public RelayCommand CancelAllocatedSpareCommand
        {
            get
            {
                return _cancelAllocatedSpareCommand
                    ?? (_cancelAllocatedSpareCommand = new RelayCommand(CancelAllocatedSpare, CanCancelAllocatedSpare));
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// isSparesView is handed to the side detail view model; with a null vessel no side detail
        /// is created at all.
        /// </summary>
        public SpareForecastPartEditableCollection(INavigationContext navigationContext,
                                                    UserMenuItem selectedVessel, bool isSparesView) : base(navigationContext)
        {
            _selectedVessel = selectedVessel;
            if (SpareSideDetail == null && _selectedVessel != null)
            {
                SpareSideDetail = new SpareForecastSideDetailViewModel(NavigationContext, false, _selectedVessel)
                {
                    IsSparesView = isSparesView
                };
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer, built on a design-time navigation context.
        /// </summary>
        public SpareForecastPartEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext navContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
            }
        }

        #endregion Constructor

        #region Override methods

        public override async Task RefreshItems(CancellationToken token)
        {
            // Existing rows are cleared first, so a cancelled load leaves the list empty rather
            // than showing the previous rows.
            this.Reset();
            AddIsBusy();
            List<SpareForecastSummaryDetail> response = null;
            try
            {
                var request = new PagedRequest();
                // The JSON round trip copies the paging fields of a default PagedRequest into the
                // typed CorePagedRequest by matching property names, and the filter is then
                // attached as RequestEntity.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<SpareForecastSummaryRequest>>(
                                                                            JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = _spareForecastSummaryRequest;
                // Loads all pages 500 rows at a time; each page request carries its own paging
                // values together with the filter.
                response = await SharedFunctions.GetTotalItemsByPagedServiceAsync<SpareForecastSummaryDetail>(500, (PagedRequest pageRequest) =>
                {
                    // Same name-matching JSON copy per page, turning the helper's untyped
                    // PagedRequest into the typed request the service accepts.
                    var pageFilterRequest = JsonConvert.DeserializeObject<CorePagedRequest<SpareForecastSummaryRequest>>(
                                                                            JsonConvert.SerializeObject(pageRequest));
                    pageFilterRequest.RequestEntity = _spareForecastSummaryRequest;
                    return VMService.DataService.VesselPMSService.GetSpareForecastSummary(pageFilterRequest, token);
                });
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Removed in finally so the busy count stays balanced even when the service call
                // throws.
                RemoveIsBusy();
            }

            // response is still null after a cancellation, so no rows are added but the completion
            // delegate below still fires.
            if (response != null)
            {
                // Every row is flagged IsAddToPurchaseBasket and gets the vessel's Identifier, or
                // null when no vessel was given.
                this.AddRange(response.Select(x => new SpareForecastSummaryDetailViewModel(x, NavigationContext)
                {
                    VesselId = _selectedVessel == null ? null : _selectedVessel.Identifier,
                    IsAddToPurchaseBasket = true
                }));

                // Subscribing to each row's PropertyChanged makes any edit, such as typing a
                // quantity, re-check the commands that depend on dirty rows.
                Items.ToList().ForEach(x => x.PropertyChanged += Part_PropertyChanged);
                // Selects the first row, or null when the service returned no rows.
                SelectedItem = Items.FirstOrDefault();
            }

            RaiseOnRefreshItemsComplete();
        }

        private void Part_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Broadcasts the selection tagged with this navigation context's ID, with a null payload
        /// when nothing is selected, then notifies the side detail listener and re-checks the
        /// commands, since View Spare depends on the selected row.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (base.SelectedItem != null)
            {
                Messenger.Default.Send(new SelectionMessage<SpareForecastSummaryDetailViewModel>(base.SelectedItem, base.NavigationContext.ID));
            }
            else
            {
                Messenger.Default.Send(new SelectionMessage<SpareForecastSummaryDetailViewModel>(null, base.NavigationContext.ID));
            }

            RaiseOnSelectionUpdated();
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            if (AddPartsCommand != null)
                AddPartsCommand.RaiseCanExecuteChanged();

            if (CancelAllocatedSpareCommand != null)
                CancelAllocatedSpareCommand.RaiseCanExecuteChanged();

            if (ViewSpareCommand != null)
                ViewSpareCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The second entry is the first item of the side detail's details menu; this relies on
        /// SpareSideDetail existing, which the constructor arranges only when a vessel was
        /// supplied, and the entry is null if that menu is empty.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem(){
                        Label = "View Spare Part Detail",
                        Command = ViewSpareCommand,
                        Icon = new ResourceIcon("ViewGeometry")
                    },
                this.SpareSideDetail.ShowDetailsMenu.ToList().FirstOrDefault()
            };
        }
        #endregion Override methods

        #region Methods

        /// <summary>
        /// Passes the side detail view model, not the selected row, to the subscriber.
        /// </summary>
        public void RaiseOnSelectionUpdated()
        {
            if (OnSelectionUpdated != null)
                OnSelectionUpdated(_spareSideDetail);
        }

        /// <summary>
        /// Stores the filter before calling Refresh so RefreshItems reads it on every page request.
        /// </summary>
        public void RefreshList(SpareForecastSummaryRequest request)
        {
            _spareForecastSummaryRequest = request;
            this.Refresh();
        }

        #endregion Methods

        #region Add To Purchase Basket Command Functions
        /// <summary>
        /// Enabled as soon as any row is dirty, for example after a quantity is typed in one row.
        /// </summary>
        private bool CanAddToPurchaseBasket()
        {
            return Items.Any(x => x.IsDirty);
        }

        private void AddToPurchaseBasket()
        {
            // Starts the save without awaiting it, so the command returns immediately.
            Task task = AddToPurchaseBasketAsync();
        }

        private async Task AddToPurchaseBasketAsync()
        {
            // Every row holding a remark or a requested quantity must be dirty and pass Validate;
            // if any one of them fails, nothing is sent. Rows with neither value are not checked.
            if (Items.Where(y => !string.IsNullOrWhiteSpace(y.Remark) || y.RequestedQuantity.HasValue).All(x => x.IsDirty && x.Validate()))
            {
                List<SearchSparePartResponse> sparesList = new List<SearchSparePartResponse>();
                // Only rows with a positive quantity are sent; a row with only a remark, or with a
                // quantity of 0, passes the check above but is left out, because null > 0 and 0 >
                // 0 are both false.
                foreach (SpareForecastSummaryDetailViewModel selectedSpare in Items.Where(x => x.RequestedQuantity > 0))
                {
                    sparesList.Add(new SearchSparePartResponse
                    {
                        ComponentName = selectedSpare.ComponentName,
                        IsCritical = selectedSpare.IsCritical,
                        ParentPtrId = selectedSpare.PtrParentId,
                        PendingSparesCount = Convert.ToInt16(selectedSpare.PendingOrdersQuantity),
                        PtrId = selectedSpare.PtrId,
                        RemainingOnBoard = selectedSpare.ROB,
                        VesId = _selectedVessel.Identifier,
                        VivId = selectedSpare.VivId,
                        RequestedQuantity = selectedSpare.RequestedQuantity,
                        Remark = selectedSpare.Remark
                    });
                }

                if (sparesList != null && sparesList.Any())
                {
                    AddIsBusy();
                    UpdateResponse<bool> response = null;
                    // Drops the previous cancellation token and creates a new one for this save.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // VesselId is taken from the first entry; every entry carries the same
                    // _selectedVessel identifier, so this is the list's vessel. The source is
                    // fixed to preventive maintenance.
                    var request = new SparePurchaseBasketRequest()
                    {
                        VesselId = sparesList.Select(x => x.VesId).FirstOrDefault(),
                        MlaIdSource = EnumsHelper.GetKeyValue<PurchaseBasketSource>(PurchaseBasketSource.PreventiveMaintenance),
                        SpareParts = sparesList
                    };
                    try
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.SaveSparePurchaseBasket(request, false, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A null response means the save was cancelled; on success the basket count
                    // refresh is broadcast and the list reloads, which rebuilds the rows and so
                    // drops the entered quantities and remarks.
                    if (response != null && response.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Spares added to Purchase Basket successfully.");
                        Messenger.Default.Send(true, "RefreshPurchaseBasketCountToken");
                        RefreshList(_spareForecastSummaryRequest);
                    }
                }
            }
        }

        #endregion Add To Purchase Basket Command Functions

        #region Spare Commands

        /// <summary>
        /// Needs a selected row with a non-blank VivId, which is passed to the spares navigation
        /// together with the row's PtrId.
        /// </summary>
        private bool CanViewSpares()
        {
            return this.SelectedItem != null && !(string.IsNullOrWhiteSpace(this.SelectedItem.VivId));
        }

        private void ViewSpares()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(
                                                            NavigationContext, _selectedVessel,
                                                            this.SelectedItem.VivId, this.SelectedItem.PtrId,
                                                            null, true);
        }

        /// <summary>
        /// Needs a selected row with a non-blank work order id.
        /// </summary>
        private bool CanNavigateViewWorkOrder()
        {
            return this.SelectedItem != null && !(string.IsNullOrWhiteSpace(this.SelectedItem.PwoId));
        }

        /// <summary>
        /// Rows with a schedule task id (PstId) open the planned work order view; other rows open
        /// the unplanned work order view in view-only mode through a parameter dictionary. Vessel
        /// id and name stay null when no vessel was given.
        /// </summary>
        private void NavigateViewWorkOrder()
        {
            string vesselId = null, vesselName = null;
            if (_selectedVessel != null)
            {
                vesselId = _selectedVessel.Identifier;
                vesselName = _selectedVessel.DisplayText;
            }
            if (!string.IsNullOrWhiteSpace(this.SelectedItem.PstId))
            {
                var param = new PMSNavigationParameter()
                {
                    WorkOrderId = this.SelectedItem.PwoId,
                    ScheduleTaskId = this.SelectedItem.PstId,
                    ComponentId = this.SelectedItem.PtrId,
                    ParentId = this.ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = _selectedVessel
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(param);
            }
            else
            {
                Dictionary<string, object> navigationParameters = new Dictionary<string, object>
                            {
                                { "VesselId", vesselId},
                                { "ComponentId", this.SelectedItem.PtrId },
                                { "ParentId", ID},
                                { "CategoryId", this.SelectedItem.PgrId },
                                { "AddSWO",false},
                                { "ViewSWO",true},
                                { "WorkOrderId",this.SelectedItem.PwoId},
                                { "VesselName",vesselName},
                                { "ComponentListKey",null}
                            };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, navigationParameters);
            }
        }

        /// <summary>
        /// Same dirty-row rule as adding to the basket, so the Add and Cancel buttons enable
        /// together.
        /// </summary>
        private bool CanCancelAllocatedSpare()
        {
            return this.Items != null && this.Items.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Resets every row's remark and quantity, clears the row dirty flags and the navigation
        /// context's dirty state, then re-checks the commands, which disables Add and Cancel until
        /// the next edit.
        /// </summary>
        private void CancelAllocatedSpare()
        {
            if (CanCancelAllocatedSpare())
            {
                this.Items.ToList().ForEach(x =>
                {
                    x.Remark = null;
                    x.RequestedQuantity = null;
                    x.ClearIsDirty();
                });
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            RaiseCommandChanges();
        }
        #endregion Spare Commands

        #region Events
        private void RaiseOnRefreshItemsComplete()
        {
            if (OnRefreshItemsComplete != null)
                OnRefreshItemsComplete();
        }
        #endregion Events

        /// <summary>
        /// Cleans up the owned side detail view model, then drops the vessel, filter, cached
        /// commands and both delegates before the base cleanup; the lazy command getters would
        /// build new commands if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_spareSideDetail != null)
            {
                _spareSideDetail.Cleanup();
                _spareSideDetail = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            if (_spareForecastSummaryRequest != null)
            {
                _spareForecastSummaryRequest = null;
            }
            _addPartsCommand = null;
            _viewSpareCommand = null;
            OnSelectionUpdated = null;
            OnRefreshItemsComplete = null;
            base.Cleanup();
        }
    }
}
