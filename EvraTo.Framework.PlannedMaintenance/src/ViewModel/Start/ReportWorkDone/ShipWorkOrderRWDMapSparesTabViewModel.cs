/*
 * Backs the "Spares Used" tab of a report-work-done screen. The first time the tab is selected
 * with a parameter present, it builds a part list for the work order from the parameter's ids,
 * loads its parts, and then creates a part-detail view. The part list's RaiseCommandChanged event
 * is forwarded to the owner through RaiseCommandAction. The owner calls ValidateTab to check used
 * and reorder quantities, and SetSaveData to copy the chosen parts back onto the parameter.
 * Cleanup unhooks the event and releases the list, the detail view, the menu and the command.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Model;
using EvraTo.Framework.Resource.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Resource.Localisation;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;



namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class ShipWorkOrderRWDMapSparesTabViewModel : TabItemViewModel<ReportWorkOrderViewModel>
    {
        /// <summary>
        /// Invoked each time PartList raises RaiseCommandChanged, through RaiseCommandChanges, so
        /// the owner can re-evaluate its commands.
        /// </summary>
        public Action RaiseCommandAction;

        private PartCollectionViewModel _partList;
        public PartCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                Set(nameof(PartList), ref _partList, value);
            }
        }

        private PartDetailsViewModel _partDetailView;
        public PartDetailsViewModel PartDetailView
        {
            get
            {
                return _partDetailView;
            }
            set
            {
                Set(nameof(PartDetailView), ref _partDetailView, value);
            }
        }

        /// <summary>
        /// Built once, on the first read of ContextMenu, from whatever PartList and PartDetailView
        /// hold at that moment. If it is read before GetParts has created them, the cached menu
        /// lacks their entries until Cleanup resets it.
        /// </summary>
        private List<MenuItem> _contextMenu;

        public RelayCommand _navigateComponentDetailCommand;

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ??
                       (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        public ShipWorkOrderRWDMapSparesTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Spares Used", mustBeInitialised: true, isValidationRequired: false)
        {

        }

        protected override void OnSelected()
        {

            // The task is not awaited, so OnSelected returns while the parts are still loading,
            // and any exception stays on the discarded task.
            var t = GetParts();
        }

        private async Task GetParts()
        {
            // Loading happens at most once per tab instance: later selections reuse the existing
            // PartList, and a null Parameter skips loading entirely.
            if (Parameter != null && PartList == null)
            {
                PartList = new PartCollectionViewModel(this.NavigationContext, Parameter.VesId, null, Parameter.PtrId, Parameter.PwhId, Parameter.PwoId);
                // This subscription is undone in Cleanup before the list is cleaned up.
                PartList.RaiseCommandChanged += RaiseCommandChanges;
                PartList.SetVesselName(Parameter.VesselName, Parameter.ComponentName);
                await PartList.GetPartsForWorkOrderReportWorkDone();
                // Created only after the parts have loaded, so PartDetailView stays null while the
                // await is pending.
                PartDetailView = new PartDetailsViewModel(this.NavigationContext, false);
            }
        }

        private void RaiseCommandChanges()
        {
            // Null-checked because no owner may have assigned the callback.
            if (RaiseCommandAction != null)
            {
                RaiseCommandAction();
            }
        }

        private void NavigateComponentDetail()
        {
            if (Parameter != null)
            {
                // Opens the component add/edit screen for this tab's ID, the parameter's system
                // area and PtrId, with the vessel passed as a vessel-typed user menu item.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, Parameter.SystemAreaId, Parameter.PtrId, null, new UserMenuItem { Identifier = Parameter.VesId, UserMenuItemType = UserMenuItemType.Vessel });
            }
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menu = new List<MenuItem>();

            if (PartList != null)
            {
                menu.Add(new MenuItem
                {
                    Label = Message.MenuAdjustStock,
                    Command = PartList.AdjustStockCommand,
                    Icon = new ResourceIcon("AdjustStockGeometry")

                });

            }

            if (PartDetailView != null && PartDetailView.ShowDetailsMenu != null)
            {
                // Only the first entry of the detail view's menu is added.
                menu.Add(PartDetailView.ShowDetailsMenu.FirstOrDefault());
            }

            return menu;
        }


        /// <summary>
        /// Returns true unless a check fails. Example: with SparesRequired true and every part at
        /// QuantityUsed 0 or null, the result is false. With SparesRequired false and one
        /// reorder-marked part whose Validate() returns false, the result is also false. With no
        /// PartList and spares not required, the result is true.
        /// </summary>
        public bool ValidateTab()
        {
            var isValid = true;

            if (Parameter != null && Parameter.SparesRequired == true)
            {
                // A null QuantityUsed compares false against 0, so unset quantities do not count
                // as used.
                isValid = PartList != null && PartList.Any(x => x.QuantityUsed > 0);
            }
            if (PartList != null && PartList.Any(x => x.IsMarkedForReorder))
            {
                isValid = isValid && PartList != null && PartList.Where(x => x.IsMarkedForReorder).All(x => x.Validate());
            }
            return isValid;
        }


        public void SetSaveData()
        {
            if (Parameter != null)
            {
                if (PartList != null && PartList.Any())
                {
                    // PartsUsed keeps only dirty parts that have a used quantity, or that are
                    // marked for reorder with a reorder quantity. SparePartsUsed uses the same
                    // filter without IsDirty, so an unchanged part that already has QuantityUsed 2
                    // appears in SparePartsUsed but not in PartsUsed. When PartList is null or
                    // empty, both properties are left as they were.
                    Parameter.Entity.PartsUsed = PartList.Where(x => x.IsDirty && (x.QuantityUsed != null || (x.IsMarkedForReorder && x.ReorderQuantity != null))).Select(x => x.Entity).ToList();
                    Parameter.SparePartsUsed = new SpecialisedObservableCollection<SearchPartResponseViewModel>(NavigationContext, PartList.Where(x => x.QuantityUsed != null || (x.IsMarkedForReorder && x.ReorderQuantity != null)).Select(y => y));
                }
            }
        }

        public override void Cleanup()
        {
            if (_partList != null)
            {
                // Unsubscribed first so the list no longer references this tab through the
                // handler.
                _partList.RaiseCommandChanged -= RaiseCommandChanges;
                _partList.Cleanup();
                _partList = null;
            }

            if (_partDetailView != null)
            {
                _partDetailView.Cleanup();
                _partDetailView = null;
            }

            if(_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }

            base.Cleanup();
        }
    }
}
