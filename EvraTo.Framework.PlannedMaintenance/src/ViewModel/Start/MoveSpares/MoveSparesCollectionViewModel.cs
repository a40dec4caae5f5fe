/*
 * Shows a paged, scrollable list of the spares held at one storage location, filtered by
 * criticality, part name, drawing position, plate sheet number and maker reference, from which the
 * user picks spares to move. The host sets the location through RefreshList(locationId,
 * locationGroupId, locationName), which stores it and reloads. Search reloads only while a
 * location is set and otherwise shows an alert. Each page load builds a request from the current
 * filter fields and location, calls the vessel inventory service, and wraps every returned row as
 * a selectable item whose selection change re-evaluates the move command. Moving opens a
 * partial-quantity dialog with the parent id, vessel, old location and the selected raw entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Spare = EvraTo.Framework.Common.Module.ViewModelBase.MoveSpareSearchResponseViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares
{
    public class MoveSparesCollectionViewModel : BaseScrollCollection<Spare>
    {
        #region Properties

        /// <summary>
        /// Location fields are written only by RefreshList; ResetList clears the id and name but
        /// leaves the group id as it was.
        /// </summary>
        private string _locationId;
        private string _locationName;
        private string _parentId;
        private string _locationGroupId;
        private string _vesselId;
        /// <summary>
        /// Built once by InitDropDowns from every SpareCriticality value, then released and nulled
        /// in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<SpareCriticality> _criticality;
        private SpareCriticality _selectedCriticality;
        private string _partName;
        private string _drawingPosition;
        private string _plateSheetNo;
        private string _makerReferenceNo;
        private UserMenuItem _selectedVessel;

        private RelayCommand _searchCommand;
        private RelayCommand _clearSearchCommand;
        private RelayCommand _moveSparesCommand;

        /// <summary>
        /// Receives a list copy of the selected items each time the base reports a selection
        /// change; Cleanup sets it to null so the subscriber is no longer referenced.
        /// </summary>
        public Action<List<Spare>> OnSelectedItemsChange;

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public SpecialisedObservableCollection<SpareCriticality> Criticality
        {
            get { return _criticality; }
            set { Set(() => Criticality, ref _criticality, value); }
        }

        public SpareCriticality SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                Set(() => SelectedCriticality, ref _selectedCriticality, value);
            }
        }

        public string PartName
        {
            get { return _partName; }
            set { Set(() => PartName, ref _partName, value); }
        }

        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set { Set(() => DrawingPosition, ref _drawingPosition, value); }
        }

        public string PlateSheetNo
        {
            get { return _plateSheetNo; }
            set { Set(() => PlateSheetNo, ref _plateSheetNo, value); }
        }

        public string MakerReferenceNo
        {
            get { return _makerReferenceNo; }
            set { Set(() => MakerReferenceNo, ref _makerReferenceNo, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>
        /// Commands are created on first read of the property; RaiseCommandChanges checks the
        /// backing field so it never creates the move command just to notify it.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        public RelayCommand ClearSearchCommand => _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch, CanClearSearch));
        public RelayCommand MoveSparesCommand => _moveSparesCommand ?? (_moveSparesCommand = new RelayCommand(MoveSpares, CanMoveSpares));

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Criticality choices are filled before the default is set, so the default "All" is always
        /// one of the listed values.
        /// </summary>
        public MoveSparesCollectionViewModel(INavigationContext context, string parentId, UserMenuItem selectedVessel) : base(context, false)
        {
            // Parent id and vessel are kept as given and passed on unchanged when the move dialog
            // is opened.
            _parentId = parentId;
            _selectedVessel = selectedVessel;
            InitDropDowns();
            SetDefaultSelectedCriticality();
        }

        public MoveSparesCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // The parameterless constructor only fills a single sample row when running in a
            // designer; at run time the list starts empty.
            if (IsInDesignMode)
            {
                Add(new Spare(new MoveSpareSearchResponse
                {
                    ComponentName = "Main Engine 1",
                    DrawingPosition = "Positon",
                    IsCertificateRequired = true,
                    IsCritical = true,
                    IsDangerousGoods = true,
                    LocationId = "",
                    MakerReference = "REF112",
                    MappedComponentCount = 10,
                    MeasurementUnitId = "Pieces",
                    PlateSheetNumber = "1134",
                    VivName = "O-Ring"

                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        #endregion Constructors

        protected override async Task<ScrollResult<List<Spare>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Move is re-evaluated before loading, and the busy counter is raised here and lowered
            // in the finally block, so it stays balanced on success, cancellation or a thrown
            // error.
            RaiseCommandChanges();
            AddIsBusy();

            PagedResponse<List<MoveSpareSearchResponse>> result = null;

            try
            {
                var corePagedRequest = new CorePagedRequest<MoveSpareSearchRequest>(request, GetSpareSearchRequest());
                // A cancelled load is swallowed and leaves result null, which falls through to the
                // empty result below; any other exception propagates once the busy flag is
                // cleared.
                result = await VMService.DataService.VesselServiceCoreAPI.GetInventoryForLocation(corePagedRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Both a null response and a null Result give an empty page rather than an error.
            if (result != null && result.Result != null)
            {
                // Hooking SelectionChanged to RaiseCommandChanges makes ticking or unticking any
                // row enable or disable Move at once.
                var data = result.Result.Select(x => new Spare(x, NavigationContext)
                {
                    SelectionChanged = RaiseCommandChanges
                }).ToList();

                // Paging figures come straight from the server response, not from the request that
                // was sent.
                return new ScrollResult<List<Spare>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<Spare>>.EmptyResult();
        }
        protected override void OnSelectedItemsChanged(IEnumerable<Spare> items)
        {
            OnSelectedItemsChange?.Invoke(items.ToList());
            base.OnSelectedItemsChanged(items);
        }

        #region Command Implementation

        private void RaiseCommandChanges()
        {
            // Checking the field rather than the property avoids creating the command only to
            // raise its change notification.
            if (_moveSparesCommand != null)
            {
                MoveSparesCommand.RaiseCanExecuteChanged();
            }
        }
        private bool CanMoveSpares()
        {
            // Enabled only while at least one loaded item is selected; a null or empty list
            // disables Move.
            return Items != null && Items.Any(spare => spare.IsSelected);
        }

        private void MoveSpares()
        {
            // Without a vessel the command does nothing and shows no message.
            if(_selectedVessel != null) 
            {
                // OldLocationId and OldLocationName come from the last RefreshList call, so they
                // describe the location whose spares are listed.
                var parameters = new Dictionary<string, object>
                {
                    { "ParentId", _parentId },
                    { "SelectedVessel", _selectedVessel},
                    { "OldLocationId", _locationId },
                    { "OldLocationName", _locationName },
                    { "SelectedSpares", GetSelectedSpares() }
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateMoveSparesPartialQuantityDialogView(NavigationContext, parameters);
            }
        }
        /// <summary>
        /// Returns the VivId of each selected item, or an empty list when nothing is loaded or
        /// selected.
        /// </summary>
        private List<string> GetSpareIds()
        {
            var spareIds = new List<string>();

            if (Items != null && Items.Any(spare => spare.IsSelected))
            {
                Items.Where(spare => spare.IsSelected).ToList().ForEach(spare => spareIds.Add(spare.VivId));
            }

            return spareIds;
        }
        private List<MoveSpareSearchResponse> GetSelectedSpares()
        {
            var data = new List<MoveSpareSearchResponse>();

            if (Items != null && Items.Any(spare => spare.IsSelected))
            {
                // Passes the underlying response entities, not the row view models, so the dialog
                // gets plain data.
                data.AddRange(Items.Where(spare => spare.IsSelected).Select(y => y.Entity));
            }

            return data;
        }
        private void InitDropDowns()
        {
            // Guarded so repeated calls do not replace the list; since every enum value is
            // included, the default All set afterwards is always present.
            if (_criticality == null)
            {
                Criticality = new SpecialisedObservableCollection<SpareCriticality>(NavigationContext, EnumsHelper.GetValues<SpareCriticality>());
            }
        }

        private void SetDefaultSelectedCriticality()
        {
            SelectedCriticality = SpareCriticality.All;
        }

        private bool CanClearSearch()
        {
            return true;
        }

        /// <summary>
        /// Clears the filters and restores All but keeps the location and does not reload; the list
        /// changes only on the next Search.
        /// </summary>
        public void ClearSearch()
        {
            SetDefaultSelectedCriticality();
            DrawingPosition = null;
            MakerReferenceNo = null;
            PartName = null;
            PlateSheetNo = null;
        }

        private bool CanSearch()
        {
            return true;
        }

        private void Search()
        {
            // A null, empty or whitespace-only location id counts as no location and triggers the
            // alert instead of a load.
            if (!string.IsNullOrWhiteSpace(_locationId))
            {
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Select a location from the tree.");
            }
        }

        private MoveSpareSearchRequest GetSpareSearchRequest()
        {
            var request = new MoveSpareSearchRequest
            {
                DrawingPosition = _drawingPosition,
                IsCritical = Convert.ToInt16(EnumsHelper.GetKeyValue(SelectedCriticality)),
                LocationId = _locationId,
                MakerReferenceNo = _makerReferenceNo,
                PartName = _partName,
                PlateSheetNo = _plateSheetNo,
                VesselId = _vesselId,
                LocationGroupId = _locationGroupId
            };

            return request;
        }

        /// <summary>
        /// Stores the new location before Refresh so the page load that follows builds its request
        /// from it; the current filters are kept.
        /// </summary>
        public void RefreshList(string locationId, string locationGroupId, string locationName)
        {
            _locationId = locationId;
            _locationGroupId = locationGroupId;
            _locationName = locationName;
            Refresh();
        }

        /// <summary>
        /// Reloads for the location already stored and re-evaluates Move for the new items.
        /// </summary>
        public void RefreshList()
        {
            Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clearing the location after the base reset means a later Search alerts until RefreshList
        /// supplies a new one.
        /// </summary>
        public void ResetList()
        {
            Reset();
            ResetLocationId();
            RaiseCommandChanges();
        }

        private void ResetLocationId()
        {
            _locationId = null;
            _locationName = null;
        }

        #endregion Command Implementation

        // Method :     Cleanup
        // Purpose :    Called when the ViewModel is not needed.
        // Parameters : Nil
        // Return :     void
        public override void Cleanup()
        {
            // The criticality list is cleaned up before it is dropped; the commands are nulled, so
            // reading a command property afterwards would build a new one.
            if (_criticality != null)
            {
                _criticality.Cleanup();
                _criticality = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            _clearSearchCommand = null;
            _searchCommand = null;
            _moveSparesCommand = null;

            OnSelectedItemsChange = null;

            base.Cleanup();
        }
    }
}
