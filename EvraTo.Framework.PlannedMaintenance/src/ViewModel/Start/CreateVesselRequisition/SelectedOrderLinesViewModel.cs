/*
 * Manages the list of spare-part order lines chosen for a vessel requisition and moves parts
 * between it and the parent wizard step's PartList. Parts arrive in two ways: by drag-and-drop
 * through Drop, or by a messenger broadcast under the "AddRecommendedOrderLines" token. Both go
 * through AddOrderLines, which skips duplicates by VesselInventoryId, removes the part from the
 * parent list and may preset QuantityRequired according to the selection type last received under
 * "MinimumOrderLineSelctionTypes". RemoveFromOrderLinesCommand sends selected lines back to the
 * parent list, and QuantityRequiredChanges tells the owner about removals and line property
 * changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services.Default;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    [Obsolete("Not used anymore")]
    public class SelectedOrderLinesViewModel : BaseViewModel, IDropTarget
    {
        #region Class Members

        /// <summary>
        /// Last quantity preset mode received from the messenger; until a message arrives it holds
        /// the enum's default value, and AddOrderLines switches on it.
        /// </summary>
        private MinimumOrderLineSelctionTypes _minimumOrderLineSelctionType;

        /// <summary>
        /// _isIntialLoad is set after the first non-empty AddOrderLines call; in edit mode,
        /// quantity presets apply only from then on.
        /// </summary>
        private bool _isEditMode, _isIntialLoad;

        private AddVesselOrderLinesWizardStepViewModel _parentOrderLine;
        private SparePartScrollCollectionViewModel _orderLines;
        /// <summary>
        /// Rebuilt from the passed selection on each RemoveFromOrderLines call.
        /// </summary>
        private List<VesselInventoryResponseWrapper> _orderLinesToRemove;

        private RelayCommand<IEnumerable> _removeFromOrderLinesCommand;

        /// <summary>
        /// Callback assigned by the owner; invoked after removals and whenever an added line raises
        /// PropertyChanged.
        /// </summary>
        public Action QuantityRequiredChanges;

        #endregion

        #region Properties

        public AddVesselOrderLinesWizardStepViewModel ParentOrderLine
        {
            get { return _parentOrderLine; }
            set { Set(() => ParentOrderLine, ref _parentOrderLine, value); }
        }

        public SparePartScrollCollectionViewModel OrderLines
        {
            get { return _orderLines; }
            set { Set(() => OrderLines, ref _orderLines, value); }
        }

        public List<VesselInventoryResponseWrapper> OrderLinesToRemove
        {
            get { return _orderLinesToRemove; }
            set { Set(() => OrderLinesToRemove, ref _orderLinesToRemove, value); }
        }

        #endregion

        #region CTOR

        /// <summary>
        /// Design-time constructor: it fills OrderLines with one sample line with random numbers
        /// only inside the designer, registers no messenger handlers and leaves ParentOrderLine
        /// null.
        /// </summary>
        public SelectedOrderLinesViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                OrderLines = new SparePartScrollCollectionViewModel();

                var random = new Random();


                OrderLines.Add(new VesselInventoryResponseWrapper(
                    new EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse
                    {
                        ComponentId = "CPSS00000261",
                        ComponentName = "Test Component 9",
                        DrawingPosition = "PST1",
                        EstimatedPrice = random.Next(1, 500),
                        IsCritical = 1000 / random.Next(1, 5) < 500,
                        MakerReferenceNumber = "GL-5478-56",
                        MeasurUnit = "PC",
                        MinimunStock = random.Next(1, 50),
                        PartName = "spare04",
                        PendingOrderCount = random.Next(1, 30),
                        PlateSheetNumber = "GL - 5478 - 56",
                        QuantityROB = random.Next(1, 15),
                        RecommendedQuantity = random.Next(1, 30),
                        VesselInventoryId = "FKAT00000001"
                    }, NavigationContext, false)
                {
                    QuantityRequired = random.Next(1, 45),
                    LastPurchaseCost = 1000 / random.Next(1, 5),
                    ReorderLevel = random.Next(1, 8)
                });
            }
        }

        /// <summary>
        /// Runtime constructor; Cleanup unregisters both messenger handlers using the same tokens.
        /// </summary>
        public SelectedOrderLinesViewModel(AddVesselOrderLinesWizardStepViewModel parentOrderLine, bool isEditMode)
        {
            _isEditMode = isEditMode;
            Messenger.Default.Register<MinimumOrderLineSelctionTypes>(this, "MinimumOrderLineSelctionTypes",
                SetOrderLineSelctionTypes);
            Messenger.Default.Register<List<VesselInventoryResponseWrapper>>(this, "AddRecommendedOrderLines",
                AddOrderLines);
            OrderLines = new SparePartScrollCollectionViewModel();
            ParentOrderLine = parentOrderLine;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created lazily on first access; Cleanup nulls the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand<IEnumerable> RemoveFromOrderLinesCommand
        {
            get
            {
                return _removeFromOrderLinesCommand = _removeFromOrderLinesCommand ??
                                                      new RelayCommand<IEnumerable>(RemoveFromOrderLines,
                                                          CanRemoveFromOrderLines);
            }
        }

        #endregion

        #region Methods
        
        private void SetOrderLineSelctionTypes(MinimumOrderLineSelctionTypes orderLineSelctionType)
        {
            _minimumOrderLineSelctionType = orderLineSelctionType;
        }

        /// <summary>
        /// The argument is not used: the command is enabled only while not busy and while the
        /// collection has a SelectedItem.
        /// </summary>
        private bool CanRemoveFromOrderLines(IEnumerable selectedOrderlines)
        {
            return !IsBusy && OrderLines != null && OrderLines.SelectedItem != null;
        }

        private void RemoveFromOrderLines(IEnumerable selectedOrderlines)
        {
            // OfType drops nulls and non-wrapper entries from the selection.
            OrderLinesToRemove = selectedOrderlines.OfType<VesselInventoryResponseWrapper>().ToList();
            if (OrderLinesToRemove != null && OrderLinesToRemove.Any() && CanRemoveFromOrderLines(OrderLinesToRemove))
            {
                foreach (var orderline in OrderLinesToRemove)
                {
                    // Only lines whose VesselInventoryId is still listed are moved back to the
                    // parent's PartList.
                    if (OrderLines != null && OrderLines.Any(x => x.Entity.VesselInventoryId == orderline.Entity.VesselInventoryId))
                    {
                        OrderLines.Remove(orderline);
                        ParentOrderLine.PartList.Add(orderline);
                    }
                }

                // Raised once after the loop whenever the selection held at least one wrapper,
                // even if none of them matched.
                if (QuantityRequiredChanges != null)
                    QuantityRequiredChanges();
            }
        }


        #endregion



        /// <summary>
        /// Accepts a drop when at least one dragged item is a VesselInventoryResponseWrapper; other
        /// drag data is ignored.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> selectedParts)
        {
            var frmComnSelectedParts = selectedParts.OfType<VesselInventoryResponseWrapper>();
            return frmComnSelectedParts.Any();
        }

        public void Drop(IEnumerable<IDragData> selectedParts)
        {
            // Non-wrapper items are filtered out before the shared add path.
            var frmComnSelectedParts = selectedParts.OfType<VesselInventoryResponseWrapper>().ToList();
            AddOrderLines(frmComnSelectedParts);
        }

        /// <summary>
        /// Shared by Drop and the "AddRecommendedOrderLines" message; null or empty input does
        /// nothing and leaves _isIntialLoad unchanged. Example: if A is already listed and parts
        /// holds A and B, only B is added, subscribed and taken out of PartList, and then the
        /// preset runs over the listed lines that parts contains.
        /// </summary>
        public void AddOrderLines(List<VesselInventoryResponseWrapper> parts)
        {
            if (parts != null && parts.Any())
            {
                foreach (VesselInventoryResponseWrapper data in parts)
                {
                    // Duplicate check by VesselInventoryId; a part that is already listed is
                    // neither re-added nor re-subscribed.
                    VesselInventoryResponseWrapper item = OrderLines.Where(x => x.VesselInventoryId == data.VesselInventoryId).FirstOrDefault();
                    if (item == null)
                    {
                        // From now on, any property change on the line notifies the owner and
                        // refreshes the remove command.
                        data.PropertyChanged += SelectionChangeAction;
                        OrderLines.Add(data);

                        // Keeps a part in only one of the two lists.
                        if (ParentOrderLine.PartList.Any(x => x.VesselInventoryId == data.VesselInventoryId))
                            ParentOrderLine.PartList.Remove(ParentOrderLine.PartList.FirstOrDefault(x => x.VesselInventoryId == data.VesselInventoryId));

                    }
                }

                // Lets the collection ask for a refresh of the remove command's enabled state.
                OrderLines.ParentRaiseNavigationChangedCommand += RaiseCommandChanges;

                // Outside edit mode the presets run on every call; in edit mode the first call
                // skips them, so lines loaded at that point keep their quantities.
                if (!_isEditMode || _isIntialLoad)
                {
                    switch (_minimumOrderLineSelctionType)
                    {
                        // Manual mode starts each new quantity at zero.
                        case MinimumOrderLineSelctionTypes.Manual:
                            OrderLines.Where(x => parts.Contains(x)).ToList().ForEach(x =>
                            {
                                x.QuantityRequired = 0;
                                x.IsInitialLoad = true;
                            });
                            break;
                        case MinimumOrderLineSelctionTypes.StockTeckMin:
                            OrderLines.Where(x => parts.Contains(x)).ToList().ForEach(x =>
                            {
                                // Convert.ToInt16 throws OverflowException when the value is
                                // outside the short range.
                                x.QuantityRequired = Convert.ToInt16(x.QuantityRequiredasPerTech);
                                x.IsInitialLoad = true;
                            });
                            break;
                        case MinimumOrderLineSelctionTypes.RobOprMin:
                            OrderLines.Where(x => parts.Contains(x)).ToList().ForEach(x =>
                            {
                                x.QuantityRequired = Convert.ToInt16(x.QuantityRequiredAsPerOPR);
                                x.IsInitialLoad = true;
                            });
                            break;
                    }
                }

                // Set after the first non-empty call, so later edit-mode additions get presets.
                _isIntialLoad = true;

            }
        }



        /// <summary>
        /// Fires for any property of a line, not only QuantityRequired.
        /// </summary>
        private void SelectionChangeAction(object sender, PropertyChangedEventArgs eventArg)
        {
            if (QuantityRequiredChanges != null)
                QuantityRequiredChanges();


            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            RemoveFromOrderLinesCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Detaches the per-line handlers and the collection callback before the collection's own
        /// Cleanup, then nulls the fields and removes both messenger registrations.
        /// </summary>
        public override void Cleanup()
        {
            if (QuantityRequiredChanges != null)
                QuantityRequiredChanges = null;


            if (_orderLines != null)
            {
                _orderLines.ToList().ForEach(x => x.PropertyChanged -= SelectionChangeAction);
                _orderLines.ParentRaiseNavigationChangedCommand -= RaiseCommandChanges;
                _orderLines.Cleanup();
                _orderLines = null;
            }

            if (_orderLinesToRemove != null)
            {
                _orderLinesToRemove.Clear();
                _orderLinesToRemove = null;
            }

            _removeFromOrderLinesCommand = null;

            Messenger.Default.Unregister<MinimumOrderLineSelctionTypes>(this, "MinimumOrderLineSelctionTypes",
                SetOrderLineSelctionTypes);
            Messenger.Default.Unregister<List<VesselInventoryResponseWrapper>>(this, "AddRecommendedOrderLines",
                AddOrderLines);

            base.Cleanup();
        }
    }
}
