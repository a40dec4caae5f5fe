/*
 * Keeps the editable list of components that a spare is mapped to, where unmapping only flags
 * items Deleted instead of removing them. New components come in through the messenger on a token
 * equal to this list's ID; NavigateMapComponent opens the map-component screen with that ID and
 * the ids still mapped. UpdateCount recounts the non-deleted items and makes items unselectable
 * once only one remains. OnSelectedComponentChanged derives IsAllSelected and refreshes command
 * state, and every command refresh also raises ValueChanged to the owner. Cleanup unregisters from
 * the messenger and drops the commands and the handler.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Models;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using Action = System.Action;
using System;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using static EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonSparesMappedComponentListViewModel : BaseEditableCollection<VesselInventoryEquipViewModel>
    {
        #region Events

        /// <summary>
        /// A plain delegate field: assigning it replaces any earlier handler.
        /// </summary>
        public Action ValueChanged;
        #endregion

        #region Private Variables

        private string _vesselId;
        private string _vesselName;
        private bool _isAllSelected;
        /// <summary>
        /// Number of items not flagged Deleted; UpdateCount writes the field directly.
        /// </summary>
        private int _displayItemsCount;
        private RelayCommand _mapComponentCommand;
        private RelayCommand<IEnumerable<object>> _unmapComponentCommand;
        #endregion

        #region Constructor
        public CommonSparesMappedComponentListViewModel(INavigationContext context,List<VesselInventoryEquip> mappedComponents = null, string vesselId = null, string vesselName = null) : base(context)
        {
            // Registered with this instance's ID as the token, so only lists sent with that same
            // token reach AddComponents.
            Messenger.Default.Register<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);
            _vesselId = vesselId;
            _vesselName = vesselName;
            // ValueChanged cannot have a handler yet, so this only refreshes command state.
            RaiseCommandChanges();
            if (mappedComponents != null && mappedComponents.Any())
            {
                // Existing components get ValuesChanged assigned, while AddComponents attaches
                // with +=; both route to RaiseValueChanged.
                AddRange(mappedComponents.Select(x => new VesselInventoryEquipViewModel(x, context, OnSelectedComponentChanged) { ValuesChanged = RaiseValueChanged }));
            }
            // Applies the selectable rule to the initial items; with a single mapped component,
            // that component cannot be selected.
            UpdateCount();
            
        }
        public CommonSparesMappedComponentListViewModel() : base(DesignContext())
        {
            if (IsInDesignMode)
            {              
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006", ComponentPosition = "ER", NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(), null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                Add(new VesselInventoryEquipViewModel(new VesselInventoryEquip() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor", ComponentType = "BO 0 510 525 006",  ComponentPosition = "ER",  NumberFitted = 4, SystemAreaName = "Main Propulsion Engine" }, DesignContext(),null));
                UpdateCount();
            }
        }

        #endregion

        #region Overridden Methods

        protected override void Cancel(VesselInventoryEquipViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // Clears the dirty flag on the item before the base handles the cancelled edit.
                item.ClearIsDirty();
            }
            base.Cancel(item, oldValues);
        }

        protected override void RaiseCommandChanges()
        {
            UnmapComponentCommand?.RaiseCanExecuteChanged();
            // Because this runs on every command refresh, selection changes and unmapping all
            // report a value change to the owner.
            RaiseValueChanged();
            base.RaiseCommandChanges();
        }

        #endregion
     
        #region Command

        public RelayCommand MapComponentCommand => _mapComponentCommand ?? (_mapComponentCommand = new RelayCommand(NavigateMapComponent));
      
        public RelayCommand<IEnumerable<object>> UnmapComponentCommand => _unmapComponentCommand ?? (_unmapComponentCommand = new RelayCommand<IEnumerable<object>>(UnmapComponent, CanUnmapComponent));
        #endregion
        #region Methods


        /// <summary>
        /// The parameter is ignored; the command is enabled while at least one item is both
        /// selected and not flagged Deleted.
        /// </summary>
        private bool CanUnmapComponent(IEnumerable<object> selectedItems)
        {
            return this.Any(x => x.IsSelected && !x.Deleted);
        }

        /// <summary>
        /// Delete Component
        /// </summary>
        /// <param name="selectedItems"></param>
        private void UnmapComponent(IEnumerable<object> selectedItems)
        {
            var selectedComponents = Items?.Where(x => x.IsSelected);
            if (selectedComponents != null)
            {
                // Show warning when every remaining component would be unmapped
                if (selectedComponents.Count() == Items.Count(x => !x.Deleted))
                {
                    // For example, with three items of which one is already Deleted, selecting the
                    // other two gives 2 == 2, so the alert shows and no item is flagged.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "All components cannot be unmapped. At least one component should be mapped.");
                }
                else
                {
                    // Snapshot of the selection, taken before IsSelected is cleared on each item.
                    var deleteList = selectedComponents.ToList();
                    foreach (var item in deleteList)
                    {
                        // Deselected so the flagged item no longer enables the unmap command.
                        item.IsSelected = false;
                        // The item stays in the collection; counts, navigation and the unmap
                        // command all skip it by this flag.
                        item.Deleted = true;
                    }
                }
            }

            // Recounting may leave one item, which then becomes unselectable.
            UpdateCount();
            RaiseValueChanged();
            RaiseCommandChanges();

        }
        /// <summary>
        /// Select single item behavior
        /// </summary>
        private void UpdateCount()
        {
            // For example, four items with three Deleted gives 1, so every item, deleted ones
            // included, gets IsComponentSelectable false; with two remaining, all items are
            // selectable.
            _displayItemsCount = this.Count(x => !x.Deleted);

            // The field was set directly, so the notification the setter would raise is raised
            // here.
            RaisePropertyChanged(() => DisplayItemsCount);

            Items.ToList().ForEach(x => x.IsComponentSelectable = _displayItemsCount > 1);
        }
        private void AddComponents(List<SearchJobMapComponentResponseViewModel> components)
        {
            // A null or empty message still recounts and recomputes the selection state below.
            if (components != null && components.Any())
            {
                VesselInventoryEquipViewModel newComp;
                foreach (var comp in components)
                {
                    newComp = new VesselInventoryEquipViewModel(NavigationContext, OnSelectedComponentChanged)
                    {
                        ComponentName = comp.ComponentName,
                        ComponentPosition = comp.Position,
                        ComponentType = comp.ComponentType,
                        PtrId = comp.ComponentId,
                        SystemAreaName = comp.SystemArea,
                        NumberFitted = comp.NumberFitted,
                        IsSelected = false
                    };
                    // Attached with +=, so each new item reports its value changes to the owner.
                    newComp.ValuesChanged += RaiseValueChanged;
                    Add(newComp);
                }

            }
            UpdateCount();
            // Recomputes IsAllSelected, since the newly added items start unselected.
            OnSelectedComponentChanged();
        }

        private void NavigateMapComponent()
        {
            List<string> currentComponents = new List<string>();
            if(Items != null)
            {
                // Only items not flagged Deleted are reported as currently mapped.
                currentComponents.AddRange(Items.Where(item => !item.Deleted).Select(x => x.PtrId).ToList());
            }
            // Passes this list's ID, the same token AddComponents is registered under.
            VMService.ModuleNavigationService.Common.NavigateMapComponent(NavigationContext, _vesselId, _vesselName,  ID, currentComponents, true, false, false, false, VesselModules.NA.GetKeyValue(), false);
        }

        /// <summary>
        /// Set 'Is All Selected' property
        /// </summary>
        public void OnSelectedComponentChanged()
        {
            // Assignment inside the condition: an empty list leaves IsAllSelected false.
            if (_isAllSelected = this.Any())
            {
                // True when every item is either selected or unselectable, unless every counted
                // item is unselectable. For example, three selectable items with two selected
                // gives false; with all three selected, no item fails the check and 3 differs from
                // 0 unselectable, so the result is true. A single remaining unselectable item
                // gives 1 == 1, so the result is false.
                _isAllSelected = !this.Any(x => !(x.IsSelected || !x.IsComponentSelectable) || _displayItemsCount == this.Count(y => !y.IsComponentSelectable));
            }

            RaisePropertyChanged(() => IsAllSelected);

            // This also raises ValueChanged through RaiseCommandChanges.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Select all behavior (IsSeleted property binding on checkbox widget)
        /// </summary>
        private void SelectAllComponent()
        {

            if (Items != null && Items.Any())
            {
                if (IsAllSelected)
                {
                    Items.Where(y => y.IsComponentSelectable && !y.Deleted)?.ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    Items.ToList().ForEach(x => x.IsSelected = false);
                }
            }
            RaiseCommandChanges();
        }

        private void RaiseValueChanged()
        {
            ValueChanged?.Invoke();
        }
        public override void Cleanup()
        {
            // Unregisters with the same token and handler, so messages sent after Cleanup no
            // longer add components to this list.
            Messenger.Default.Unregister<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            if (_unmapComponentCommand != null)
            {
                // Dropped so the getters would build fresh commands if used again.
                _unmapComponentCommand = null;
            }
            if(_mapComponentCommand != null)
            {
                _mapComponentCommand = null;
            }
            base.Cleanup();
        }
        #endregion


        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                // OnSelectedComponentChanged writes the field directly and raises this
                // notification itself.
                _isAllSelected = value;
                RaisePropertyChanged(() => IsAllSelected);
            }
        }

        public int DisplayItemsCount
        {
            get { return _displayItemsCount; }
            set
            {
                // UpdateCount overwrites this on its next recount.
                _displayItemsCount = value;
                RaisePropertyChanged(() => DisplayItemsCount);
            }
        }
    }
}
