/*
 * Presents one step of a lube oil supply order wizard where the user chooses which vessel order
 * lines to link, and turns those choices into association records in the wizard's shared data.
 * When the step is selected it loads the order lines from the shared request. After loading, it
 * pre-selects lines that are already linked. Validate and GoNext then compare the current
 * selection with the saved associations: newly selected lines become new association records and
 * deselected saved lines are flagged as deleted. The ViewOrderLines and UnlinkOrderLines flags in
 * the shared data decide which lines are shown and whether the user can move forward or back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    /// <summary>
    /// Wizard step whose state is carried in LubeOilSupplyOrderLineLinkingData, which it shares
    /// with the other steps of the same wizard.
    /// </summary>
    public class LubeOilSupplyOrderLineWizardStepViewModel : WizardStepViewModel<LubeOilSupplyOrderLineLinkingData>
    {
        #region Fields
        private string _vesselId;
        private VesselOrdersOrderLineCollectionViewModel _orderLinesList;
        #endregion
        #region ViewModel Properties

        #region Order catalogue list property
        public VesselOrdersOrderLineCollectionViewModel OrderLinesList
        {
            get { return _orderLinesList; }
            set { Set(() => OrderLinesList, ref _orderLinesList, value); }

        }
        #endregion
        #endregion
        #region Constructor
        public LubeOilSupplyOrderLineWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChangesAction, LubeOilSupplyOrderLineLinkingData sharedData)
            : base(navigationContext, "Order Lines", raiseCommandChangesAction, sharedData, 2)
        {

        }
        #endregion
        #region Methods

        #region Overrides

        /// <summary>
        /// Does nothing until the shared data holds a non-empty order line request. The list view
        /// model is created once and reused when the step is selected again, so only the request is
        /// replaced before each refresh.
        /// </summary>
        protected override void OnSelected()
        {
            if (SharedData != null && SharedData.OrderLineRequest != null && SharedData.OrderLineRequest.Any())
            {
                if (OrderLinesList == null)
                {
                    OrderLinesList = new VesselOrdersOrderLineCollectionViewModel(NavigationContext, SharedData.VesselId);
                }
                OrderLinesList.SetRequest(SharedData.OrderLineRequest);
                OrderLinesList.OrderLinesSelectedItemsChangedAction += OnOrderListItemSelectionChanged;
                OrderLinesList.OnRefreshComplete = OnRefreshComplete;
                // Selections are restored in OnRefreshComplete, after this refresh finishes,
                // rather than here.
                OrderLinesList.Refresh();
            }
            
        }

        public override bool CanGoNext()
        {
            // Next is blocked in view-only mode. In unlink mode at least one line must be
            // deselected; for example, with three listed lines all still selected, Next stays
            // disabled until one is unticked.
            return OrderLinesList != null && OrderLinesList.Any() && SharedData != null && !SharedData.ViewOrderLines && (!SharedData.UnlinkOrderLines || OrderLinesList.Any(x => !x.IsSelected));
        }
        public override bool Validate()
        {
            bool checkValidation = true;
            List<string> savedOrderLines = new List<string>();
            if(SharedData.SupplyOrderLinesModuleAssociationRequest!=null && SharedData.SupplyOrderLinesModuleAssociationRequest.Any())
            {
                savedOrderLines = SharedData.SupplyOrderLinesModuleAssociationRequest.Select(x => x.RelatedId).ToList();
            }
            if (savedOrderLines != null && savedOrderLines.Any())
            {
                // Passes if any line is selected, or if any listed line is already saved as linked
                // even when it is now deselected. A step whose saved links were all unticked
                // therefore still validates, and GoNext can record those deletions.
                checkValidation = OrderLinesList.Any(x => x.IsSelected || (!x.IsSelected && savedOrderLines.Contains(x.OrderLineId)));
            }
            else
            {
                checkValidation = OrderLinesList.Any(x => x.IsSelected);
            }

            if (!checkValidation)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Alert, "Select atleast one orderline to proceed.");
            }
            return checkValidation;
        }
        public override void GoNext()
        {
            if (SharedData != null)
            {
                List<string> savedOrderLines = new List<string>();
                if (SharedData.SupplyOrderLinesModuleAssociationRequest == null)
                {
                    SharedData.SupplyOrderLinesModuleAssociationRequest = new List<Common.Model.Marine.VesModuleAssociationDetail>();
                }
                else
                {
                    savedOrderLines = SharedData.SupplyOrderLinesModuleAssociationRequest.Select(x => x.RelatedId).ToList();
                }
                // Visits only lines that are selected or already saved. A selected line that is
                // already saved matches neither branch below, so its existing association is kept
                // unchanged.
                OrderLinesList.Where(x => x.IsSelected || (savedOrderLines != null && savedOrderLines.Any() && savedOrderLines.Contains(x.OrderLineId))).ToList().ForEach(y =>
                {
                    if (!y.IsSelected && savedOrderLines.Contains(y.OrderLineId))
                    {
                        // A deselected saved line is not removed from the list; every association
                        // entry with its RelatedId is flagged IsDeleted, so the removal is kept as
                        // a flagged record.
                        SharedData.SupplyOrderLinesModuleAssociationRequest.Where(z => z.RelatedId == y.OrderLineId).ForEach(f => f.IsDeleted = true);
                    }
                    else if (y.IsSelected && !savedOrderLines.Contains(y.OrderLineId))
                    {
                        // A new record ties the order line (RelatedId) to the supply order
                        // (SourceId = LorId) on this vessel, with fixed enum keys for the table
                        // and the association type.
                        SharedData.SupplyOrderLinesModuleAssociationRequest.Add(new Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            VesId = SharedData.VesselId,
                            RelatedId = y.OrderLineId,
                            RelatedTo = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.PlannedMaintenance_Orders_LineItem),
                            SourceId = SharedData.LorId,
                            OrderNo = y.OrderNumber,
                            SourceName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.PlannedMaintenance_Modules_LubeOillSupplyOrders),
                            AssociationTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.PlannedMaintenance_Lube_Oil_Supply_Orders__Order_Line_Linking),
                        });
                    }
                });
            }
        }
        public override bool CanGoBack()
        {
            // Back is allowed only in the normal linking mode, not when viewing or unlinking
            // lines.
            return SharedData != null && !SharedData.ViewOrderLines && !SharedData.UnlinkOrderLines;
        }
        #endregion
        #region Custom Methods
        /// <summary>
        /// Re-raising the wizard commands makes CanGoNext run again, which matters in unlink mode,
        /// where Next depends on whether any line is deselected.
        /// </summary>
        private void OnOrderListItemSelectionChanged()
        {
            RaiseCommandChanges();
            OrderLinesList.UpdateSelectedCount();
            OrderLinesList.RaiseCommandChanges();      // for toolbar items enable/disable

        }
        private void OnRefreshComplete()
        {
            if (SharedData.SupplyOrderLinesModuleAssociationRequest != null && SharedData.SupplyOrderLinesModuleAssociationRequest.Any())
            {
                List<string> savedOrderList = SharedData.SupplyOrderLinesModuleAssociationRequest.Select(y => y.RelatedId).ToList();
                // Marks every loaded line whose id appears among the saved associations as
                // selected. In unlink mode the unselected lines are then removed, so only the
                // currently linked lines remain for the user to untick.
                OrderLinesList.Where(x => savedOrderList.Contains(x.OrderLineId)).ForEach(y => y.ChangeSelection(true));
                if (SharedData.UnlinkOrderLines)
                {
                    OrderLinesList.RemoveAll(x => !x.IsSelected);
                }
                OrderLinesList.RaiseIsSelectAll();
                OrderLinesList.UpdateSelectedCount();
                OrderLinesList.RaiseCommandChanges();      // for toolbar items enable/disable
                OrderLinesList.ShowSelectedOrderLines = SharedData.ViewOrderLines || SharedData.UnlinkOrderLines;
            }
            // Raised even when nothing is saved, so Next reflects the freshly loaded list.
            RaiseCommandChanges();
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Releases the list view model and clears the field, so a later OnSelected would
            // create a new one.
            if (_orderLinesList != null)
            {
                _orderLinesList.Cleanup();
                _orderLinesList = null;
            }
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
