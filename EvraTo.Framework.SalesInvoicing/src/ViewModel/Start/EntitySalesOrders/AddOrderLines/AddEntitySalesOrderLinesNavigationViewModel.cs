/*
 * Drives a screen for adding lines to an existing sales order: a company root node and its child
 * components on one side, a searchable spare-part list and an editable set of pending order lines
 * on the other. RefreshAsync reads the navigation dictionary and seeds one root node, and
 * selecting it loads child components, the category hierarchy and the spare parts together. Parts
 * move between the two lists through commands or drag-and-drop, and Save sends every pending line
 * in one request. On success it clears dirty flags, runs the caller's callback, closes the screen
 * and broadcasts a list refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.AddOrderLines
{
    public class AddEntitySalesOrderLinesNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Properties...

        /// <summary>
        /// Set from the chart header lookup that RefreshAsync starts without awaiting, so it may
        /// still be null right after a refresh.
        /// </summary>
        private string _chhId;
        private string _accountingCompayId;
        private string _orderNo;
        /// <summary>
        /// Lookup list handed back by the spare-part collection's update callback;
        /// OnRefreshComplete matches its Identifier and Description against order-line EpiId and
        /// EppId.
        /// </summary>
        private List<Lookup> _sparePartsData;
        /// <summary>
        /// Parts passed in under "PartList"; used as the exclusion list only when the spare parts
        /// are reloaded after a new part is created.
        /// </summary>
        private List<Lookup> _existingSparePartsDetails;

        #endregion

        #region Public Properties...

        /// <summary>
        /// Caller-supplied callback read from "OnRefreshComplete" in the navigation dictionary and
        /// run once after a successful save.
        /// </summary>
        public Action RefreshOnAddOrderLine;

        private bool _isSystemAreaTreeOpen = true;

        public bool IsSystemAreaTreeOpen
        {
            get
            {
                return _isSystemAreaTreeOpen;
            }
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }        

        private SpecialisedObservableCollection<EntityComponentTreeResponseViewModel> _entityComponent;

        public SpecialisedObservableCollection<EntityComponentTreeResponseViewModel> EntityComponent
        {
            get
            {
                return _entityComponent;
            }
            set
            {
                Set(() => EntityComponent, ref _entityComponent, value);
            }
        }

        private EntityComponentTreeResponseViewModel _selectedEntityComponent;

        public EntityComponentTreeResponseViewModel SelectedEntityComponent
        {
            get
            {
                return _selectedEntityComponent;
            }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // node does not reload its children; the load is started without being awaited.
                if (Set(() => SelectedEntityComponent, ref _selectedEntityComponent, value))
                {
                    GetChildComponents();
                }
            }
        }

        private SpecialisedObservableCollection<EntityCategoryHierarchyResponse> _componentAreaHierarchyList;

        public SpecialisedObservableCollection<EntityCategoryHierarchyResponse> ComponentAreaHierarchyList
        {
            get
            {
                return _componentAreaHierarchyList;
            }
            set
            {
                Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value);
            }
        }

        private EntSparePartScrollCollectionViewModel _spareDetailsList;

        public EntSparePartScrollCollectionViewModel SpareDetailsList
        {
            get
            {
                return _spareDetailsList;
            }
            set
            {
                Set(() => SpareDetailsList, ref _spareDetailsList, value);
            }
        }

        private EntOrderLinesEditableCollectionViewModel _orderLines;

        public EntOrderLinesEditableCollectionViewModel OrderLines
        {
            get
            {
                return _orderLines;
            }
            set
            {
                Set(() => OrderLines, ref _orderLines, value);
            }
        }

        private string _currencyId;

        public string CurrencyId 
        {
            get
            {
                return _currencyId;
            }
            set
            {
                Set(() => CurrencyId, ref _currencyId, value);
            }
        }

        private string _coyCurrId;

        public string CoyCurrId
        {
            get
            {
                return _coyCurrId;
            }
            set
            {
                Set(() => CoyCurrId, ref _coyCurrId, value);
            }
        }

        private RelayCommand<IEnumerable> _addToOrderLinesCommand;

        public RelayCommand<IEnumerable> AddToOrderLinesCommand
        {
            get
            {
                // The parameter passed by the view is the set of items to move, while the
                // can-execute check reads the spare list's own selection.
                return _addToOrderLinesCommand ?? (_addToOrderLinesCommand = new RelayCommand<IEnumerable>(AddToOrderLines, CanAddToOrderLines));
            }
        }

        private RelayCommand<IEnumerable> _removeFromOrderLinesCommand;

        public RelayCommand<IEnumerable> RemoveFromOrderLinesCommand
        {
            get
            {
                return _removeFromOrderLinesCommand ?? (_removeFromOrderLinesCommand = new RelayCommand<IEnumerable>(RemoveFromOrderLines, CanRemoveFromOrderLines));
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _addSparePartCommand;

        public RelayCommand AddSparePartCommand
        {
            get
            {
                return _addSparePartCommand ?? (_addSparePartCommand = new RelayCommand(AddSparePart, CanAddSparePart));
            }
        }

        #endregion

        #region Constructor...

        public AddEntitySalesOrderLinesNavigationViewModel()
            : base("Add Order Lines", "Add Order Lines")
        {
        }

        #endregion

        #region PrivateMethods...

        /// <summary>
        /// Both collections forward selection changes to RaiseCommandChanges so the command buttons
        /// re-evaluate, and each collection's drop action is routed to the opposite move.
        /// </summary>
        protected override void Initialise()
        {
            EntityComponent = new SpecialisedObservableCollection<EntityComponentTreeResponseViewModel>(NavigationContext);

            ComponentAreaHierarchyList = new SpecialisedObservableCollection<EntityCategoryHierarchyResponse>(NavigationContext);

            // The lookup callback and the refresh-complete handler work together: the callback
            // stores the lookups and the handler uses them to hide parts already on the order.
            SpareDetailsList = new EntSparePartScrollCollectionViewModel(NavigationContext, new Action<List<Lookup>>(UpdateSpareDetailsList));
            SpareDetailsList.OnSelectedItemsChanged += RaiseCommandChanges;
            SpareDetailsList.AddPartsAction += AddPartsDrop;
            SpareDetailsList.OnRefreshComplete += OnRefreshComplete;

            OrderLines = new EntOrderLinesEditableCollectionViewModel(NavigationContext);
            OrderLines.OnSelectedItemsChanged += RaiseCommandChanges;
            OrderLines.AddOrderLinesAction += AddOrderLinesDrop;

            base.Initialise();
        }

        public override Task RefreshAsync(object parameter)
        {
            // Any parameter that is not this dictionary skips all setup and goes straight to the
            // base refresh.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var dictData = parameter as Dictionary<string, object>;
                // A missing key yields null, but a present key holding a value of another type
                // makes the cast throw an InvalidCastException.
                _accountingCompayId = (string)(dictData.ContainsKey("AccountingCompanyId") ? dictData["AccountingCompanyId"] : null);
                _orderNo = (string)(dictData.ContainsKey("OrderNumber") ? dictData["OrderNumber"] : null);
                var accountingCompanyName = (string)(dictData.ContainsKey("AccountingCompanyName") ? dictData["AccountingCompanyName"] : null);
                RefreshOnAddOrderLine = (Action)(dictData.ContainsKey("OnRefreshComplete") ? dictData["OnRefreshComplete"] : null);
                _existingSparePartsDetails = (List<Lookup>)(dictData.ContainsKey("PartList") ? dictData["PartList"] : null);
                CurrencyId = (string)(dictData.ContainsKey("CurrencyId") ? dictData["CurrencyId"] : null);
                CoyCurrId = (string)(dictData.ContainsKey("CoyCurrId") ? dictData["CoyCurrId"] : null);

                // Not awaited, so the chart header request runs alongside the tree setup below.
                GetCoyChhIdAsync();

                if (EntityComponent != null)
                {
                    // Cleaning up the old nodes before clearing them releases their resources, so
                    // a repeated refresh does not leave the previous tree behind.
                    EntityComponent.CleanupItems();
                    EntityComponent.Clear();

                    // The root node carries only the company id and name; its EppId stays empty
                    // until a child component is chosen.
                    EntityComponent.Add(new EntityComponentTreeResponseViewModel(
                        new EntityComponentTreeResponse
                        {
                            AccountingCompayId = _accountingCompayId,
                            EppName = accountingCompanyName
                        }, NavigationContext)
                    {
                        IsExpanded = true
                    });

                    // Assigning the root goes through the property setter, which starts
                    // GetChildComponents.
                    SelectedEntityComponent = EntityComponent.FirstOrDefault();
                }
            }

            return base.RefreshAsync(parameter);
        }

        /// <summary>
        /// Runs after each selection change; the child components and the hierarchy load in
        /// parallel, then the spare-part list is refiltered for the new node.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedEntityComponent != null)
            {
                await Task.WhenAll(SelectedEntityComponent.GetChildComponents(),
                    GetHierarchyListAsync(GetCurrentCancellationToken()));

                // Covers a spare list that is null at this point; a list created here gets none of
                // the handlers that Initialise attaches.
                if (SpareDetailsList == null)
                {
                    SpareDetailsList = new EntSparePartScrollCollectionViewModel(NavigationContext, new Action<List<Lookup>>(UpdateSpareDetailsList));
                }

                if (SpareDetailsList != null)
                {
                    // Company and EppId come from the new selection, while the part-name and
                    // maker-reference search text carry over from the previous request so the
                    // user's search survives switching nodes.
                    SpareDetailsList.SetSearchFilters(new EntSparePartRequest 
                    {
                        CoyId = SelectedEntityComponent != null ? SelectedEntityComponent.AccountingCompayId : null,
                        EppId = SelectedEntityComponent != null ? SelectedEntityComponent.EppId : null,
                        PartName = SpareDetailsList.SparePartRequest != null ? SpareDetailsList.SparePartRequest.PartName : null,
                        MakerReference = SpareDetailsList.SparePartRequest != null ? SpareDetailsList.SparePartRequest.MakerReference : null
                    }, new List<Lookup>());

                    SpareDetailsList.Refresh();
                    SpareDetailsList.AddPartsAction += AddPartsDrop;
                }
            }

            // Runs even with no selection so command states always match the current node.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears first, so a node without an EppId, such as the company root, or a cancelled
        /// request leaves the hierarchy empty instead of showing the previous node's areas.
        /// </summary>
        private async Task GetHierarchyListAsync(CancellationToken token)
        {
            if (ComponentAreaHierarchyList != null)
                ComponentAreaHierarchyList.Clear();

            if (SelectedEntityComponent != null && !string.IsNullOrWhiteSpace(SelectedEntityComponent.EppId))
            {
                List<EntityCategoryHierarchyResponse> hierarchyResponses = null;

                // The busy counter is raised and released in try/finally so a failed or cancelled
                // call cannot leave the screen stuck busy.
                AddIsBusy();
                try
                {
                    hierarchyResponses = await VMService.DataService.PurchasingDataserviceAPI.GetEntityCategoryHierarchyByEppId(new GetEntityCategoryHierarchyByEppIdRequest
                    {
                        EppId = SelectedEntityComponent.EppId
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (hierarchyResponses != null && hierarchyResponses.Any())
                {
                    ComponentAreaHierarchyList.AddRange(hierarchyResponses);
                }
            }
        }

        private bool CanAddToOrderLines(IEnumerable selectedItems)
        {
            return SpareDetailsList != null && SpareDetailsList.SelectedItems != null && SpareDetailsList.SelectedItems.Any();
        }

        /// <summary>
        /// Each selected part becomes a fresh line rather than a shared instance: identity, unit
        /// and stock fields are copied, while unit price, discount and quantity start at 0 and
        /// OrderLineId is null so it is sent as a new line.
        /// </summary>
        private void AddToOrderLines(IEnumerable selectedItems)
        {
            if (SpareDetailsList != null && OrderLines != null)
            {
                // The cast throws if any item is not a spare-part view model.
                var sparePartDetails = selectedItems.Cast<EntSparePartResponseDetailViewModel>().ToList();
                
                // There is no check against lines already present, so adding the same part twice
                // produces two separate lines.
                if (sparePartDetails != null && sparePartDetails.Any())
                {
                    foreach (var sparePart in sparePartDetails)
                    {
                        var orderLine = new EntSparePartResponseDetailViewModel(new EntSparePartResponse 
                        {
                            EntityInventoryName = sparePart.EntityInventoryName, 
                            ComponentName = sparePart.ComponentName,
                            AllocatedQuantity = sparePart.AllocatedQuantity,
                            EpiId = sparePart.EpiId,
                            EppId = sparePart.EppId, 
                            LastPurchaseCost = sparePart.LastPurchaseCost,
                            LastSalesCost = sparePart.LastSalesCost,
                            MakerReferenceNumber = sparePart.MakerReferenceNumber,
                            MeasurementUnit = sparePart.MeasurementUnit,
                            OrderLineId = null,
                            RemainingOnBoard = sparePart.RemainingOnBoard,
                            UnitPrice = 0,
                            DiscountPercent = 0,
                            QuantityEnquired = 0,
                            Text = sparePart.EntityInventoryName
                        }, "", NavigationContext);
                        if (orderLine != null)
                        {
                            // Marking the collection dirty before each add records that the screen
                            // has unsaved changes.
                            OrderLines.AddIsDirty();
                            OrderLines.Add(orderLine);
                        }
                    }
                    
                }

            }
        }

        private bool CanRemoveFromOrderLines(IEnumerable selectedItems)
        {
            return OrderLines != null && OrderLines.SelectedItems != null && OrderLines.SelectedItems.Any();
        }

        /// <summary>
        /// Removes exactly the items passed in, whether from the command or from a drop onto the
        /// spare list; the spare list must also exist even though it is not changed here.
        /// </summary>
        private void RemoveFromOrderLines(IEnumerable selectedItems)
        {
            if (SpareDetailsList != null && OrderLines != null)
            {
                var outDelivLines = selectedItems.Cast<EntSparePartResponseDetailViewModel>().ToList();
                if (outDelivLines != null && outDelivLines.Any())
                {
                    OrderLines.RemoveRange(outDelivLines);
                }
            }
        }

        private bool CanSave()
        {
            // Save is enabled as soon as one line exists; quantity and account checks are left to
            // Validate.
            return OrderLines != null && OrderLines.Any();
        }

        private void Save()
        {
            // The task is not awaited; SaveAsync reports its own outcome through dialogs.
            var task = SaveAsync();
        }

        /// <summary>
        /// Builds one request holding every pending line and treats the save as successful only
        /// when the service reports at least one affected record.
        /// </summary>
        private async Task SaveAsync()
        {
            if (Validate())
            {
                UpdateResponse<AddSalesOrderLinesRequest> response = null;
                var request = new AddSalesOrderLinesRequest();
                request.CoyId = _accountingCompayId;
                request.SloOrderNo = _orderNo;
                // Each line is mapped to a detail, with QuantityEnquired sent as Quantity and the
                // line text as SorText.
                request.AddSalesOrderLineDetails = OrderLines.Select(
                    x => new AddSalesOrderLineDetail
                    {
                        EpiId = x.EpiId,
                        EppId = x.EppId,
                        Quantity = x.QuantityEnquired,
                        UnitPrice = x.UnitPrice,
                        DiscountPercent = x.DiscountPercent,
                        AccId = x.AccId,
                        AuxiliaryDetail = x.AuxiliaryDetail,
                        SorText = x.Text
                    })
                    .ToList();

                // Releasing the old token before creating a new one cancels any pending call that
                // uses it, so only this save remains tied to the current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    var req = new SaveSalesOrderLinesRequest
                    {
                        AddSalesOrderLinesRequest = request,
                        RefetchAfterSave = true
                    };

                    response = await VMService.DataService.SalesOrderServiceCoreAPI.SaveSalesOrderLines(req, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // A cancelled request leaves response null, so cancellation ends in the error
                // alert below.
                if (response != null && response.RecordsAffected > 0)
                {
                    // Dirty flags are cleared at every level, including the screen, both
                    // collections and each item, so closing the screen does not prompt about
                    // unsaved changes.
                    ClearIsDirty();
                    if (OrderLines != null)
                    {
                        OrderLines.ClearIsDirty();

                        if (OrderLines.Any())
                        {
                            OrderLines.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }

                    if (SpareDetailsList != null)
                    {
                        SpareDetailsList.ClearIsDirty();

                        if (SpareDetailsList.Any())
                        {
                            SpareDetailsList.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    }
                    VMService.DialogService.AlertOnUI(MessageType.SuccessMessage, "Order lines added successfully.");
                    if (RefreshOnAddOrderLine != null)
                    {
                        // The caller's callback runs before the screen closes; the "RefreshList"
                        // message then notifies any other listeners registered for that token.
                        RefreshOnAddOrderLine();
                    }                    
                    CloseAfterSave();
                    Messenger.Default.Send<bool>(true, "RefreshList");
                }
                else 
                {
                    VMService.DialogService.AlertOnUI(MessageType.ErrorMessage, "Could not save order lines.");                    
                }
            }
        }

        /// <summary>
        /// Callback given to the spare-part collection; it only stores the lookups for
        /// OnRefreshComplete to use.
        /// </summary>
        private void UpdateSpareDetailsList(List<Lookup> sparePartsData)
        {
            _sparePartsData = sparePartsData;
        }

        /// <summary>
        /// After each spare-list refresh, removes from it any part whose EpiId and EppId pair
        /// already appears in the pending order lines. For example, a lookup with Identifier "A"
        /// and Description "B" removes every spare row with EpiId "A" and EppId "B" when an order
        /// line has that same pair.
        /// </summary>
        private void OnRefreshComplete()
        {
            if(_sparePartsData != null && _sparePartsData.Any())
            {
                foreach (var item in _sparePartsData)
                {
                    var currentSelectedSparepart = OrderLines.FirstOrDefault(x => x != null && x.EpiId == item.Identifier && x.EppId == item.Description);
                    if (currentSelectedSparepart != null && SpareDetailsList != null && SpareDetailsList.Any())
                    {
                        SpareDetailsList.RemoveRange(SpareDetailsList.Where(x => x.EpiId == item.Identifier && x.EppId == item.Description));
                    }
                }
            }
        }

        /// <summary>
        /// A drop onto the spare-part list means the dragged order lines are taken off the order.
        /// </summary>
        private void AddPartsDrop(IEnumerable<IDragData> selectedItems)
        {
            RemoveFromOrderLines(selectedItems);
        }

        /// <summary>
        /// A drop onto the order lines means the dragged parts are added as new lines.
        /// </summary>
        private void AddOrderLinesDrop(IEnumerable<IDragData> selectedItems)
        {
            AddToOrderLines(selectedItems);
        }

        /// <summary>
        /// Looks up the chart header for the current company and keeps its identifier; a cancelled
        /// or empty result leaves the previous value in place.
        /// </summary>
        private async Task GetCoyChhIdAsync()
        {
            AddIsBusy();
            try
            {
                var details = await VMService.DataService.AccountsServiceCoreAPI.GetChartHeaderForAccCompany(new GetChartHeaderForAccCompanyRequest
                {
                    AccountingCompanyId = _accountingCompayId
                }, GetCurrentCancellationToken());
                if(details != null)
                {
                    _chhId = details.Identifier;
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

        }

        private bool CanAddSparePart()
        {
            // Creating a part needs a component with an EppId, so the company root alone does not
            // enable the command.
            return _selectedEntityComponent != null && !string.IsNullOrWhiteSpace(_selectedEntityComponent.EppId);
        }

        private void AddSparePart()
        {
            // Opens the create-part screen for the current company and component, which reports
            // the new part's id back through OnPartAdded.
            VMService.ModuleNavigationService.SalesInvoicing.NavigateEntitySalesOrderCreatePart
                (NavigationContext, _accountingCompayId, _selectedEntityComponent.EppId, OnPartAdded);
        }

        private void OnPartAdded(string partId)
        {
            var task = RefreshSparePartListingOnAddNewPart(partId);
        }

        /// <summary>
        /// Reloads the spare parts after a part is created, then puts the new part straight onto
        /// the order.
        /// </summary>
        private async Task RefreshSparePartListingOnAddNewPart(string partId)
        {
            if (_selectedEntityComponent != null && !string.IsNullOrWhiteSpace(_selectedEntityComponent.EppId))
            {
                List<Lookup> existingSpareParts = new List<Lookup>();
                if (_existingSparePartsDetails != null && _existingSparePartsDetails.Any())
                {
                    existingSpareParts = _existingSparePartsDetails;
                }

                // Unlike GetChildComponents, this filter drops any part-name or maker-reference
                // text and passes the existing parts, or an empty list when there are none.
                SpareDetailsList.SetSearchFilters(new EntSparePartRequest
                {
                    CoyId = _selectedEntityComponent != null ? _selectedEntityComponent.AccountingCompayId : null,
                    EppId = _selectedEntityComponent != null ? _selectedEntityComponent.EppId : null
                }, existingSpareParts);

                // Awaited so the lookup below sees the refreshed rows.
                await SpareDetailsList.RefreshAsync();

                if(SpareDetailsList != null)
                {
                    // The new part is found by EpiId alone; if it is not in the refreshed list,
                    // nothing is added.
                    var selectedPart = SpareDetailsList.Where(x => x.EpiId == partId).FirstOrDefault();

                    if (selectedPart != null)
                    {
                        var orderlines = new SpecialisedObservableCollection<EntSparePartResponseDetailViewModel>();
                        orderlines.Add(selectedPart);

                        // Goes through the drop action, which is wired to AddOrderLinesDrop, so
                        // the part is copied into a new zero-priced, zero-quantity line like any
                        // other addition.
                        OrderLines.AddOrderLinesAction(orderlines);
                    }
                }
            }
        }
        #endregion

        #region Overrides...

        /// <summary>
        /// Fails when there are no lines or any line fails its own checks, and the base validation
        /// always runs as well.
        /// </summary>
        public override bool Validate()
        {
            bool orderLinesValidation = false;
            if (OrderLines != null && OrderLines.Any())
            {
                bool check = true;
                foreach (var line in OrderLines)
                {
                    // Turning on the account check for each line makes the line's Validate require
                    // an account before saving.
                    line.ValidateAccId = true;
                    // The &= keeps validating after the first failure, so every line's validation
                    // runs and can record its own errors.
                    check &= line.Validate();
                }

                orderLinesValidation = check;
                // The quantity message appears only when validation failed and some line has a
                // quantity of 0 or less; other failures rely on the line-level errors.
                if(!orderLinesValidation && OrderLines.Any(x => x.QuantityEnquired <= 0))
                {
                    VMService.DialogService.AlertOnUI(MessageType.ErrorMessage, "Quantity should be greater than 0.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.ErrorMessage, "Add at least one order line.");
            }

            // A single & rather than && makes base.Validate run even when the lines have already
            // failed.
            var returnValue = orderLinesValidation & base.Validate();
            return returnValue;
        }

        /// <summary>
        /// Commands are created lazily, so only those already built by the view are told to
        /// re-query CanExecute.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addToOrderLinesCommand != null)
            {
                _addToOrderLinesCommand.RaiseCanExecuteChanged();
            }
            if (_removeFromOrderLinesCommand != null)
            {
                _removeFromOrderLinesCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if(_addSparePartCommand != null)
            {
                _addSparePartCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Releases child view models, detaches event handlers and drops the cached lists, commands
        /// and callback before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_entityComponent != null)
            {
                _entityComponent.Cleanup();
                _entityComponent = null;
            }


            if (_selectedEntityComponent != null)
            {
                _selectedEntityComponent.Cleanup();
                _selectedEntityComponent = null;
            }

            if (_componentAreaHierarchyList != null)
            {
                _componentAreaHierarchyList.Cleanup();
                _componentAreaHierarchyList = null;
            }

            if (_spareDetailsList != null)
            {
                _spareDetailsList.OnRefreshComplete -= RaiseCommandChanges;
                _spareDetailsList.OnSelectedItemsChanged -= RaiseCommandChanges;
                _spareDetailsList.AddPartsAction -= AddPartsDrop;
                _spareDetailsList.Cleanup();
                _spareDetailsList = null;
            }

            if (_orderLines != null)
            {
                _orderLines.OnSelectedItemsChanged -= RaiseCommandChanges;
                _orderLines.AddOrderLinesAction -= AddOrderLinesDrop;
                _orderLines.Cleanup();
                _orderLines = null;
            }

            if (_sparePartsData != null)
            {
                // Clearing the list empties it for any other holder of the same reference, such as
                // the caller that passed the part list in.
                _sparePartsData.Clear();
                _sparePartsData = null;
            }

            if (_existingSparePartsDetails != null)
            {
                _existingSparePartsDetails.Clear();
                _existingSparePartsDetails = null;
            }
            _addToOrderLinesCommand = null;
            _removeFromOrderLinesCommand = null;
            _saveCommand = null;
            RefreshOnAddOrderLine = null;
            _addSparePartCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
