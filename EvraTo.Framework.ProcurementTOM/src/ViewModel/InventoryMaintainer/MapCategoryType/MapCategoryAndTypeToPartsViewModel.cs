/*
 * Lets the user give one category and/or type to a set of parts chosen by the caller, then saves
 * that mapping in one service call. RefreshAsync reads an inventory id list and a refresh callback
 * from a dictionary parameter, loads the part details and subscribes to Closed. Initialise builds
 * the two lookups, whose selection callbacks mark the screen dirty and re-check the save command;
 * that command is enabled only while the screen is dirty. On success, Save clears the dirty state,
 * closes the screen and runs the callback. Cleanup releases the parts, the lookups and the
 * callback, and unsubscribes from Closed.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using Telerik.Windows.Controls;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.InventoryMaintainer.MapCategoryType
{
    public class MapCategoryAndTypeToPartsViewModel : BaseNavigationViewModel
    {
        #region Private Properties
        /// <summary>
        /// Set from the "Action" entry in RefreshAsync and run only after a successful save, so the
        /// caller can reload its own parts.
        /// </summary>
        private Action _refreshParts = null;
        /// <summary>
        /// Filled only by GetPartsDataAsync when the service returns at least one part; Save builds
        /// one request per item.
        /// </summary>
        private SpecialisedObservableCollection<PTOMPartDetailsViewModel> _selectedInventoryList = null;
        /// <summary>
        /// Only cleared and released in Cleanup; RefreshAsync keeps the id list it receives in a
        /// local variable instead.
        /// </summary>
        private List<string> _inventoryList = null;
        private TOMCategoryLookupControlViewModel _categoryLookup = null;
        private TOMTypeLookupControlViewModel _typeLookup = null;
        #endregion

        #region Public Properties
        public SpecialisedObservableCollection<PTOMPartDetailsViewModel> SelectedInventoryList
        {
            get { return _selectedInventoryList; }
            set { Set(() => SelectedInventoryList, ref _selectedInventoryList, value); }
        }
        public List<string> InventoryList
        {
            get { return _inventoryList; }
            set { Set(() => InventoryList, ref _inventoryList, value); }
        }
        public TOMCategoryLookupControlViewModel CategoryLookup
        {
            get { return _categoryLookup; }
            set { Set(() => CategoryLookup, ref _categoryLookup, value); }
        }
        public TOMTypeLookupControlViewModel TypeLookup
        {
            get { return _typeLookup; }
            set { Set(() => TypeLookup, ref _typeLookup, value); }
        }
        /// <summary>
        /// Starts true, so Save's check that a category or type is chosen applies until the user
        /// turns the lock off.
        /// </summary>
        private bool _isLock = true;
        public bool IsLock
        {
            get { return _isLock; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // value neither dirties the screen nor clears the selections.
                if (Set(() => IsLock, ref _isLock, value))
                {
                    this.AddIsDirty();
                    RaiseCommandChanges();
                    // Turning the lock off clears both lookups, so a later save sends null
                    // CategoryId and TypeId for every part. This setter dereferences both lookups,
                    // so it needs Initialise to have run first.
                    if (!value)
                    {
                        CategoryLookup.SelectedItem = null;
                        TypeLookup.SelectedItem = null;
                    }
                }
            }
        }
        private RelayCommand _saveCommand = null;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; CanSave only reads IsDirty, so RaiseCommandChanges must
                // follow every dirty-state change for the button to update.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        public MapCategoryAndTypeToPartsViewModel()
            : base("Map", "Map Category Type", null)
        {
        }

        #region Event Method
        /// <summary>
        /// Event raised while selecting a type on the lookup
        /// </summary>
        /// <param name="selectedItem">Selected type</param>
        private void TypeLookup_SelectedItemChanged(PTOMTypeDetailViewModel selectedItem)
        {
            // Any selection change, including clearing the selection, marks the screen dirty and
            // re-evaluates whether Save can run.
            if (TypeLookup != null)
            {
                this.AddIsDirty();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Event raised while selecting a category on the lookup
        /// </summary>
        /// <param name="selectedItem">Selected category</param>
        private void CategoryLookup_SelectedItemChanged(PtomcategoryDetailMainViewModel selectedItem)
        {
            if (CategoryLookup != null)
            {
                this.AddIsDirty();
                RaiseCommandChanges();
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Asynchronus method /to get Parts Detail
        /// </summary>
        /// <param name="inventoryIdList">List of Inventory Id</param>
        /// <returns>Task</returns>
        private async Task GetPartsDataAsync(List<string> inventoryIdList)
        {
            List<PTOMPartDetails> parts = null;
            // Marks the screen busy, which makes CanClose refuse to close it; the finally block
            // removes the flag even when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                parts = await VMService.DataService.PurchasingDataserviceAPI.GetPTOMPartListById
                    (inventoryIdList, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A cancelled call leaves parts null, and an empty result is ignored too, so the
            // existing list (null on first load) stays and Save later shows the failure alert.
            if (parts != null && parts.Any())
            {
                SelectedInventoryList = new SpecialisedObservableCollection<PTOMPartDetailsViewModel>
                    (parts.Select(x => new PTOMPartDetailsViewModel(x, NavigationContext)));
            }
        }
        /// <summary>
        /// Save part category and type data
        /// </summary>
        private async void Save()
        {
            // With the lock on and neither lookup selected, the save is refused. For example, lock
            // on, a category chosen and no type passes this check, and TypeId is then sent as
            // null.
            if(IsLock && CategoryLookup != null && CategoryLookup.SelectedItem == null &&
                TypeLookup != null && TypeLookup.SelectedItem == null)
            {
                VMService.DialogService.Alert("To lock the mapping on the selected part(s), select either category or type.");
                return;
            }
            bool result = false;
            List<PTOMVesselInventoryEquipmentMain> parts = new List<PTOMVesselInventoryEquipmentMain>();
            if(SelectedInventoryList != null && SelectedInventoryList.Any())
            {
                foreach(PTOMPartDetailsViewModel item in SelectedInventoryList)
                {
                    // Every part gets the same CategoryId and TypeId from the current selections;
                    // only VaiId and TimId come from each loaded entity.
                    parts.Add(new PTOMVesselInventoryEquipmentMain 
                    { 
                        CategoryId = CategoryLookup.SelectedItem == null ? null : CategoryLookup.SelectedItem.CatId,
                        TypeId = TypeLookup.SelectedItem == null ? null: TypeLookup.SelectedItem.TypeId, 
                        VaiId = item.Entity.VaiId, 
                        TimId = item.Entity.TimId 
                    });
                }
            }
            if(parts.Any())
            {
                // Releases the previous token before a new one is created for the save call.
                ReleaseCurrentCancelationToken();
                try
                {
                    // Sends all parts in one call; a false result shows the error alert and leaves
                    // the screen open and dirty.
                    result = await VMService.DataService.PurchasingDataserviceAPI.SavePTOMPartTypeAndCategory
                       (parts, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { return; }
                // A cancelled save returns here, so nothing is shown, the dirty state stays
                // and the screen stays open for another try.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Part(s) updated successfully.");
                    // The dirty flag is cleared first, then the screen is closed, then the
                    // caller's callback runs.
                    this.ClearIsDirty();
                    CloseAfterSave();
                    if (_refreshParts != null)
                    {
                        _refreshParts();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Part(s) update failed.");
                }
            }
            else
            {
                // This failure alert appears when no parts were loaded to build requests
                // from; a save call that returns false is reported above.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Part(s) update failed.");
            }
        }
        /// <summary>
        /// Check is command can be executed
        /// </summary>
        /// <returns>True or false</returns>
        private bool CanSave()
        {
            // The screen starts clean, so Save stays disabled until a lookup selection or a lock
            // change calls AddIsDirty.
            return IsDirty;
        }
        /// <summary>
        /// Clears the dirty state when the view is closed
        /// </summary>
        /// <param name="sender">The object that triggers the event</param>
        /// <param name="e">Event Arguments</param>
        private void MapCategoryTypeViewModel_Closed(object sender, EventArgs e)
        {
            // Closing the view drops any unsaved-change state.
            ClearIsDirty();
        }
        #endregion

        /// <summary>
        /// Initialise Method
        /// </summary>
        protected override void Initialise()
        {
            // Both lookups have to exist before the IsLock setter or Save run, because both
            // dereference them without checking for null in every path.
            CategoryLookup = new TOMCategoryLookupControlViewModel(NavigationContext, CategoryLookup_SelectedItemChanged,null,3);
            TypeLookup = new TOMTypeLookupControlViewModel(NavigationContext, TypeLookup_SelectedItemChanged,true);
            base.Initialise();
        }

        /// <summary>
        /// As per MVVM Framework Suggestion, the method need to update the models bind with commands,
        /// Other load data method to fetch more inner info about a selected item.
        /// </summary>
        /// <param name="parameter">object navigation parameter</param>
        /// <returns>Task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // The parameter is expected to be a Dictionary<string, object> with an "Inventories"
            // entry holding a List<string> of ids and an "Action" entry holding an Action.
            if (parameter != null)
            {
                //Parameter not null repopulate the data with parameter value.
                var items = parameter as Dictionary<string, object>;
                var inventoryList = items["Inventories"] as List<string>;
                _refreshParts = (Action)items["Action"];
                await GetPartsDataAsync(inventoryList);
            }
            // Subscribes to Closed whether or not a parameter was supplied; Cleanup removes the
            // handler.
            this.Closed += MapCategoryTypeViewModel_Closed;
        }
        /// <summary>
        /// Can Close Command, Implementation of ViewModelBase property
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is refused while a load is in progress.
            return !(IsBusy);
        }
        /// <summary>
        /// Raise Command Changes event
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so until it is first accessed there is nothing to
            // notify.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Overrided Method For Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedInventoryList != null)
            {
                // Each part view model is cleaned up first, then the collection itself is cleaned,
                // emptied and dropped.
                SelectedInventoryList.ToList().ForEach(x => x.Cleanup());
                SelectedInventoryList.Cleanup();
                SelectedInventoryList.Clear();
                SelectedInventoryList = null;
            }
            if (InventoryList != null)
            {
                InventoryList.Clear();
                InventoryList = null;
            }
            if (CategoryLookup != null)
            {
                CategoryLookup.Cleanup();
                CategoryLookup = null;
            }
            if (TypeLookup != null)
            {
                TypeLookup.Cleanup();
                TypeLookup = null;
            }
            if(_refreshParts != null)
            {
                _refreshParts = null;
            }
            // Dropping the command means the next SaveCommand access creates a fresh one.
            _saveCommand = null;
            this.Closed -= MapCategoryTypeViewModel_Closed;
            base.Cleanup();
        }
    }
}
