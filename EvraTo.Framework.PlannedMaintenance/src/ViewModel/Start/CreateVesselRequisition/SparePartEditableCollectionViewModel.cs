/*
 * Holds spare-part inventory wrappers that a caller supplies, adds a "View History" entry to the
 * context menu and lets selected rows be deleted. A caller passes parts to AddSparPart, which
 * stores the list and runs RefreshItems to append it to the collection. The history command opens
 * order history for the selected part using the vessel id and currency name given to the
 * constructor. Cleanup empties and drops the stored list and the command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    [Obsolete("Not used anymore")]
    public class SparePartEditableCollectionViewModel : BaseEditableCollection<VesselInventoryResponseWrapper>
    {
        /// <summary>
        /// Set by AddSparPart and read on each RefreshItems; it refers to the caller's list itself,
        /// not a copy.
        /// </summary>
        List<VesselInventoryResponseWrapper> _partsList = null;
        string _vesselId = null;
        string _currencyName = null;
        public SparePartEditableCollectionViewModel(INavigationContext context, string vesselId, string currencyName) : base(context)
        {
            _vesselId = vesselId;
            _currencyName = currencyName;
        }

        /// <summary>
        /// Uses a design-time navigation context and fills in one sample row, only when in design
        /// mode.
        /// </summary>
        public SparePartEditableCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var randomNoGenerator = new Random();
                // Sample values are random: Next(1, 5) yields 1 to 4, so 1000 divided by it is
                // 1000, 500, 333 or 250, and IsCritical is true only for 333 and 250.
                var viewModel = new VesselInventoryResponseWrapper(new Common.Model.Marine.PMSOrders.VesselInventoryResponse()
                {
                    ComponentId = "CPSS00000261",
                    ComponentName = "Test Component 9",
                    DrawingPosition = "PST1",
                    EstimatedPrice = randomNoGenerator.Next(1, 500),
                    IsCritical = (1000 / randomNoGenerator.Next(1, 5)) < 500,
                    MakerReferenceNumber = "GL-5478-56",
                    MeasurUnit = "PC",
                    MinimunStock = randomNoGenerator.Next(1, 50),
                    PartName = "spare04",
                    PendingOrderCount = randomNoGenerator.Next(1, 30),
                    PlateSheetNumber = "GL - 5478 - 56",
                    QuantityROB = randomNoGenerator.Next(1, 15),
                    RecommendedQuantity = randomNoGenerator.Next(1, 30),
                    VesselInventoryId = "FKAT00000001"
                },
                NavigationContext, false)
                {
                    QuantityRequired = randomNoGenerator.Next(1, 45),
                    LastPurchaseCost = 1000 / randomNoGenerator.Next(1, 5),
                    ReorderLevel = randomNoGenerator.Next(1, 8)
                };
                this.Add(viewModel);
            }
        }

        RelayCommand _viewHistoryCommand;
        public RelayCommand ViewHistoryCommand
        {
            get
            {
                // Created on first read and reused afterwards; Cleanup resets it to null.
                return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));
            }
        }
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var menu = base.InitialiseContextMenu();
            menu.Add(new MenuItem()
            {
                Label = "View History",
                Command = ViewHistoryCommand,
                Icon = new ResourceIcon("ViewGeometry")
            });
            return menu;
        }

        public override Task RefreshItems(CancellationToken token)
        {
            if (_partsList != null)
            {
                // Appends without clearing, so items already in the collection stay.
                this.AddRange(_partsList);
            }

            // All work above is synchronous, so an already completed task is returned.
            return Task.FromResult(default(VesselInventoryResponseWrapper));
        }

        protected override void RaiseCommandChanges()
        {
            // Raises can-execute for the history command together with the base commands so its
            // enabled state is re-evaluated.
            if (ViewHistoryCommand != null)
                ViewHistoryCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        protected override bool CanDelete()
        {
            // Deletion is blocked while busy or editing and needs at least one selection.
            return !IsBusy && !IsInEditMode && SelectedItemCount > 0;
        }
        protected override void ExecuteDelete()
        {
            // Removes every row whose IsSelected is true, possibly several at once.
            RemoveRange(this.Items.Where(x => x.IsSelected == true));
        }

        bool CanViewHistory()
        {
            // Enabled only for exactly one selected row and when both vessel id and currency name
            // are non-blank; the design-time constructor leaves both null, so it is disabled
            // there.
            return (SelectedItemCount == 1 && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_currencyName));
        }
        void ViewHistory()
        {
            // Takes the first row with IsSelected true and passes its Entity; this relies on
            // CanViewHistory having allowed the command.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewOrderHistory(NavigationContext, Items.Where(x => x.IsSelected == true).FirstOrDefault().Entity, _vesselId, _currencyName);
        }

        public void AddSparPart(List<VesselInventoryResponseWrapper> selectedParts)
        {
            _partsList = selectedParts;
            // The returned task is not awaited; RefreshItems has already added the items when it
            // returns.
            RefreshItems(CreateCurrentCancelationToken());
        }

        public override void Cleanup()
        {
            if (_partsList != null)
            {
                // Clear empties the list object the caller passed to AddSparPart, not only this
                // field.
                _partsList.Clear();
                _partsList = null;
            }
            _viewHistoryCommand = null;
            base.Cleanup();
        }
    }
}
