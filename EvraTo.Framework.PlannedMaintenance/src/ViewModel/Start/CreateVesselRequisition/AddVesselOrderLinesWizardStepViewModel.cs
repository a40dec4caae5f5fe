/*
 * Drives one wizard step that builds the order lines of a vessel requisition: it loads a
 * component's spare parts into PartList, colours them by a stock rule, and lets the user move
 * parts into SelectedOrderLinesView by command, by recommendation or back out by drag and drop.
 * Part-list loading is asynchronous: LoadPartList subscribes PartListLoaded to OnRefreshComplete
 * before calling Refresh, and PartListLoaded wires item events and, in edit mode, pre-fills
 * quantities from the existing requisition. Nearly every change funnels into RaiseCommandChanged,
 * which refreshes the three commands and the wizard's navigation state. GoNext writes the chosen
 * lines back into the shared RequisitionDetails, and Cleanup detaches every handler before
 * releasing the child view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    [Obsolete("Not used anymore")]
    public class AddVesselOrderLinesWizardStepViewModel : WizardStepViewModel, IDropTarget
    {
        /// <summary>
        /// Set only by the main constructor; used to build the part-list query and to open the
        /// order history.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Part source for non-service orders: OnSelected loads it once when no part list exists
        /// yet.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Passed to SelectedOrderLinesViewModel and to the part query, and switches PartListLoaded
        /// into pre-filling from the saved requisition lines.
        /// </summary>
        private bool _isEditMode;
        /// <summary>
        /// Recomputed by RaiseCommandChanged from whether any order lines exist; CanGoNext reads it
        /// only for service orders.
        /// </summary>
        private bool _isPartAdded;

        /// <summary>
        /// The wrapper shared with the rest of the wizard; GoNext overwrites its OrderLineDetails,
        /// PartList and LastPurchaseCost.
        /// </summary>
        private CreateRequisitionRequestViewModelWrapper _requisitionDetails;
        public CreateRequisitionRequestViewModelWrapper RequisitionDetails
        {
            get => _requisitionDetails;
            set => Set(() => RequisitionDetails, ref _requisitionDetails, value);
        }

        private SparePartScrollCollectionViewModel _partList;
        public SparePartScrollCollectionViewModel PartList
        {
            get => _partList;
            set => Set(() => PartList, ref _partList, value);
        }

        private SelectedOrderLinesViewModel _selectedOrderLinesView;
        public SelectedOrderLinesViewModel SelectedOrderLinesView
        {
            get => _selectedOrderLinesView;
            set => Set(() => SelectedOrderLinesView, ref _selectedOrderLinesView, value);
        }

        private bool _isMinimumInStock;
        public bool IsMinimumInStock
        {
            get => _isMinimumInStock;
            set
            {
                // The three mode flags are independent bools and these setters never clear one
                // another, so AddRecommendedOrderLines decides between modes by checking
                // IsMinimumInStock first. Turning a flag off only refreshes commands; no message
                // is sent and no colours change.
                if (Set(() => IsMinimumInStock, ref _isMinimumInStock, value))
                {
                    if (IsMinimumInStock )
                    {
                        // Receivers registered for the "MinimumOrderLineSelctionTypes" token learn
                        // which minimum rule is now active.
                        Messenger.Default.Send(MinimumOrderLineSelctionTypes.StockTeckMin, "MinimumOrderLineSelctionTypes");
                        if (IsMinimumInStock && PartList != null && PartList.Any())
                        {
                            // Reads as critical ? Red : ((min > rob && both set) ? Green : None);
                            // for example MinimunStock 5 and QuantityROB 2 gives Green, while a
                            // null QuantityROB gives None even though GetValueOrDefault would make
                            // 5 > 0.
                            PartList.ToList().ForEach(x => x.RobMinimum = x.IsCritical.GetValueOrDefault() ? KPI.Red : (x.MinimunStock.GetValueOrDefault() > x.QuantityROB.GetValueOrDefault()) && x.MinimunStock.HasValue && x.QuantityROB.HasValue ? KPI.Green : KPI.None);
                        }
                    }

                    RaiseCommandChanged();
                }
            }
        }

        private bool _isManual;
        public bool IsManual
        {
            get { return _isManual; }
            set
            {
                if (Set(() => IsManual, ref _isManual, value))
                {
                    // Unlike the other two mode setters, the manual message and recolouring happen
                    // only when PartList already holds parts.
                    if (IsManual && PartList != null && PartList.Any())
                    {
                        Messenger.Default.Send(MinimumOrderLineSelctionTypes.Manual, "MinimumOrderLineSelctionTypes");
                        // In manual mode only critical parts keep a marker, so previously Green
                        // rows drop back to None.
                        PartList.ToList().ForEach(x => x.RobMinimum = x.IsCritical.GetValueOrDefault() ? KPI.Red : KPI.None);
                    }

                    RaiseCommandChanged();
                }
            }
        }

        private bool _isRecomandedROB;
        public bool IsRecomandedROB
        {
            get => _isRecomandedROB;
            set
            {
                if (Set(() => IsRecomandedROB, ref _isRecomandedROB, value))
                {
                    if (IsRecomandedROB)
                    {
                        Messenger.Default.Send(MinimumOrderLineSelctionTypes.RobOprMin, "MinimumOrderLineSelctionTypes");
                        if (IsRecomandedROB && PartList != null && PartList.Any())
                        {
                            // Same rule as the stock minimum but against RecommendedQuantity:
                            // RecommendedQuantity 10 and QuantityROB 4 gives Green, a critical
                            // part is Red whatever its quantities.
                            PartList.ToList().ForEach(x => x.RobMinimum = x.IsCritical.GetValueOrDefault() ? KPI.Red : (x.RecommendedQuantity.GetValueOrDefault() > x.QuantityROB.GetValueOrDefault()) && x.RecommendedQuantity.HasValue && x.QuantityROB.HasValue ? KPI.Green : KPI.None);
                        }
                    }
                    RaiseCommandChanged();
                }
            }
        }

        /// <summary>
        /// Compares dates only, so a WarrantyDate equal to today already yields Green; any missing
        /// link in the chain yields None.
        /// </summary>
        public KPI DeliveryDateExpired
        {
            get
            {
                return RequisitionDetails != null && RequisitionDetails.ComponentDetails != null && RequisitionDetails.ComponentDetails.WarrantyDate.HasValue && RequisitionDetails.ComponentDetails.WarrantyDate.Value.Date <= DateTime.Now.Date ? KPI.Green : KPI.None;
            }
        }

        private bool _isService;
        public bool IsService
        {
            get => _isService;
            set => Set(() => IsService, ref _isService, value);
        }

        private string _selectedComponent;

        public string SelectedComponent
        {
            get { return _selectedComponent; }
            set
            {
                // Loads parts only on a real change to a non-null value; assigning the same
                // identifier again does not reload because Set returns false.
                if (Set(() => SelectedComponent, ref _selectedComponent, value) && SelectedComponent != null)
                {
                    LoadPartList(SelectedComponent);
                }
            }
        }

        private bool _isCompoenentListVisible;

        public bool IsCompoenentListVisible
        {
            get { return _isCompoenentListVisible; }
            set { Set(() => IsCompoenentListVisible, ref _isCompoenentListVisible, value); }
        }

        private bool _isPartListVisible;

        public bool IsPartListVisible
        {
            get => _isPartListVisible;
            set => Set(() => IsPartListVisible, ref _isPartListVisible, value);
        }

        private RelayCommand<IEnumerable> _addToOrderLinesCommand;
        /// <summary>
        /// Commands are created on first read, so RaiseCommandChanged's access to these properties
        /// creates them if no binding has yet.
        /// </summary>
        public RelayCommand<IEnumerable> AddToOrderLinesCommand => _addToOrderLinesCommand ?? (_addToOrderLinesCommand = new RelayCommand<IEnumerable>(AddToOrderlines, CanAddToOrderLines));


        private RelayCommand _recommendedOrderLinesCommand;
        public RelayCommand RecommendedOrderLinesCommand => _recommendedOrderLinesCommand ?? (_recommendedOrderLinesCommand = new RelayCommand(AddRecommendedOrderLines, CanRecommendedOrderLines));

        private RelayCommand _viewHistoryCommand;
        public RelayCommand ViewHistoryCommand => _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));

        /// <summary>
        /// All state is set only when both identifiers are non-blank; otherwise
        /// SelectedOrderLinesView stays null and IsService false. QuantityRequiredChanges is hooked
        /// so editing a line's quantity re-evaluates CanGoNext.
        /// </summary>
        public AddVesselOrderLinesWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, CreateRequisitionRequestViewModelWrapper sharedObject, string componentId, string vesselId, PurchaseOrderType orderType, bool isEditMode)
            : base(context, "Order Lines", raiseCommandChangesAction, sharedObject)
        {
            if (!string.IsNullOrWhiteSpace(componentId) && !string.IsNullOrWhiteSpace(vesselId))
            {
                IsService = orderType == PurchaseOrderType.Service;
                _isEditMode = isEditMode;
                SelectedOrderLinesView = new SelectedOrderLinesViewModel(this, _isEditMode);
                SelectedOrderLinesView.QuantityRequiredChanges += RaiseCommandChanged;
                _componentId = componentId;
                RequisitionDetails = sharedObject;
                _vesselId = vesselId;
                IsPartListVisible = true;
            }
        }
        /// <summary>
        /// Design-time constructor: setting IsManual while the part list is empty sends no message
        /// and only refreshes commands.
        /// </summary>
        public AddVesselOrderLinesWizardStepViewModel()
             : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Add Order Lines", null, null)
        {
            if (IsInDesignMode)
            {
                PartList = new SparePartScrollCollectionViewModel();
                RequisitionDetails = new CreateRequisitionRequestViewModelWrapper();
                SelectedOrderLinesView = new SelectedOrderLinesViewModel();
                IsManual = true;
            }
        }

        /// <summary>
        /// Accepts a drop only when at least one dragged item is a VesselInventoryResponseWrapper;
        /// other item types are ignored.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> selectedParts)
        {
            var data = selectedParts.OfType<VesselInventoryResponseWrapper>();
            return data != null && data.Any();
        }

        /// <summary>
        /// Moves dropped parts from the selected order lines back into PartList, and does nothing
        /// when no order lines are selected yet.
        /// </summary>
        public void Drop(IEnumerable<IDragData> selectedParts)
        {
            if (selectedParts != null && selectedParts.Any())
            {
                var orderlines = selectedParts.OfType<VesselInventoryResponseWrapper>().ToList();
                if (orderlines != null && orderlines.Any() && SelectedOrderLinesView != null && SelectedOrderLinesView.OrderLines != null && SelectedOrderLinesView.OrderLines.Any())
                {
                    AddIsBusy();
                    foreach (var orderline in orderlines)
                    {
                        // A dropped part is moved only if a selected line carries the same
                        // VesselInventoryId; the dropped wrapper instance is then removed from the
                        // lines and appended to PartList.
                        if (SelectedOrderLinesView.OrderLines.Any(x => x.VesselInventoryId == orderline.VesselInventoryId))
                        {
                            SelectedOrderLinesView.OrderLines.Remove(orderline);
                            PartList.Add(orderline);
                        }
                    }
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Central refresh point, reached from the mode setters, item PropertyChanged, order-line
        /// CollectionChanged, QuantityRequiredChanges and PartList's
        /// ParentRaiseNavigationChangedCommand. It recomputes _isPartAdded before raising, so
        /// CanGoNext sees the current state.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (SelectedOrderLinesView != null && SelectedOrderLinesView.OrderLines != null && SelectedOrderLinesView.OrderLines.Any())
            {
                _isPartAdded = true;
            }
            else
            {
                _isPartAdded = false;
            }

            if (AddToOrderLinesCommand != null)
            {
                AddToOrderLinesCommand.RaiseCanExecuteChanged();
            }

            if (ViewHistoryCommand != null)
            {
                ViewHistoryCommand.RaiseCanExecuteChanged();
            }

            if (RecommendedOrderLinesCommand != null)
            {
                RecommendedOrderLinesCommand.RaiseCanExecuteChanged();
            }

            // Lets the base wizard step re-evaluate CanGoNext and its navigation buttons.
            RaiseCommandChanges();
        }

        private bool CanRecommendedOrderLines()
        {
            // Recommendations need a rule other than manual; with IsManual set the command stays
            // disabled.
            return PartList != null && PartList.Any() && !IsManual && RequisitionDetails != null;
        }

        /// <summary>
        /// Uses the technical minimum when IsMinimumInStock is set and the operational minimum
        /// otherwise. A part qualifies only when that minimum and QuantityROB both have values and
        /// the minimum is larger, e.g. TechnicalMinimumQty 8 with QuantityROB 3. Convert.ToInt16
        /// throws OverflowException for quantities outside the Int16 range.
        /// </summary>
        private void AddRecommendedOrderLines()
        {
            if (PartList != null && PartList.Any())
            {
                List<VesselInventoryResponseWrapper> orderLines = null;
                if (IsMinimumInStock)
                {
                    // New wrappers are built from each part's Entity, so the suggestion list never
                    // shares instances with PartList. For example QuantityRequiredasPerTech 5 and
                    // LastPurchaseCostValue 12.50 give EstimatedCostValue 62.50.
                    orderLines = PartList.ToList()
                                                                                 .Where(x => x.TechnicalMinimumQty.GetValueOrDefault() > x.QuantityROB.GetValueOrDefault() && x.TechnicalMinimumQty.HasValue && x.QuantityROB.HasValue)
                                                                                 .Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext)
                                                                                 {
                                                                                     ReorderLevel = x.Entity.ReorderLevel,
                                                                                     LastPurchaseCost = x.LastPurchaseCost,
                                                                                     QuantityRequired = Convert.ToInt16(x.QuantityRequiredasPerTech),
                                                                                     EstimatedCostValue = Convert.ToDecimal(x.QuantityRequiredasPerTech) * x.LastPurchaseCostValue,
                                                                                     RobMinimum = x.RobMinimum
                                                                                 }).ToList();
                }
                else
                {
                    orderLines = PartList.ToList()
                                                                                 .Where(x => x.OperationalMinimumQty.GetValueOrDefault() > x.QuantityROB.GetValueOrDefault() && x.OperationalMinimumQty.HasValue && x.QuantityROB.HasValue)
                                                                                 .Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext)
                                                                                 {
                                                                                     ReorderLevel = x.ReorderLevel,
                                                                                     LastPurchaseCost = x.LastPurchaseCost,
                                                                                     QuantityRequired = Convert.ToInt16(x.QuantityRequiredAsPerOPR),
                                                                                     EstimatedCostValue = Convert.ToDecimal(x.QuantityRequiredAsPerOPR) * x.LastPurchaseCostValue,
                                                                                     RobMinimum = x.RobMinimum
                                                                                 })
                                                                                 .ToList();
                }

                if (orderLines != null && orderLines.Any())
                {
                    // The candidates go to the suggested-order-line view through the navigation
                    // service. Listening to OrderLines afterwards keeps commands and navigation
                    // current as lines are accepted there.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateSuggestedOrderLine(NavigationContext, orderLines);
                    SelectedOrderLinesView.OrderLines.CollectionChanged += OrderLines_CollectionChanged;
                    RaiseCommandChanged();
                }
            }
        }

        private void OrderLines_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            RaiseCommandChanged();
        }

        /// <summary>
        /// The passed selection is not inspected; enablement depends only on the busy flag and on
        /// PartList having a SelectedItem.
        /// </summary>
        private bool CanAddToOrderLines(IEnumerable selectedParts)
        {
            return !IsBusy && PartList != null && PartList.SelectedItem != null;
        }

        /// <summary>
        /// Only VesselInventoryResponseWrapper items are added, and the lines view is created on
        /// demand if the constructor skipped it.
        /// </summary>
        private void AddToOrderlines(IEnumerable selectedParts)
        {
            if (selectedParts != null)
            {
                var orderlines = selectedParts.OfType<VesselInventoryResponseWrapper>().ToList();
                if (PartList != null && PartList.Any())
                {
                    if (SelectedOrderLinesView == null)
                    {
                        SelectedOrderLinesView = new SelectedOrderLinesViewModel(this, _isEditMode);
                    }

                    SelectedOrderLinesView.AddOrderLines(orderlines);
                    _isPartAdded = true;
                    RaiseCommandChanged();
                }
            }
        }

        private bool CanViewHistory()
        {
            // Exactly one part must be ticked via IsSelected, although ViewHistory then reads
            // PartList.SelectedItem.
            return PartList != null && PartList.Count(x => x.IsSelected) == 1 && RequisitionDetails != null;
        }

        private void ViewHistory()
        {
            if (PartList != null && PartList.SelectedItem != null)
            {
                // Opens the order history for the part's entity, scoped by vessel and shown in the
                // requisition's currency.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewOrderHistory(NavigationContext, PartList.SelectedItem.Entity, _vesselId, RequisitionDetails.CurrencyName);
            }
        }

        /// <summary>
        /// Runs when the part query finishes. It hooks each part's PropertyChanged so quantity
        /// edits refresh commands, and in edit mode copies QuantityRequired and OrderLineId from
        /// the saved line with the same VesselInventoryId. Parts with no saved line get 0 and null.
        /// </summary>
        private void PartListLoaded()
        {
            PartList.ParentRaiseNavigationChangedCommand += RaiseCommandChanged;

            PartList.ToList().ForEach(x =>
            {
                x.PropertyChanged += PartList_PropertyChanged;
                if (_isEditMode)
                {
                    // FirstOrDefault takes the first saved line when several share a
                    // VesselInventoryId.
                    x.QuantityRequired = ((RequisitionDetails.Entity.OrderLineDetails.Any(y => y.VesselInventoryId == x.VesselInventoryId)) ? RequisitionDetails.Entity.OrderLineDetails.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).QuantityRequired : 0);
                    x.IsInitialLoad = true;
                    x.OrderLineId = ((RequisitionDetails.Entity.OrderLineDetails.Any(y => y.VesselInventoryId == x.VesselInventoryId)) ? RequisitionDetails.Entity.OrderLineDetails.FirstOrDefault(y => y.VesselInventoryId == x.VesselInventoryId).OrderLineId : null);
                }
            });
            // Every load resets the colouring to manual. If IsManual was already true the setter
            // does nothing, so existing markers stay.
            IsManual = true;
            if (_isEditMode)
            {
                if (SelectedOrderLinesView != null)
                {
                    List<CreateRequisitionLineDetails> partPresentIdList = RequisitionDetails.Entity.OrderLineDetails.ToList();
                    // In edit mode, parts that already have a saved line are placed straight into
                    // the selected order lines.
                    SelectedOrderLinesView.AddOrderLines(PartList.Where(x => partPresentIdList.Any(y => y.VesselInventoryId == x.VesselInventoryId)).ToList());
                }
                else
                {
                    SelectedOrderLinesView = new SelectedOrderLinesViewModel(this, _isEditMode);
                    List<CreateRequisitionLineDetails> partPresentIdList = RequisitionDetails.Entity.OrderLineDetails.ToList();
                    SelectedOrderLinesView.AddOrderLines(PartList.Where(x => partPresentIdList.Any(y => y.VesselInventoryId == x.VesselInventoryId)).ToList());
                }
            }

            // Releases the busy flag taken in LoadPartList, so the add command can become enabled
            // again.
            RemoveIsBusy();
            RaiseCommandChanged();
        }

        private void PartList_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanged();
        }

        /// <summary>
        /// Creates a fresh part collection for the component and must subscribe OnRefreshComplete
        /// before Refresh, or PartListLoaded would never run. The old collection's handlers are not
        /// detached here.
        /// </summary>
        private void LoadPartList(string componentId)
        {
            AddIsBusy();
            IsPartListVisible = true;
            var sparePartParams = new OrderLineParameters()
            {
                VesselId = _vesselId,
                ComponentId = componentId,
                CoyId = RequisitionDetails.AccountingCompanyId,
                OrderNumber = RequisitionDetails.OrderNumber,
                IsEditMode = _isEditMode,
                CurrencyName = RequisitionDetails.CurrencyName
            };
            PartList = new SparePartScrollCollectionViewModel(NavigationContext, sparePartParams);
            PartList.OnRefreshComplete += PartListLoaded;

            PartList.Refresh();
        }

        /// <summary>
        /// Service orders may proceed with no parts at all while _isPartAdded is false. Otherwise,
        /// and for every other order type, at least one line is needed and each QuantityRequired
        /// must be positive, e.g. quantities 3 and 0 block the step.
        /// </summary>
        public override bool CanGoNext()
        {
            return IsService ? _isPartAdded ? SelectedOrderLinesView != null && SelectedOrderLinesView.OrderLines != null && SelectedOrderLinesView.OrderLines.Any() && !SelectedOrderLinesView.OrderLines.Any(x => x.QuantityRequired <= 0) : true :
                               SelectedOrderLinesView != null && SelectedOrderLinesView.OrderLines != null && SelectedOrderLinesView.OrderLines.Any() && !SelectedOrderLinesView.OrderLines.Any(x => x.QuantityRequired <= 0);
        }

        /// <summary>
        /// Writes the selection into the shared requisition only while the part list is visible; a
        /// hidden list or no lines instead clears any previously stored lines.
        /// </summary>
        public override void GoNext()
        {
            if (RequisitionDetails.Entity != null && SelectedOrderLinesView != null && SelectedOrderLinesView.OrderLines != null && SelectedOrderLinesView.OrderLines.Any() && IsPartListVisible)
            {
                SelectedOrderLinesView.OrderLines.ToList().ForEach(x =>
                {
                    // Recomputes each line's cost from its final quantity, e.g. 4 × 25.00 =
                    // 100.00, before the total is summed.
                    x.EstimatedCostValue = Convert.ToDecimal(x.QuantityRequired) * x.LastPurchaseCostValue;
                    x.SetStartMarkDirty();
                });

                RequisitionDetails.LastPurchaseCost = SelectedOrderLinesView.OrderLines.Sum(x => x.EstimatedCostValue);
                // OrderLineDetails is replaced wholesale, and OrderLineId carries over from
                // edit-mode pre-filling so saved lines keep their identity.
                RequisitionDetails.Entity.OrderLineDetails = SelectedOrderLinesView.OrderLines.Select(x => new CreateRequisitionLineDetails
                {
                    AccountId = RequisitionDetails.AccountId,
                    EquipmentId = x.ComponentId,
                    QuantityRemainingOnBoard = x.QuantityROB.GetValueOrDefault(),
                    OrderLineId = x.OrderLineId,
                    QuantityRequired = Convert.ToInt32(x.QuantityRequired),
                    VesselInventoryId = x.VesselInventoryId
                })
                                                                                 .ToList();
                // The shared PartList receives new wrappers over the same entities that carry only
                // QuantityRequired, not costs or KPI markers.
                RequisitionDetails.PartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>(SelectedOrderLinesView.OrderLines.Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext)
                {
                    QuantityRequired = x.QuantityRequired
                }).ToList());
            }
            else if (RequisitionDetails.Entity != null && RequisitionDetails.PartList != null)
            {
                // Reached when a service requisition declined parts or nothing was selected, so
                // stale lines from an earlier pass are dropped.
                RequisitionDetails.Entity.OrderLineDetails.Clear();
                RequisitionDetails.PartList.Cleanup();
            }

            if (PartList != null)
                PartList.OnRefreshComplete -= PartListLoaded;
        }

        /// <summary>
        /// Runs each time the step is shown. Service orders reset _isPartAdded and, when no parts
        /// are loaded, ask whether to add any; other order types load the component's parts once.
        /// </summary>
        protected override void OnSelected()
        {
            if (IsService)
            {
                _isPartAdded = false;
                if (!(this.PartList != null && PartList.Any()))
                {
                    var dialogContent = new DialogParameters
                    {
                        Content = "Do you want to add parts to this requisition?",
                        CancelButtonContent = "No",
                        Header = "Add Part",
                        OkButtonContent = "Yes",
                        Closed = value =>
                        {
                            if (value == true)
                            {
                                IsCompoenentListVisible = true;
                                IsPartListVisible = true;
                                // Choosing the first component goes through the SelectedComponent
                                // setter, which starts LoadPartList; an empty component list
                                // yields null and loads nothing.
                                SelectedComponent = RequisitionDetails.ComponentDetailList != null && RequisitionDetails.ComponentDetailList.Any() ? RequisitionDetails.ComponentDetailList.FirstOrDefault().Identifier : null;
                            }
                            else
                            {
                                IsCompoenentListVisible = false;
                                IsPartListVisible = false;
                                if (PartList != null && PartList.Any())
                                {
                                    PartList.Clear();
                                }
                            }

                            if (SelectedOrderLinesView != null && SelectedOrderLinesView.OrderLines != null)
                            {
                                SelectedOrderLinesView.OrderLines.Clear();
                            }
                            // Calls the base refresh rather than RaiseCommandChanged, so
                            // _isPartAdded keeps the false value set above and CanGoNext lets the
                            // service order through.
                            RaiseCommandChanges();
                        }
                    };
                    VMService.DialogService.Confirm(dialogContent);
                }
            }
            else if (PartList == null && RequisitionDetails != null)
            {
                LoadPartList(_componentId);
            }
        }

        /// <summary>
        /// Detaches handlers from the part list and its items first, because the collection is
        /// cleared and nulled afterwards and could otherwise no longer be reached.
        /// </summary>
        public override void Cleanup()
        {
            if (PartList != null)
            {
                PartList.ParentRaiseNavigationChangedCommand -= RaiseCommandChanged;
                PartList.OnRefreshComplete -= PartListLoaded;
                PartList.ToList().ForEach(x => x.PropertyChanged -= PartList_PropertyChanged);
            }

            if (_requisitionDetails != null)
            {
                _requisitionDetails.Cleanup();
                _requisitionDetails = null;
            }

            if (_partList != null)
            {
                _partList.CleanupItems();
                _partList.Clear();
                _partList.Cleanup();
                _partList = null;
            }

            // The selected-lines view is released only when its OrderLines collection exists;
            // commands are nulled so any later read would create new ones.
            if (_selectedOrderLinesView != null && SelectedOrderLinesView.OrderLines != null)
            {
                _selectedOrderLinesView.QuantityRequiredChanges -= RaiseCommandChanged;
                _selectedOrderLinesView.OrderLines.CollectionChanged -= OrderLines_CollectionChanged;
                _selectedOrderLinesView.Cleanup();
                _selectedOrderLinesView = null;
            }

            _addToOrderLinesCommand = null;
            _recommendedOrderLinesCommand = null;
            _viewHistoryCommand = null;

            base.Cleanup();
        }
    }
}
