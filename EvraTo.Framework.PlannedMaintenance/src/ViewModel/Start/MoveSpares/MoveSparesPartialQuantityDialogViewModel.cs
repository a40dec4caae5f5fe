/*
 * Drives a dialog that moves a chosen set of spares from their current location to another
 * location on the same vessel, with separate new, reconditioned and used transfer counts per
 * spare. Refresh unpacks a parameter dictionary into the vessel, the old location and the spare
 * rows, then rebuilds a location lookup with OnSelectedLocationChanged as its callback, which sets
 * LocationId and the prompt texts. A location picked in the hierarchy dialog comes back through
 * the messenger on this view model's ID token. Save validates the rows and the target, sends one
 * change-location request, and on success broadcasts refresh messages and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Model;
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares
{
    public class MoveSparesPartialQuantityDialogViewModel : BaseNavigationViewModel
    {
        #region private properties

        private string _vesselId;
        /// <summary>
        /// Messenger token from the caller, used after a successful move to tell the opener to
        /// refresh.
        /// </summary>
        private string _parentId;
        private string _vesselName;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Sent as OldLocationId and compared with LocationId so that spares cannot be moved to the
        /// location they already occupy.
        /// </summary>
        private string _oldLocationId;
        private List<string> _spareIds;
        private string _partialSparedMessage;
        private string _partialSparedColumnMessage;
        private bool _isDrawingPositionVisible;
        private bool _isPlatesheetNoVisible;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private LocationLookupControlViewModel _locationLookup;
        private string _locationName;
        private bool _showZeroStockInventory;
        private string _locationId;
        private string _currentLocName;
        private  MoveSparesEditableCollectionViewModel _selectedSparesList;

        #endregion

        #region public properties
        public string PartialSparedMessage
        {
            get { return _partialSparedMessage; }
            set => Set(() => this.PartialSparedMessage, ref _partialSparedMessage, value);
        }

        public string PartialSparedColumnMessage
        {
            get { return _partialSparedColumnMessage; }
            set => Set(() => this.PartialSparedColumnMessage, ref _partialSparedColumnMessage, value);
        }

        public bool IsDrawingPositionVisible
        {
            get { return _isDrawingPositionVisible; }
            set => Set(() => this.IsDrawingPositionVisible, ref _isDrawingPositionVisible, value);
        }

        public bool IsPlatesheetNoVisible
        {
            get { return _isPlatesheetNoVisible; }
            set => Set(() => this.IsPlatesheetNoVisible, ref _isPlatesheetNoVisible, value);
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set => Set(() => this.AdditionalColumns, ref _additionalColumns, value);
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set => Set(() => this.LocationLookup, ref _locationLookup, value);
        }
        public string LocationName
        {
            get { return _locationName; }
            set => Set(() => this.LocationName, ref _locationName, value);
        }

        public bool ShowZeroStockInventory
        {
            get { return _showZeroStockInventory; }
            set => Set(() => this.ShowZeroStockInventory, ref _showZeroStockInventory, value);
        }
        public string LocationId
        {
            get { return _locationId; }
            // Calls AddIsDirty only when the view model is not already dirty; clearing the
            // location to null also goes through this path.
            set
            {
                Set(() => this.LocationId, ref _locationId, value);
                if (!IsDirty)
                {
                    AddIsDirty();
                }
            }
        }

        public string CurrentLocName
        {
            get { return _currentLocName; }
            set => Set(() => this.CurrentLocName, ref _currentLocName, value);
        }

        public  MoveSparesEditableCollectionViewModel SelectedSparesList
        {
            get { return _selectedSparesList; }
            set => Set(() => this.SelectedSparesList, ref _selectedSparesList, value);
        }

        private RelayCommand _openLocationHierarchyCommand;
        public RelayCommand OpenLocationHierarchyCommand
        {
            get
            {
                // Created lazily on first binding; CanOpenLocationHierarchy always returns true,
                // so the button is never disabled.
                return _openLocationHierarchyCommand ?? (_openLocationHierarchyCommand = new RelayCommand(OpenLocationHierarchy, CanOpenLocationHierarchy));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is evaluated again whenever RaiseCommandChanges calls
                // RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _additionalColumnCheckUnchecked;

        public RelayCommand AdditionalColumnCheckUnchecked
        {
            // Bound to the column dropdown's check and uncheck; it has no can-execute, so it
            // always runs.
            get => _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
        }
        #endregion
        /// <summary>
        /// The column list is built before anything else. The registration is keyed on this.ID, the
        /// same value passed as ParentId to the location search dialog, so only that dialog's
        /// selection reaches SetLocationLookup.
        /// </summary>
        public MoveSparesPartialQuantityDialogViewModel() : base("Move Spares to Another Location", "Move Spares to Another Location", (BaseIconViewModel)null)
        {
            InitialiseAdditionalColumns();
            Messenger.Default.Register<VesselInventoryLocationDetailViewModel>(this, this.ID, SetLocationLookup);
        }

        /// <summary>
        /// Expects the keys ParentId, SelectedVessel, OldLocationId, OldLocationName and
        /// SelectedSpares; the dictionary indexer throws KeyNotFoundException if any is absent.
        /// Anything other than a Dictionary&lt;string, object&gt; is ignored.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    _parentId = Convert.ToString(param["ParentId"]);
                    _selectedVessel = param["SelectedVessel"] as UserMenuItem;
                    _oldLocationId = Convert.ToString(param["OldLocationId"]);
                    CurrentLocName = Convert.ToString(param["OldLocationName"]);
                    _vesselName = _selectedVessel?.DisplayText;
                    _vesselId = _selectedVessel.Identifier;
                    List<MoveSpareSearchResponse> selectedSpares = param["SelectedSpares"] as List<MoveSpareSearchResponse>;
                    // With spares, edits to the rows call back into RaiseCommandChanges so that
                    // the Save button re-evaluates. With none, an empty collection is built
                    // without that hook, and Validate later rejects it.
                    if (selectedSpares != null && selectedSpares.Any())
                    {
                        SelectedSparesList =  new MoveSparesEditableCollectionViewModel(NavigationContext, _vesselId, selectedSpares);
                        SelectedSparesList.RaiseExternalChanges = new Action(RaiseCommandChanges);
                        SelectedSparesList.Refresh();
                    }
                    else
                    {
                        SelectedSparesList =  new MoveSparesEditableCollectionViewModel(NavigationContext, _vesselId, null);
                        SelectedSparesList.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes the Save command's enabled state before the base class handles its own
        /// commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Turns the location chosen in the hierarchy dialog into a lookup item, with PltId as
        /// Identifier and Name as Description. A message that arrives before Refresh has built
        /// LocationLookup is dropped.
        /// </summary>
        private void SetLocationLookup(VesselInventoryLocationDetailViewModel selectedLocation)
        {
            if (selectedLocation != null)
            {
                if (_locationLookup != null)
                {
                    LocationLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup() { Identifier = selectedLocation.PltId, Description = selectedLocation.Name });
                }
            }
        }

        private bool CanOpenLocationHierarchy()
        {
            return true;
        }

        private void OpenLocationHierarchy()
        {
            VMService.ModuleNavigationService.Common.NavigateSearchLocationDialog(NavigationContext, GetLocationExplorerParameters());
        }

        /// <summary>
        /// ParentId carries this view model's ID, the token the constructor registered, so the
        /// search dialog can address its reply here.
        /// </summary>
        private Dictionary<string, object> GetLocationExplorerParameters()
        {
            var locationParameter = new Dictionary<string, object>
            {
                { "VesselId", _vesselId },
                { "ParentId", ID },
                { "VesselName", _vesselName }
            };

            return locationParameter;
        }

        /// <summary>
        /// Called by the location lookup. A null selection, or one without an entity, clears the
        /// location and turns off ShowZeroStockInventory. For example, picking "Store B" while
        /// CurrentLocName is "Store A" yields the prompt to transfer from Old Location "Store A" to
        /// New Location "Store B" and the column header "TRANSFER QTY TO STORE B".
        /// </summary>
        private void OnSelectedLocationChanged(BaseScrollItem<Lookup> selectedLocation)
        {
            if(selectedLocation!=null && selectedLocation.Entity != null)
            {
                LocationId = selectedLocation.Entity.Identifier;
                LocationName = selectedLocation.Entity.Description;
            }
            else
            {
                LocationId = null;
                LocationName = null;
                ShowZeroStockInventory = false;
            }
            PartialSparedMessage = "Enter the quantity to transfer from Old Location \"" + CurrentLocName + "\" to New Location \"" + LocationName + "\"";
            PartialSparedColumnMessage = "TRANSFER QTY TO " + (!string.IsNullOrWhiteSpace(LocationName) ? LocationName.ToUpper() : "NEW LOCATION");
            RaiseCommandChanges();
        }
        /// <summary>
        /// Save is enabled only while the navigation context reports unsaved changes; with no
        /// context it stays disabled.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Uses the non-short-circuit &amp; so that every row's Validate runs and shows its own
        /// errors even after an earlier row fails. Several warnings can appear in one pass, for
        /// example both "At least one part detail required." and "Select New Location".
        /// </summary>
        public override bool Validate()
        {
            bool isValid = base.Validate();
            if (SelectedSparesList != null && SelectedSparesList.Any())
            {
                SelectedSparesList.ToList().ForEach(x =>
                {
                    isValid = x.Validate() & isValid;
                });

            }
            else if (SelectedSparesList == null || !SelectedSparesList.Any())
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one part detail required.");
            }

            if (string.IsNullOrWhiteSpace(this.LocationId))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select New Location");
            }
            else if (!string.IsNullOrWhiteSpace(this.LocationId) && this._oldLocationId == this.LocationId)
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Spares is already mapped to this location.");
            }
            return isValid;
        }

        /// <summary>
        /// The returned task is kept in a local and never awaited, so Save returns at once while
        /// the request runs.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                var moveSpare = ChangeSparesLocation();
            }
        }

        /// <summary>
        /// Releases any earlier cancellation token before creating one for this call. A cancelled
        /// request is swallowed and leaves result null, so nothing after the try block runs. The
        /// busy indicator is removed in finally whether the call succeeds, is cancelled or throws.
        /// </summary>
        private async Task ChangeSparesLocation()
        {
            AddIsBusy();
            UpdateResponse<bool> result = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.ChangeSpareLocation(GetMoveSpareRequest(), token);
            }
            catch (OperationCanceledException)
            {
                //It is Ok
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Spares moved to new location successfully.");
                // Sends true on the caller's token and on the manage-location refresh token, then
                // closes the dialog; on a failed result the dialog stays open with no message from
                // this method.
                Messenger.Default.Send<bool>(true, _parentId);
                Messenger.Default.Send<bool>(true, "RefreshManageLocationViewToken");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Builds the request from the current LocationId, the old location captured in
        /// ExtractParameters and the vessel id.
        /// </summary>
        private MoveSpareRequest GetMoveSpareRequest()
        {
            MoveSpareRequest moveSpare = new MoveSpareRequest()
            {
                VesselId = _vesselId,
                NewLocationId = LocationId,
                OldLocationId = _oldLocationId,
                MoveSpareList = GetMoveSpareList(),
            };
            return moveSpare;
        }

        /// <summary>
        /// Maps each row's three transfer counts and its VivId to one request item. The result is
        /// an empty list when there are no rows, though Validate blocks saving in that case.
        /// </summary>
        private List<MoveSpareListRequest> GetMoveSpareList()
        {
            List<MoveSpareListRequest> selectedSpares = new List<MoveSpareListRequest>();
            if (SelectedSparesList != null && SelectedSparesList.Any())
            {
                SelectedSparesList.ToList().ForEach(x =>
                {
                    selectedSpares.Add(new MoveSpareListRequest()
                    {
                        NewStockCount = x.NewTransferCount,
                        ReconditionedStockCount = x.ReconditionedTransferCount,
                        UsedStockCount = x.UsedTransferCount,
                        VivId = x.VivId,
                    });
                });
            }
            return selectedSpares;
        }
        /// <summary>
        /// A null parameter keeps the previous vessel, location and spares. Any existing lookup is
        /// reset and cleaned up before a new one is built for the current _vesselId, so each
        /// refresh starts with an empty location selection.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                ExtractParameters(parameter);
            }
            if (LocationLookup != null)
            {
                LocationLookup.Reset();
                LocationLookup.Cleanup();
                LocationLookup = null;
            }
            LocationLookup = new LocationLookupControlViewModel(NavigationContext, _vesselId, OnSelectedLocationChanged);
            
            // Before a location is chosen LocationName is null, so the prompt ends with New
            // Location "" and the header reads "TRANSFER QTY TO NEW LOCATION". Here the name is
            // not upper-cased, unlike in OnSelectedLocationChanged.
            PartialSparedMessage = "Enter the quantity to transfer from Old Location \"" + CurrentLocName + "\" to New Location \"" + LocationName + "\"";
            PartialSparedColumnMessage = "TRANSFER QTY TO " + (!string.IsNullOrWhiteSpace(LocationName) ? LocationName : "NEW LOCATION");
        }
        /// <summary>
        /// Counts the checked columns for the dropdown's summary and maps each identifier to its
        /// visibility flag. For example, with only "Drawing Position" checked, SelectedItemCount is
        /// 1, IsDrawingPositionVisible is true and IsPlatesheetNoVisible is false.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                // Iterates over a ToList snapshot; identifiers that match neither case are
                // ignored.
                foreach (var additionalColumn in AdditionalColumns.ToList())
                {
                    switch (additionalColumn.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            IsPlatesheetNoVisible = additionalColumn.IsSelected;
                            break;
                        case "Drawing Position":
                            IsDrawingPositionVisible = additionalColumn.IsSelected;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when no column list exists yet. Each Identifier equals its Description and
        /// must match the case labels in SetSelectedColumnsNumber exactly, or its checkbox will
        /// toggle nothing.
        /// </summary>
        private void InitialiseAdditionalColumns()
        {
            if (_additionalColumns == null)
            {
                List<Lookup> collection = new List<Lookup>()
                {
                    new Lookup() { Description = "Plate/Sheet No.", Identifier = "Plate/Sheet No." },
                    new Lookup() { Description = "Drawing Position", Identifier = "Drawing Position" }
                };
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext, collection.Select(c => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = c }));
            }
        }

        /// <summary>
        /// Unregisters with the same token and handler used in the constructor, then cleans up and
        /// drops the lookup and the spares collection before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<VesselInventoryLocationDetailViewModel>(this, this.ID, SetLocationLookup);
            if (LocationLookup != null)
            {
                LocationLookup.Reset();
                LocationLookup.Cleanup();
                LocationLookup = null;
            }
            if (_spareIds != null)
            {
                _spareIds.Clear();
                _spareIds = null;
            }

            if (SelectedSparesList != null)
            {
                SelectedSparesList.Cleanup();
                SelectedSparesList = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            _openLocationHierarchyCommand = null;
            base.Cleanup();
        }
    }
}
