/*
 * Lists vessel spare parts or existing order lines for a requisition, loading them page by page
 * from the PMS orders API into the base scroll collection and exposing view-history, remove and
 * edit commands for the selected rows. The constructor copies vessel, company, order and currency
 * identifiers from the order-line parameters, and the two fetch methods build their search
 * requests from those fields plus the PartName, MakerRefNumber and SelectedCategoryComponent
 * filters set beforehand. A parent view model listens through two Action delegates: one fires on
 * selection changes and removals, the other on removals and every property change. Cleanup
 * detaches both delegates and drops the menu and cached commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class SparePartScrollCollectionViewModel : BaseScrollCollection<VesselInventoryResponseWrapper>
    {
        /// <summary>
        /// Invoked by RemoveOrderLines and by every OnPropertyChanged call, so the parent is told
        /// about any change on this view model.
        /// </summary>
        public Action RaisedCollectionChanged;
        /// <summary>
        /// Invoked when the selected item changes and after RemoveOrderLines, letting the parent
        /// refresh its navigation state.
        /// </summary>
        public Action ParentRaiseNavigationChangedCommand;

        private string _componentId;
        private string _vesselId;
        private string _coyId;
        private string _orderNumber;
        private bool _isEditMode;
        private string _currencyName;
        private string _pgrId;
        private string _syaId;
        private List<MenuItem> _contextMenu = null;
        private OrderLineParameters _orderParam = null;
        private int _totalSpares;
        private RelayCommand _viewHistoryCommand = null;
        private RelayCommand _removeOrderLinesCommand = null;
        private RelayCommand _editOrderLinesCommand = null;

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        public OrderLineParameters OrderParam
        {
            get { return _orderParam; }
            set { Set(() => OrderParam, ref _orderParam, value); }
        }

        public string PartName { get; set; }
        public string MakerRefNumber { get; set; }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent { get; set; }

        public int TotalSpares
        {
            get { return _totalSpares; }
            set { Set(() => TotalSpares, ref _totalSpares, value); }
        }

        public RelayCommand ViewHistoryCommand
        {
            get
            {
                // Created on first access; GetContextMenu in the constructor triggers this, so the
                // instance stays the same until Cleanup clears the field.
                return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));
            }
        }
        public RelayCommand RemoveOrderLinesCommand
        {
            get
            {
                // Like the other commands this is created lazily and cached; the context menu
                // binds to this same instance.
                return _removeOrderLinesCommand ?? (_removeOrderLinesCommand = new RelayCommand(RemoveOrderLines, CanRemoveOrderLines));
            }
        }

        public RelayCommand EditOrderLinesCommand
        {
            get
            {
                // The context menu does not include this command, so it is first created whenever
                // the view binds to it.
                return _editOrderLinesCommand ?? (_editOrderLinesCommand = new RelayCommand(EditOrderLines, CanEditOrderLines));
            }
        }

        #region Constructors
        /// <summary>
        /// When parameter is null every identifier stays null, and both fetch methods then skip the
        /// API call because VesselId is blank.
        /// </summary>
        public SparePartScrollCollectionViewModel(INavigationContext context, OrderLineParameters parameter)
            : base(context, false)
        {
            // The context menu is built here in every case because it depends only on the command
            // getters, not on the parameter.
            AutoPage = true;
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _componentId = parameter.ComponentId;
                _coyId = parameter.CoyId;
                _orderNumber = parameter.OrderNumber;
                _isEditMode = parameter.IsEditMode;
                _currencyName = parameter.CurrencyName;
                // SystemAreaId feeds _pgrId; the category filter sent to the API comes from
                // SelectedCategoryComponent, not from this field.
                _pgrId = parameter.SystemAreaId;
                _syaId = parameter.SyaId;
            }
            GetContextMenu();
        }

        /// <summary>
        /// Parameterless constructor for the designer: it uses a design navigation context and adds
        /// sample data only when IsInDesignMode is true, otherwise the collection starts empty.
        /// </summary>
        public SparePartScrollCollectionViewModel()
            : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                AutoPage = true;
                // Random values give the designer a varied row; for example random.Next(1, 5)
                // returning 3 gives IsCritical as 333 < 500, which is true, and LastPurchaseCost
                // 333.
                Random random = new Random();

                VesselInventoryResponseWrapper responseModel = new VesselInventoryResponseWrapper(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                responseModel.ComponentId = "CPSS00000" + random.Next(100, 999).ToString();
                responseModel.ComponentName = "Test Component " + random.Next(1, 10).ToString();
                responseModel.DrawingPosition = "PST1";
                responseModel.EstimatedCostValue = random.Next(1, 500);
                responseModel.IsCritical = (1000 / random.Next(1, 5)) < 500;
                responseModel.MakerReferenceNumber = "GL-5478-56";
                responseModel.MeasurUnit = "PC";
                responseModel.MinimunStock = random.Next(1, 50);
                responseModel.PartName = "spare04";
                responseModel.PendingOrderCount = random.Next(1, 30);
                responseModel.PlateSheetNumber = "GL - 5478 - 56";
                responseModel.QuantityROB = random.Next(1, 15);
                responseModel.RecommendedQuantity = random.Next(1, 30);
                responseModel.VesselInventoryId = "FKAT0000000" + random.Next(1, 10).ToString();
                responseModel.OrderLineNumber = 1;
                responseModel.ModelName = "XYZ";
                responseModel.OperationalMinimumQuantity = random.Next(10, 25);
                responseModel.TechnicalMinimumQuantity = random.Next(10, 25);
                responseModel.QuantityRequired = random.Next(1, 45);

                responseModel.LastPurchaseCost = 1000 / random.Next(1, 5);
                responseModel.ReorderLevel = random.Next(1, 8);
                responseModel.IsDangerousGood = true;

                // Exactly one sample row is added, enough for the design surface to render the row
                // template.
                Add(responseModel);
            }
        }
        #endregion

        #region Methods
        protected override void OnSelectedItemsChanged(IEnumerable<VesselInventoryResponseWrapper> items)
        {
            // Only commands that already exist are refreshed; a command built later reads the
            // current selection when its CanExecute is first queried.
            if (_viewHistoryCommand != null) _viewHistoryCommand.RaiseCanExecuteChanged();
            if (_removeOrderLinesCommand != null) _removeOrderLinesCommand.RaiseCanExecuteChanged();
            if (_editOrderLinesCommand != null) _editOrderLinesCommand.RaiseCanExecuteChanged();
        }

        protected override Task<ScrollResult<List<VesselInventoryResponseWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            return null;
        }

        protected override void OnSelectedItemChanged()
        {
            // The parent is notified for single-item selection changes; multi-selection changes
            // only refresh the command states above.
            if (ParentRaiseNavigationChangedCommand != null)
                ParentRaiseNavigationChangedCommand();
        }

        /// <summary>
        /// This calls the base implementation, then hands every property change on this view
        /// model to the parent.
        /// </summary>
        protected override void OnPropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            base.OnPropertyChanged(eventArgs);
            if (RaisedCollectionChanged != null)
                RaisedCollectionChanged();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Editing needs exactly one selected row that already has a VesselInventoryId, because
        /// that id is written into OrderParam before navigating.
        /// </summary>
        private bool CanEditOrderLines()
        {
            return SelectedItemCount == 1 && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.VesselInventoryId);
        }
        private void EditOrderLines()
        {
            // Nothing happens while OrderParam is null; the constructor never assigns it, so the
            // owner has to set it before this command has any effect.
            if (OrderParam != null)
            {
                // OrderParam is changed in place, so the caller's OrderLineParameters object also
                // carries the new component and inventory ids.
                OrderParam.ComponentId = SelectedItem.ComponentId;
                OrderParam.VesselInventoryId = SelectedItem.VesselInventoryId;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, OrderParam);
            }
        }
        private void GetContextMenu()
        {
            ContextMenu = new List<MenuItem>()
            {
                new MenuItem(){
                     // The menu holds the same cached command instances as the properties, so
                     // OnSelectedItemsChanged refreshes the menu entries too.
                     Label="View History",
                     Command=ViewHistoryCommand,
                     Icon =new ResourceIcon("ViewGeometry")
                },
                new MenuItem(){
                     Label="Remove",
                     Command=RemoveOrderLinesCommand,
                     Icon =new ResourceIcon("DeleteGeometry")
                }
            };
        }

        private bool CanRemoveOrderLines()
        {
            // Any selection enables removal; the split between saved and unsaved lines happens in
            // RemoveOrderLines.
            return SelectedItemCount > 0;
        }

        /// <summary>
        /// Selected rows that already have an OrderLineId stay in the list but are flagged deleted
        /// with zero quantity, while selected rows without one are removed outright.
        /// </summary>
        private void RemoveOrderLines()
        {
            // ToList takes a snapshot before the ForEach, since clearing IsSelected inside it
            // would otherwise change the set being enumerated.
            Items.Where(x => x.IsSelected && !string.IsNullOrWhiteSpace(x.OrderLineId)).ToList().ForEach(x =>
            {
                x.IsDeleted = true;
                x.IsSorted = true;
                x.QuantityRequired = 0;
                x.IsSelected = false;
            });
            // The count is taken before any removal; each pass then removes one unsaved selected
            // row. For example, with three selected rows where two have an OrderLineId, the first
            // step flags those two and deselects them, count is 1, and one row is removed.
            int count = Items.Count(x => x.IsSelected && string.IsNullOrWhiteSpace(x.OrderLineId));
            for (int i = 0; i < count; i++)
            {
                // Checked again on each pass so the loop stops safely if fewer matching rows
                // remain than counted.
                if (Items.Any(x => x.IsSelected && string.IsNullOrWhiteSpace(x.OrderLineId)))
                {
                    VesselInventoryResponseWrapper item = Items.FirstOrDefault(x => x.IsSelected && string.IsNullOrWhiteSpace(x.OrderLineId));
                    // IsDeleted is set even though the row leaves the collection, so anything
                    // still holding that wrapper sees it as deleted.
                    item.IsDeleted = true;
                    Items.Remove(item);
                }
            }
            // An emptied list must not keep a stale SelectedItem, which would leave edit and
            // history enabled for a row that is no longer shown.
            if (Items != null && !Items.Any() && SelectedItem != null)
            {
                SelectedItem = null;
            }

            // Both parent callbacks fire after every removal, including when nothing matched, so
            // the parent always re-reads the list.
            if (ParentRaiseNavigationChangedCommand != null)
                ParentRaiseNavigationChangedCommand();

            if (RaisedCollectionChanged != null)
                RaisedCollectionChanged();
        }

        private bool CanViewHistory()
        {
            // History needs exactly one selected row with an inventory id plus vessel and currency
            // context, because ViewHistory passes all three to the navigation service.
            return SelectedItemCount == 1 && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_currencyName)
                && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.VesselInventoryId);
        }

        private void ViewHistory()
        {
            // The first row with IsSelected set is used; CanViewHistory has already required a
            // selection count of one.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewOrderHistory(NavigationContext, Items.
                Where(x => x.IsSelected).FirstOrDefault().Entity, _vesselId, _currencyName);
        }

        /// <summary>
        /// Loads the spare-part catalogue for the vessel; TotalSpares is zeroed first so a search
        /// that returns nothing reports zero.
        /// </summary>
        public async Task GetSparePartsAsync()
        {
            Reset();
            TotalSpares = 0;
            VesselInventoryRequest searchPartRequest = new VesselInventoryRequest()
            {
                VesselId = _vesselId,
                SearchByMultipleComponent = false,
                MakerReferenceNumber = MakerRefNumber,
                PartName = PartName,
                COYId = _coyId
            };

            if (SelectedCategoryComponent != null)
            {
                // A category id is sent as PgrId only when the selected node has no SyaId, so a
                // node with a system area filters by SyaId instead.
                searchPartRequest.PgrId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                searchPartRequest.ComponentId = SelectedCategoryComponent.ComponentId;
                searchPartRequest.SyaId = SelectedCategoryComponent.SyaId;
                // A node with a parent component searches under the parent's component id,
                // replacing the id set just above.
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
                {
                    searchPartRequest.ComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }

            // Null means no page has been received yet, which lets the loop run its first request
            // unconditionally.
            int? totalPages = null;

            PagedRequest pageRequest = new PagedRequest()
            {
                PageNumber = 1,
                PageSize = 6000
            };

            List<VesselInventoryResponse> catalogItems = new List<VesselInventoryResponse>();

            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared even if
            // the fetch throws.
            AddIsBusy();

            // This token is created here and not linked to any other source, so the cancellation
            // check in the loop only stops paging if the service itself signals it.
            CancellationToken token = new CancellationToken();

            try
            {
                // Without a vessel id no request is sent and the method only clears the busy state
                // and raises OnRefreshComplete.
                if (searchPartRequest != null && !string.IsNullOrWhiteSpace(searchPartRequest.VesselId))
                {
                    // Paging runs while the page number stays within the reported total; for
                    // example, if the first response reports 3 pages, pages 1, 2 and 3 are
                    // requested, and the loop ends when the number reaches 4.
                    while (!totalPages.HasValue || (pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested))
                    {
                        searchPartRequest.PageNumber = pageRequest.PageNumber;
                        searchPartRequest.PageSize = pageRequest.PageSize;

                        PagedResponse<List<VesselInventoryResponse>> response
                            = await VMService.DataService.SSMarinePMSOrdersAPI.GetVesInventoryForOrder(searchPartRequest, token);
                        if (response != null && response.Result != null)
                        {
                            // Each response row is wrapped with the current vessel id as its
                            // selected vessel and marked sorted before being appended to the
                            // collection.
                            AddRange(response.Result.Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, false)
                            {
                                SelectedVessel = new global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId },
                                IsSorted = true
                            }));

                            // Totals are read only from the first successful page, so TotalSpares
                            // reflects the server's record count rather than the rows added so
                            // far.
                            if (!totalPages.HasValue)
                            {
                                totalPages = response.TotalPages;
                                pageRequest.TotalRecords =  response.TotalRecords;
                                TotalSpares = response.TotalRecords;
                            }
                        }
                        else
                        {
                            // A null response or result ends paging: the page number is
                            // incremented past zero, so the while condition fails on the next
                            // check.
                            totalPages = 0;
                        }
                        pageRequest.PageNumber++;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // OnRefreshComplete runs after this block, so listeners see the busy state already
                // cleared.
                RemoveIsBusy();
            }
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        /// <summary>
        /// Same paging flow as GetSparePartsAsync, but the request carries the order number and
        /// uses the edit-order endpoint, listing the lines of an existing order.
        /// </summary>
        public async Task GetOrderLinesAsync()
        {
            Reset();
            TotalSpares = 0;
            VesselInventoryRequest searchPartRequest = new VesselInventoryRequest()
            {
                VesselId = _vesselId,
                SearchByMultipleComponent = false,
                MakerReferenceNumber = MakerRefNumber,
                PartName = PartName,
                COYId = _coyId,
                OrderNumber = _orderNumber
            };

            // Category filtering follows the same rules as the spare-part search: PgrId only
            // without a SyaId, and a parent component id takes precedence.
            if (SelectedCategoryComponent != null)
            {
                searchPartRequest.PgrId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                searchPartRequest.ComponentId = SelectedCategoryComponent.ComponentId;
                searchPartRequest.SyaId = SelectedCategoryComponent.SyaId;
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
                {
                    searchPartRequest.ComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }

            int? totalPages = null;

            PagedRequest pageRequest = new PagedRequest()
            {
                PageNumber = 1,
                PageSize = 6000
            };

            List<VesselInventoryResponse> catalogItems = new List<VesselInventoryResponse>();

            AddIsBusy();

            CancellationToken token = new CancellationToken();

            try
            {
                if (searchPartRequest != null && !string.IsNullOrWhiteSpace(searchPartRequest.VesselId))
                {
                    // Same stopping rule: the first response fixes the page count, and a null
                    // response sets it to zero.
                    while (!totalPages.HasValue || (pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested))
                    {
                        searchPartRequest.PageNumber = pageRequest.PageNumber;
                        searchPartRequest.PageSize = pageRequest.PageSize;

                        PagedResponse<List<VesselInventoryResponse>> response
                            = await VMService.DataService.SSMarinePMSOrdersAPI.GetVesInventoryForEditOrder(searchPartRequest, token);
                        if (response != null && response.Result != null)
                        {
                            // Rows are wrapped exactly as in the spare-part search, so selection,
                            // removal and edit work the same on order lines.
                            AddRange(response.Result.Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, false)
                            {
                                SelectedVessel = new global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId },
                                IsSorted = true
                            }));

                            if (!totalPages.HasValue)
                            {
                                totalPages = response.TotalPages;
                                pageRequest.TotalRecords = response.TotalRecords;
                                TotalSpares = response.TotalRecords;
                            }
                        }
                        else
                        {
                            // Ends the loop as soon as the service returns no result for a page.
                            totalPages = 0;
                        }
                        pageRequest.PageNumber++;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Raised whether or not the fetch ran or was cancelled, so the view always gets a
            // completion signal.
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }
        #endregion

        #region Cleanup Methods
        public override void Cleanup()
        {
            // Clearing both delegates stops this view model from calling back into a parent that
            // may already be disposed.
            if (ParentRaiseNavigationChangedCommand != null)
                ParentRaiseNavigationChangedCommand = null;

            if (RaisedCollectionChanged != null)
                RaisedCollectionChanged = null;

            if (ContextMenu != null)
            {
                // The list is emptied before being dropped, so any view still bound to it shows no
                // items.
                ContextMenu.Clear();
                ContextMenu = null;
            }

            // Clearing the cached commands means a later getter call builds new ones instead of
            // reusing the released instances.
            _viewHistoryCommand = null;
            _removeOrderLinesCommand = null;
            _editOrderLinesCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
