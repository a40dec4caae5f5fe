/*
 * Provides a search screen for picking inventory items to add to a location. Refresh reads the
 * vessel, parent, location and previously edited inventories from the navigation parameter
 * dictionary, then builds the result collection and the component lookup. Edits to the search
 * fields and the lookup re-evaluate the commands through RaiseCommandChanges. SearchInventory
 * resets the collection and issues one request, and each change to the collection copies stock
 * figures back from the inventories that were passed in. AddInventory sends the selected entities
 * through the default Messenger with the parent id as token and then closes. InventoryDetails and
 * ComponentNameLookup exist only after Refresh has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdate
{
    public class AddInventoryStockSearchViewModel : BaseNavigationViewModel
    {
        #region Field

        /// <summary>
        /// Vessel id from the navigation parameter; it is passed to the result collection, the
        /// component lookup and each search request.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Inventories already edited by the caller; their stock and comment values are copied onto
        /// search results that match by VivId and PltId.
        /// </summary>
        private List<InventoryDetailResponseViewModel> _existingInventories;
        /// <summary>
        /// Messenger token under which AddInventory sends the selected inventories.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Location id taken from the AddPartToLocationId entry of the navigation parameter.
        /// </summary>
        private string _locationId;
        private InventoryDetailsEditableCollection _inventoryDetails;
        private string _partName;
        private string _makersReference;
        private string _drawingPosition;
        private string _plateSheetNumber;
        private ComponentLookupControlViewModel _componentNameLookup;
        private string _componentId;
        private bool _showChildComponentInventories;
        private RelayCommand _searchInventoryCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _addInventoryCommand;

        #endregion Field

        #region Properties

        /// <summary>
        /// Search Result Collection
        /// </summary>
        public InventoryDetailsEditableCollection InventoryDetails
        {
            get { return _inventoryDetails; }
            set { Set(() => InventoryDetails, ref _inventoryDetails, value); }
        }

        /// <summary>
        /// Part Name
        /// </summary>
        public string PartName
        {
            get { return _partName; }
            set
            {
                // Set returns true only when the value actually changed, so the commands'
                // CanExecute is re-evaluated only on real edits.
                if (Set(() => PartName, ref _partName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Makers Reference
        /// </summary>
        public string MakersReference
        {
            get { return _makersReference; }
            set
            {
                if (Set(() => MakersReference, ref _makersReference, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Drawing Position
        /// </summary>
        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set
            {
                if (Set(() => DrawingPosition, ref _drawingPosition, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Plate Sheet Number
        /// </summary>
        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set
            {
                if (Set(() => PlateSheetNumber, ref _plateSheetNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get { return _componentNameLookup; }
            set
            {
                if (Set(() => ComponentNameLookup, ref _componentNameLookup, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Set by OnSelectedComponentChanged; this setter raises no command changes, so that
        /// handler calls RaiseCommandChanges itself.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        /// <summary>
        /// When true, the search also sends ComponentId as ParentPtrId; it is cleared whenever the
        /// component selection is removed.
        /// </summary>
        public bool ShowChildComponentInventories
        {
            get { return _showChildComponentInventories; }
            set { Set(() => ShowChildComponentInventories, ref _showChildComponentInventories, value); }
        }

        /// <summary>
        /// Each command is created on first access and cached in its field; Cleanup nulls the
        /// fields.
        /// </summary>
        public RelayCommand SearchInventoryCommand
        {
            get
            {
                return _searchInventoryCommand ??
                  (_searchInventoryCommand = new RelayCommand(SearchInventory, CanSearchInventory));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ??
                  (_clearCommand = new RelayCommand(ClearData));
            }
        }

        public RelayCommand AddInventoryCommand
        {
            get
            {
                return _addInventoryCommand ??
                  (_addInventoryCommand = new RelayCommand(AddInventory, CanAdd));
            }
        }

        #endregion Properties

        #region Constructor
        public AddInventoryStockSearchViewModel()
            : base("Add Part to Location", "Add Part to Location", null)
        {
            // Outside design mode nothing is built here; the collection and lookup are created in
            // Refresh.
            if (IsInDesignMode)
            {
                InventoryDetails = new InventoryDetailsEditableCollection();
            }
        }
        #endregion Constructor

        #region Life Cycle and Navigation Methods
        protected override void Refresh(object parameter)
        {
            // A null or empty parameter keeps the previous field values; otherwise each absent key
            // sets its field to null.
            var response = parameter as Dictionary<string, object>;
            if (response != null && response.Any())
            {
                _vesselId = response.ContainsKey(ViewModelConstants.VesselId) ? Convert.ToString(response[ViewModelConstants.VesselId]) : null;
                _existingInventories = response.ContainsKey(ViewModelConstants.SelectedSpare) ? response[ViewModelConstants.SelectedSpare] as List<InventoryDetailResponseViewModel>: null;
                _parentId = response.ContainsKey(ViewModelConstants.ParentId) ? Convert.ToString(response[ViewModelConstants.ParentId]) : null;
                _locationId = response.ContainsKey(ViewModelConstants.AddPartToLocationId) ? Convert.ToString(response[ViewModelConstants.AddPartToLocationId]) : null;
            }

            // A new collection is built on every Refresh, so the handlers below attach to the
            // fresh instance.
            InventoryDetails = new InventoryDetailsEditableCollection(NavigationContext, _vesselId);
            // CanAdd depends on which items are selected, so the commands are re-checked whenever
            // the collection reports property changes.
            InventoryDetails.PropertiesChanged += RaiseCommandChanges;
            // After each collection change, such as a search filling in results, values from the
            // inventories passed in as SelectedSpare are copied back onto matching rows.
            InventoryDetails.CollectionChanged += (object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs) =>
            {
                if (_existingInventories != null && _existingInventories.Any())
                {
                   SetUpdatedInventoryStock();
                }
            };

            // The lookup starts with an empty ComponentDetail, reports selections to
            // OnSelectedComponentChanged and has search-by-type switched off.
            ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, _vesselId, new ComponentDetail(), OnSelectedComponentChanged)
            {
                EnableSearchByTypeDropdown = false
            };
        }

        /// <summary>
        /// Each getter creates its command on demand, so this re-evaluates CanExecute for all three
        /// commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchInventoryCommand != null)
            {
                SearchInventoryCommand.RaiseCanExecuteChanged();
            }

            if (AddInventoryCommand != null)
            {
                AddInventoryCommand.RaiseCanExecuteChanged();
            }

            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A null selection, or an item with no entity, clears both ComponentId and the
        /// child-inventory option, since a search would then send no ParentPtrId anyway.
        /// </summary>
        private void OnSelectedComponentChanged(BaseScrollItem<ComponentDetail> selectedComponent)
        {
            if (selectedComponent != null && selectedComponent.Entity != null)
            {
                ComponentId = selectedComponent.Entity.ComponentId;
            }
            else
            {
                ComponentId = null;
                ShowChildComponentInventories = false;
            }

            RaiseCommandChanges();
        }
        #endregion Life Cycle and Navigation Methods

        #region SearchInventory Method
        /// <summary>
        /// Enabled when any of component, part name, maker's reference or drawing position is
        /// non-blank, or when a plate sheet number is given. Example: with all fields blank except
        /// PlateSheetNumber = "A1", the expression is !(true) || true, which gives true; with every
        /// field blank it gives false.
        /// </summary>
        private bool CanSearchInventory()
        {
            return !(string.IsNullOrWhiteSpace(ComponentId) && 
                string.IsNullOrWhiteSpace(PartName) && 
                string.IsNullOrWhiteSpace(MakersReference) && 
                string.IsNullOrWhiteSpace(DrawingPosition)) || 
                !string.IsNullOrWhiteSpace(PlateSheetNumber);
        }

        private void SearchInventory()
        {
            // ShowZeroStockInventory and FromAddPartToLocation are always true here. ParentPtrId
            // repeats ComponentId only when ShowChildComponentInventories is set: component C1
            // with the option on sends PtrId = C1 and ParentPtrId = C1, and with it off
            // ParentPtrId = null.
            var searchRequest = new InventoryDetailRequest
            {
                VesId = _vesselId,
                PartName = PartName,
                MakersReference = MakersReference,
                DrawingPosition = DrawingPosition,
                PlateSheetNumber = PlateSheetNumber,
                ShowZeroStockInventory = true,
                FromAddPartToLocation = true,
                PtrId = ComponentId,
                ParentPtrId = ShowChildComponentInventories ? ComponentId : null
            };

            if (InventoryDetails != null)
            {
                // Reset runs before the search so rows from the previous query do not remain; the
                // CollectionChanged handler then re-applies the existing stock values.
                InventoryDetails.Reset();
                InventoryDetails.SearchInventory(searchRequest);
            }
        }
        #endregion SearchInventory Method

        #region ClearData Method
        private void ClearData()
        {
            // Each text setter raises command changes when its value actually changes.
            PartName = string.Empty;
            MakersReference = string.Empty;
            PlateSheetNumber = string.Empty;
            DrawingPosition = string.Empty;
            ComponentNameLookup.SelectedItem = null;
            ShowChildComponentInventories = false;
        }

        #endregion ClearData Method

        #region AddInventory Method
        /// <summary>
        /// Add is enabled only while at least one result row is selected.
        /// </summary>
        private bool CanAdd()
        {
            return InventoryDetails != null && InventoryDetails.Any(x => x.IsSelected);
        }

        private void AddInventory()
        {
            // This repeats the CanAdd check for direct calls; when nothing is selected the view
            // stays open.
            if (InventoryDetails != null && InventoryDetails.Any(x => x.IsSelected))
            {
                // Only the Entity of each selected row is sent, not the row wrappers.
                var inventories = InventoryDetails.Where(x => x.IsSelected).Select(y => y.Entity).ToList();
                if (inventories != null)
                {
                    // Only recipients registered for this list type with the _parentId token
                    // receive the message.
                    Messenger.Default.Send(inventories, _parentId);
                }

                // Closing happens after the message is sent, and only when at least one row was
                // selected.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Matches each result to a passed-in inventory by both VivId and PltId, and the first
        /// match wins. Rows with no match keep their values from the search. Stock quantities and
        /// AdjustComment are copied onto the entity, while MlaIdComment and the read-only and
        /// required flags are copied onto the row itself.
        /// </summary>
        private void SetUpdatedInventoryStock()
        {
            if (InventoryDetails != null && InventoryDetails.Any())
            {
                foreach (var inventory in InventoryDetails)
                {
                    var existingInventory = _existingInventories.Where(x => x.VivId == inventory.VivId && inventory.PltId == x.PltId).FirstOrDefault();
                    if (existingInventory != null)
                    {
                        inventory.Entity.NewInventoryStock = existingInventory.NewInventoryStock;
                        inventory.Entity.ReconditionedInventoryStock = existingInventory.ReconditionedInventoryStock;
                        inventory.Entity.UsedInventoryStock = existingInventory.UsedInventoryStock;
                        inventory.Entity.TotalLocationStock = existingInventory.TotalLocationStock;
                        inventory.Entity.AdjustComment = existingInventory.AdjustComment;
                        inventory.MlaIdComment = existingInventory.MlaIdComment;
                        inventory.IsCommentsReadOnly = existingInventory.IsCommentsReadOnly;
                        inventory.IsCommentsRequired = existingInventory.IsCommentsRequired;
                    }
                }
            }

            // This runs even when nothing was copied, so Add's availability follows the collection
            // after every change.
            RaiseCommandChanges();
        }
        #endregion AddInventory Method

        #region Cleanup Method
        public override void Cleanup()
        {
            // The list is cleared in place before the reference is dropped, so the list the caller
            // passed as SelectedSpare is emptied too.
            if (_existingInventories != null)
            {
                _existingInventories.Clear();
                _existingInventories = null;
            }

            // The collection, like the lookup below, gets Reset then Cleanup before it is nulled;
            // base.Cleanup runs last.
            if (InventoryDetails != null)
            {
                InventoryDetails.Reset();
                InventoryDetails.Cleanup();
                InventoryDetails = null;
            }

            if (_searchInventoryCommand != null)
            {
                _searchInventoryCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            if (_addInventoryCommand != null)
            {
                _addInventoryCommand = null;
            }

            if (ComponentNameLookup != null)
            {
                ComponentNameLookup.Reset();
                ComponentNameLookup.Cleanup();
                ComponentNameLookup = null;
            }

            base.Cleanup();
        }
        #endregion Cleanup Method
    }
}
