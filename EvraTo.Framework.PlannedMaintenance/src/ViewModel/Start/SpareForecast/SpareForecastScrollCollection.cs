/*
 * Supplies a paged list of spare forecast summary rows for one vessel, plus the actions a user can
 * run on the selected row. GetItems turns the paged request into a typed request that carries the
 * filter stored by RefreshList. It then fetches a page from the PMS data service and wraps each
 * result in a row view model stamped with the vessel id. Changing the selection sends a selection
 * message, passes the side-detail view model to the OnSelectionUpdated callback and re-evaluates
 * the commands. Each command opens the purchase basket, spare part, work order or defect screen,
 * using the selected row's ids and flags. Cleanup releases the side detail and clears the stored
 * references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.SpareForecast;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ViewModel;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SpareForecast
{
    /// <summary>
    /// Rows are SpareForecastSummaryDetailViewModel instances built from SpareForecastSummaryDetail
    /// results. SelectedItem drives every command guard and navigation below.
    /// </summary>
    public class SpareForecastScrollCollection : BaseScrollCollection<SpareForecastSummaryDetailViewModel>
    {
        #region variables/properties

        /// <summary>
        /// Do stuff when an item is selected.
        /// </summary>
        public Action<SpareForecastSideDetailViewModel> OnSelectionUpdated;

        /// <summary>
        /// selected vessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// The spare forecast summary request.
        /// </summary>
        private SpareForecastSummaryRequest _spareForecastSummaryRequest;

        #region SpareSideDetail


        /// <summary>
        /// Private member to hold the value
        /// </summary>
        private SpareForecastSideDetailViewModel _spareSideDetail;

        /// <summary>
        /// Public property to call the private memeber to get the value 
        /// or to set the value to private member.
        /// </summary>
        public SpareForecastSideDetailViewModel SpareSideDetail
        {
            get
            {
                return _spareSideDetail;
            }
            set
            {
                // Set stores the new instance and raises change notification for SpareSideDetail,
                // so bindings to the side detail see the replacement.
                this.Set(() => this.SpareSideDetail, ref _spareSideDetail, value);
            }
        }
        #endregion

        /// <summary>
        /// The context menu.
        /// </summary>
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Gets the context menu.
        /// </summary>
        /// <value>The context menu.</value>
        public List<MenuItem> ContextMenu
        {
            // A fresh list is built on every read, so the menu always holds the current command
            // instances and the current first ShowDetailsMenu entry; the field only keeps the last
            // list built.
            get { return _contextMenu = InitialiseContextMenu(); }
        }

        /// <summary>
        /// The add to purchase basket command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _addToPurchaseBasketCommand;
        /// <summary>
        /// Gets the add to purchase basket command.
        /// </summary>
        /// <value>The add to purchase basket command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand AddToPurchaseBasketCommand
        {
            get
            {
                // The command is created once and then reused, so the RaiseCanExecuteChanged calls
                // in RaiseCommandChanges reach the same instance that bound controls hold.
                return _addToPurchaseBasketCommand ?? (_addToPurchaseBasketCommand
                    = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateAddToPurchaseBasket, CanNavigateAddToPurchaseBasket));
            }
        }

        /// <summary>
        /// The view spare command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _viewSpareCommand;
        /// <summary>
        /// Gets the view spare command.
        /// </summary>
        /// <value>The view spare command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand ViewSpareCommand
        {
            // Enabled only when a row is selected and it has a non-blank VivId, the id passed on
            // to the spares screen.
            get { return _viewSpareCommand ?? (_viewSpareCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewSpares, CanViewSpares)); }
        }

        /// <summary>
        /// The view work order command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _viewWorkOrderCommand;
        /// <summary>
        /// Gets the view work order command.
        /// </summary>
        /// <value>The view work order command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand ViewWorkOrderCommand
        {
            get
            {
                // Enabled only when the selected row has a non-blank PwoId, even though
                // NavigateViewWorkOrder picks its target from other flags on the row.
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand
                    = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder));
            }
        }

        /// <summary>
        /// The cancel allocated spare command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _cancelAllocatedSpareCommand;
        /// <summary>
        /// Gets the cancel allocated spare command.
        /// </summary>
        /// <value>The cancel allocated spare command.</value>
        public GalaSoft.MvvmLight.Command.RelayCommand CancelAllocatedSpareCommand
        {
            get
            {
                // Runs the same action and the same guard as ViewWorkOrderCommand.
                return _cancelAllocatedSpareCommand ?? (_cancelAllocatedSpareCommand
                    = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder));
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SpareForecastScrollCollection" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="selectedVessel">Selected Vessel</param>
        public SpareForecastScrollCollection(INavigationContext navigationContext, UserMenuItem selectedVessel, bool isSparesView)
            : base(navigationContext, false)
        {
            // Turns on the paging option before any load happens.
            AutoPage = true;
            _selectedVessel = selectedVessel;
            if (SpareSideDetail == null)
            {
                // The side detail is created only when a vessel is supplied; with a null vessel
                // SpareSideDetail stays null.
                if (_selectedVessel != null)
                {
                    // IsSparesView is set through the object initializer, so it is assigned after
                    // the side-detail constructor has run.
                    SpareSideDetail = new SpareForecastSideDetailViewModel(this.NavigationContext, false, _selectedVessel)
                    {
                        IsSparesView = isSparesView
                    };
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpareForecastScrollCollection" /> class.
        /// </summary>
        public SpareForecastScrollCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;ScrollResult&lt;List&lt;SpareForecastSummaryDetailViewModel&gt;&gt;&gt;.</returns>
        protected override async Task<ScrollResult<List<SpareForecastSummaryDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The busy counter goes up here, and the finally block below lowers it, so it stays
            // balanced on success, cancellation or any exception.
            AddIsBusy();
            PagedResponse<List<SpareForecastSummaryDetail>> response = null;
            try
            {
                // Round-tripping through JSON copies the paging values of the base request into
                // the typed request by matching property names. Any property with no counterpart
                // is dropped.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<SpareForecastSummaryRequest>>(JsonConvert.SerializeObject(request));
                // Attaches the filter last stored by RefreshList; before the first RefreshList
                // call this is null.
                pagedRequest.RequestEntity = _spareForecastSummaryRequest;
                // If the token is cancelled, the OperationCanceledException is swallowed and
                // response stays null, so the method returns an empty page. Other exceptions
                // propagate after the finally block runs.
                response = await VMService.DataService.VesselPMSService.GetSpareForecastSummary(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
                // Un-handled
            }
            finally
            {
                // Runs on every exit from the try block, matching the AddIsBusy call above.
                RemoveIsBusy();
            }

            // A missing response or a null Result yields EmptyResult rather than an exception.
            if (response != null && response.Result != null)
            {
                // Each service row becomes a view model sharing this navigation context. VesselId
                // is null when no vessel was given.
                var data = response.Result.Select(x => new SpareForecastSummaryDetailViewModel(x, NavigationContext)
                {
                    VesselId = _selectedVessel != null ? _selectedVessel.Identifier : null,
                }).ToList();

                // The paging metadata is passed back unchanged. For example, TotalPages 3 with
                // PageNumber 1 means two more pages remain after this one.
                return new ScrollResult<List<SpareForecastSummaryDetailViewModel>>(data, response.TotalPages, response.TotalRecords,
                    response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<SpareForecastSummaryDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Raises the needed view model messages on a selection
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                // The message carries the navigation context id so that receivers can tell which
                // screen the selection came from.
                Messenger.Default.Send(new SelectionMessage<SpareForecastSummaryDetailViewModel>(SelectedItem, this.NavigationContext.ID));
            }
            else
            {
                // A null payload tells receivers that the selection was cleared.
                Messenger.Default.Send(new SelectionMessage<SpareForecastSummaryDetailViewModel>(null, this.NavigationContext.ID));
            }

            // The callback receives the side-detail view model, not the selected row.
            RaiseOnSelectionUpdated();
            // Every command guard reads SelectedItem, so CanExecute must be re-queried after each
            // selection change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the on selection updated.
        /// </summary>
        public void RaiseOnSelectionUpdated()
        {
            if (OnSelectionUpdated != null)
            {
                // Nothing happens when no callback is attached. The argument is null if no side
                // detail was created.
                OnSelectionUpdated(_spareSideDetail);
            }
        }

        /// <summary>
        /// Refreshes the list.
        /// </summary>
        /// <param name="request">The request.</param>
        public void RefreshList(SpareForecastSummaryRequest request)
        {
            // The filter must be stored before Refresh, because the reloads it triggers read
            // _spareForecastSummaryRequest inside GetItems.
            _spareForecastSummaryRequest = request;
            Refresh();
        }

        /// <summary>
        /// Raise can execute changed on the commands we register.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Reading each property creates its command if needed, so these checks never see null.
            if (AddToPurchaseBasketCommand != null)
            {
                AddToPurchaseBasketCommand.RaiseCanExecuteChanged();
            }

            if (ViewSpareCommand != null)
            {
                ViewSpareCommand.RaiseCanExecuteChanged();
            }

            if (ViewWorkOrderCommand != null)
            {
                ViewWorkOrderCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Determines whether this instance [can navigate add to purchase basket].
        /// </summary>
        /// <returns><c>true</c> if this instance [can navigate add to purchase basket]; otherwise, <c>false</c>.</returns>
        private bool CanNavigateAddToPurchaseBasket()
        {
            // Only a selection is required here. A blank VivId is handled later, because no detail
            // is fetched and so nothing navigates.
            return SelectedItem != null;
        }

        /// <summary>
        /// Navigates the add to purchase basket.
        /// </summary>
        private void NavigateAddToPurchaseBasket()
        {
            // RelayCommand takes a synchronous action, so the async work is started and its task
            // is kept only in a local.
            var t = NavigateAddToPurchaseBasketAsync();
        }

        /// <summary>
        /// Navigates the add to purchase basket.
        /// </summary>
        private async Task NavigateAddToPurchaseBasketAsync()
        {
            AddIsBusy();
            // The current cancellation token is released before a new one is created, and the new
            // token is passed to the detail fetch below.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            SparePartDetail sparePartDetail = null;
            try
            {
                // Without a selected row or a VivId, no fetch is made and sparePartDetail stays
                // null.
                if(SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.VivId))
                    sparePartDetail = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetail(SelectedItem.VivId, token);
            }
            catch (OperationCanceledException )
            {
                // Un-handled
            }
            finally
            {
                // Balances the AddIsBusy call even when the fetch is cancelled or throws.
                RemoveIsBusy();
            }
            
            // SelectedItem is checked again because the selection can change while the fetch is
            // awaited.
            if (sparePartDetail != null && SelectedItem != null)
            {
                List<SearchSparePartResponse> sparesList = new List<SearchSparePartResponse>()
                        {
                            new SearchSparePartResponse()
                            {
                                // Component, tree ids, pending quantity and ROB come from the
                                // selected row. Drawing, maker, pricing, criticality and inventory
                                // fields come from the fetched part detail.
                                ComponentName = SelectedItem.ComponentName,
                                DrawingPosition = sparePartDetail.DrawingPosition,
                                MakerReferenceNumber = sparePartDetail.MakerReferenceNumber,
                                EstimatedPrice = sparePartDetail.EstimatedCost,
                                IsCritical = sparePartDetail.IsCritical,
                                IsOperationalCritical = sparePartDetail.IsOperationalCritical,
                                IsTechnicalCritical = sparePartDetail.IsTechnicalCritical,
                                MappedComponentsCount = sparePartDetail.MappedComponents != null? sparePartDetail.MappedComponents.Count : 0,
                                MeasurementUnit = sparePartDetail.MeasurementUnit,
                                ParentPtrId = SelectedItem.PtrParentId,
                                PendingSparesCount = Convert.ToInt16(SelectedItem.PendingOrdersQuantity),
                                PlateSheetNumber = sparePartDetail.PlateSheetNumber,
                                PtrId = SelectedItem.PtrId,
                                RemainingOnBoard = SelectedItem.ROB,
                                VesId = _selectedVessel.Identifier,
                                VesselInventoryName = sparePartDetail.VesselInventoryName,
                                VivId = sparePartDetail.VivId
                            }
                        };
                // The basket receives a single-element list holding just this spare.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddToPurchaseBasket(NavigationContext, sparesList);
            }
        }

        /// <summary>
        /// Determines whether this instance [can view spares].
        /// </summary>
        /// <returns><c>true</c> if this instance [can view spares]; otherwise, <c>false</c>.</returns>
        private bool CanViewSpares()
        {
            // Requires the same VivId that ViewSpares passes, so the action never runs without
            // one.
            return SelectedItem != null && !String.IsNullOrWhiteSpace(SelectedItem.VivId);
        }

        /// <summary>
        /// Navigates the Spares page
        /// </summary>
        private void ViewSpares()
        {
            // Opens the spares screen for the row's VivId and PtrId; the trailing null and true
            // are passed to the navigation service as they are.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext,
                _selectedVessel, SelectedItem.VivId, SelectedItem.PtrId,null, true);
        }

        /// <summary>
        /// Determines whether this instance [can navigate view work order].
        /// </summary>
        /// <returns><c>true</c> if this instance [can navigate view work order]; otherwise, <c>false</c>.</returns>
        private bool CanNavigateViewWorkOrder()
        {
            // Only rows with a work order id enable this navigation.
            return SelectedItem != null && (!String.IsNullOrWhiteSpace(SelectedItem.PwoId));
        }

        /// <summary>
        /// Navigates the view work order.
        /// </summary>
        private void NavigateViewWorkOrder()
        {
            // The vessel id and name stay null when no vessel was supplied.
            string vesselId = null;
            string vesselName = null;
            if (_selectedVessel != null)
            {
                vesselId = _selectedVessel.Identifier;
                vesselName = _selectedVessel.DisplayText;
            }
            // A work order row goes to one of three screens: the planned work order when PstId is
            // set, the defect form when its indication is AdHocConvert, and otherwise the
            // unplanned work order view. A defect row goes to the defect form. Any other row does
            // nothing.
            if (SelectedItem.IsWorkOrder)
            {
                if (!String.IsNullOrWhiteSpace(SelectedItem.PstId))
                {
                    // ParentId is this collection's ID, and the selected vessel is passed along
                    // with the work order, schedule task and component ids.
                    PMSNavigationParameter pMSParameter = new PMSNavigationParameter
                    {
                        WorkOrderId = SelectedItem.PwoId,
                        ScheduleTaskId = SelectedItem.PstId,
                        ComponentId = SelectedItem.PtrId,
                        ParentId = this.ID,
                        ShowBlueRibbonActions = true,
                        SelectedVessel = _selectedVessel
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(pMSParameter);
                }
                else if(!String.IsNullOrWhiteSpace(SelectedItem.WorkOrderIndicationId) && SelectedItem.WorkOrderIndicationId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkOrderIndicationType.AdHocConvert))
                {
                    // An ad hoc converted work order opens in the defect form, using the category,
                    // component, work order and parent ids and the global defect form name.
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext,
                        this.ID, SelectedItem.PgrId, SelectedItem.PtrId, vesselId, _selectedVessel.DisplayText, SelectedItem.PwoId,
                        this.VMService.ModuleService.GlobalSettings.DefectFormName, SelectedItem.PtrParentId);
                }
                else
                {
                    // AddSWO false with ViewSWO true opens the existing unplanned work order for
                    // viewing rather than creating one; the receiver reads every value by its
                    // string key.
                    Dictionary<string, object> dicParameters = new Dictionary<string, object>
                    {
                        { "VesselId", vesselId },
                        { "ComponentId", SelectedItem.PtrId },
                        { "ParentId", this.ID },
                        { "CategoryId", SelectedItem.PgrId },
                        { "AddSWO", false},
                        { "ViewSWO", true},
                        { "WorkOrderId", SelectedItem.PwoId},
                        { "VesselName",vesselName },
                        { "ComponentListKey",  null}
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, dicParameters);
                }
            }
            else if(SelectedItem.IsDefect)
            {
                // A defect row opens the defect form with the same arguments as the ad hoc
                // converted case.
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext,
                        this.ID, SelectedItem.PgrId, SelectedItem.PtrId, vesselId, _selectedVessel.DisplayText, SelectedItem.PwoId,
                        this.VMService.ModuleService.GlobalSettings.DefectFormName, SelectedItem.PtrParentId);
            }
        }

        /// <summary>
        /// Initialises the context menu.
        /// </summary>
        /// <returns>List&lt;MenuItem&gt;.</returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            // Three fixed items are followed by the first entry of the side detail's
            // ShowDetailsMenu. If that menu is empty, FirstOrDefault adds a null entry.
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "Add to Purchase Basket",
                    Command = AddToPurchaseBasketCommand,
                    Icon = new ResourceIcon("PlusGeometry"),
                 },
                  new MenuItem()
                  {
                    Label = "View Spare Part Detail",
                    Command = ViewSpareCommand,
                    Icon = new ResourceIcon("ViewGeometry"),
                 },
                 new MenuItem()
                 {
                    Label = "View Work Order Detail",
                    Command = ViewWorkOrderCommand,
                    Icon = new ResourceIcon("ViewGeometry"),
                 },
                 SpareSideDetail.ShowDetailsMenu.ToList().FirstOrDefault()
            };
        }

        /// <summary>
        /// Called when all the data is loaded based on request.
        /// </summary>
        public void OnAllDataLoaded()
        {
            // Assigning SelectedItem selects the first loaded row, which runs the selection logic
            // above; a null or empty list leaves the selection as it is.
            if (Items != null && Items.Any())
            {
                SelectedItem = Items.FirstOrDefault();
            }
        }

        /// <summary>
        /// Cleanup to release resources
        /// </summary>
        public override void Cleanup()
        {
            if (_spareSideDetail != null)
            {
                // The side detail is cleaned up before its reference is dropped, so it can release
                // its own resources first.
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

            // The command fields are cleared; reading a command property afterwards builds a new
            // instance.
            _addToPurchaseBasketCommand = null;
            _viewSpareCommand = null;
            _viewWorkOrderCommand = null;
            // Clearing the callback stops this collection from holding on to the subscriber's
            // handler.
            OnSelectionUpdated = null;
            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
    }
}
