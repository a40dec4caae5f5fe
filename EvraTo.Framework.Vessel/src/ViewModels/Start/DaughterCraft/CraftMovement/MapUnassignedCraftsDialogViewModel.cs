/*
 * Drives a dialog where the user ticks unassigned daughter crafts, picks a vessel or workshop to
 * map them to with a start date, and saves the mapping. The constructor registers validation, sets
 * today's date and switches to vessel mode, which builds the target lookup. RefreshAsync takes an
 * optional save callback, loads the unassigned crafts and rebuilds the lookup. MapCommand
 * validates, then sends one request per ticked craft. On success it alerts, closes the dialog and
 * runs the callback. The vessel and workshop setters share _assignmentTypeId, which decides what
 * the lookup lists.
 */
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
namespace EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftMovement
{
    #region Imports

    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ModuleNavigation.Vessel;
    using EvraTo.Framework.Common.ViewModel;
    using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
    #endregion

    public class MapUnassignedCraftsDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Runs after a successful save. It is taken from a VesselListParameter in RefreshAsync;
        /// otherwise it keeps any earlier value.
        /// </summary>
        public Action OnSaveRefresh;
        /// <summary>
        /// Key of the current target type. It is written whenever IsVesselSelected or
        /// IsWorkshopSelected turns true and is passed to every new lookup.
        /// </summary>
        private string _assignmentTypeId;
        private SpecialisedObservableCollection<UnassignedVesselsResponseViewModel> _unassignedCrafts;
        private bool _isVesselSelected;
        private bool _isWorkshopSelected;
        private DateTime? _startDate;
        private VesselLookupForCraftControlViewModel _vesselLookupControl;
        private VesselLookupForCraftResponseViewModel _selectedVessel;
        private string _lookupLabel;
        private RelayCommand _mapCommand;
        #endregion

        #region Properties
        public SpecialisedObservableCollection<UnassignedVesselsResponseViewModel> UnassignedCrafts
        {
            get
            {
                return this._unassignedCrafts;
            }
            set
            {
                Set(() => this.UnassignedCrafts, ref this._unassignedCrafts, value);
            }
        }
        public bool IsVesselSelected
        {
            get
            {
                return _isVesselSelected;
            }
            set
            {
                // Set returns true only on an actual change, so assigning the same value again
                // does not rebuild the lookup. A change to false does nothing here.
                if (Set(() => IsVesselSelected, ref _isVesselSelected, value))
                {
                    if (_isVesselSelected)
                    {
                        this.LookupLabel = "Vessel";
                        // A target picked in the previous lookup is dropped, because the new
                        // lookup lists a different kind of target.
                        this.SelectedVessel = null;
                        this._assignmentTypeId = EnumsHelper.GetKeyValue(DaughterAssignmentType.Mother);
                        this.InitialiseVesselLookup(this._assignmentTypeId);
                    }
                }
            }
        }
        public bool IsWorkshopSelected
        {
            get
            {
                return _isWorkshopSelected;
            }
            set
            {
                // Mirrors the vessel setter with the workshop key. Turning this on does not itself
                // turn IsVesselSelected off.
                if (Set(() => IsWorkshopSelected, ref _isWorkshopSelected, value))
                {
                    if (_isWorkshopSelected)
                    {
                        this.LookupLabel = "Workshop";
                        this.SelectedVessel = null;
                        this._assignmentTypeId = EnumsHelper.GetKeyValue(DaughterAssignmentType.Workshop);
                        this.InitialiseVesselLookup(this._assignmentTypeId);
                    }
                }
            }
        }
        public DateTime? StartDate
        {
            get
            {
                return this._startDate;
            }
            set
            {
                this.Set(() => this.StartDate, ref this._startDate, value);
            }
        }
        public VesselLookupForCraftControlViewModel VesselLookupControl
        {
            get
            {
                return _vesselLookupControl;
            }
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }
        public VesselLookupForCraftResponseViewModel SelectedVessel
        {
            get
            {
                return this._selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }
        public string LookupLabel
        {
            get
            {
                return this._lookupLabel;
            }
            set
            {
                Set(() => LookupLabel, ref _lookupLabel, value);
            }
        }
        public RelayCommand MapCommand
        {
            get
            {
                // Created on first access. Cleanup nulls it, so a later access builds a fresh
                // command.
                return this._mapCommand ?? (this._mapCommand = new RelayCommand(this.Map));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes the dialog title twice and no icon to the base navigation view model.
        /// </summary>
        public MapUnassignedCraftsDialogViewModel() : base("Map Unassigned Daughter Crafts", "Map Unassigned Daughter Crafts", (BaseIconViewModel)null)
        {
            this.CreateValidations();
            this.StartDate = DateTime.Now;
            // This setter call sets the label to "Vessel" and builds the first lookup with the
            // mother-vessel key before any refresh happens.
            this.IsVesselSelected = true;
        }
        #endregion

        #region Public Methods
        public async override Task RefreshAsync(object parameter)
        {
            // Any other parameter, including null, leaves OnSaveRefresh unchanged.
            if (parameter != null && parameter is VesselListParameter)
            {
                VesselListParameter param = parameter as VesselListParameter;
                this.OnSaveRefresh = param.OnSaveRefresh;
            }
            // The current token is released and a new one is taken for this load.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.GetCurrentCancellationToken();
            await this.GetUnassignedCrafts(token);
            // The lookup is rebuilt after the crafts load with whichever target type is active, so
            // any earlier lookup state is discarded.
            this.InitialiseVesselLookup(this._assignmentTypeId);
        }

        public override bool Validate()
        {
            var isValid = true;
            // Fails when the list is null, when it is empty, or when no item has IsSelected set.
            if (UnassignedCrafts == null || !UnassignedCrafts.Any() || (UnassignedCrafts != null && UnassignedCrafts.Any() && !UnassignedCrafts.Any(x => x.IsSelected)))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Atleast one unassigned craft must be selected.");
                isValid = false;
            }
            if (SelectedVessel == null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, $"You must select a {LookupLabel}.");
                isValid = false;
            }
            // The non-short-circuit & makes base.Validate run even when the checks above fail.
            // This lets property rules such as the start-date rule report too, so several alerts
            // can appear at once.
            return base.Validate() & isValid;
        }

        public override void Cleanup()
        {
            if (this._unassignedCrafts != null)
            {
                // The collection is cleaned up before the reference is dropped.
                this._unassignedCrafts.Cleanup();
                this._unassignedCrafts = null;
            }
            this._mapCommand = null;
            base.Cleanup();
        }
        #endregion

        #region Private Methods        
        private void InitialiseVesselLookup(string assignmentTypeId)
        {
            // A new lookup object is created on each call. Its selection callback,
            // SelectedVesselChanged, is what fills SelectedVessel.
            this.VesselLookupControl = new VesselLookupForCraftControlViewModel(this.NavigationContext, this.SelectedVesselChanged, assignmentTypeId);
            this.VesselLookupControl.AllowSearch = true;
            this.VesselLookupControl.IsFilteringEnabled = true;
        }

        private async Task GetUnassignedCrafts(CancellationToken token)
        {
            // The old list is cleared and then unset before loading, so the UI shows no crafts
            // while the request runs.
            if (this.UnassignedCrafts != null)
            {
                this.UnassignedCrafts.Clear();
                this.UnassignedCrafts = null;
            }
            List<UnassignedVesselsResponse> response = null;
            this.AddIsBusy();
            // A cancelled load is swallowed and leaves response null. Busy state is removed on
            // every path, and other exceptions still propagate.
            try
            {
                response = await this.VMService.DataService.SSMarineDaughterCraftAPI.GetUnassignedVesselsList(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // A null or empty response still yields an empty collection rather than null. Validate
            // then reports that no craft is selected.
            if (response != null && response.Any())
            {
                this.UnassignedCrafts = new SpecialisedObservableCollection<UnassignedVesselsResponseViewModel>(this.NavigationContext, response.Select(x => new UnassignedVesselsResponseViewModel(x, this.NavigationContext)));
            }
            else
            {
                this.UnassignedCrafts = new SpecialisedObservableCollection<UnassignedVesselsResponseViewModel>(this.NavigationContext);
            }
        }

        private void SelectedVesselChanged(BaseScrollItem<VesselLookupForCraftResponseViewModel> selectedItem)
        {
            if (selectedItem != null)
            {
                // The lookup wraps its entities in scroll items, so only Entity is kept. Passing
                // null clears the target.
                this.SelectedVessel = selectedItem.Entity;
            }
            else
            {
                this.SelectedVessel = null;
            }
        }

        private void CreateValidations()
        {
            this.AddPropertyValidation(() => this.StartDate, () => 
            {
                // Only a missing value fails; any date, past or future, passes.
                if (!this.StartDate.HasValue)
                {
                    return "Start Date cannot be blank.";
                }
                return null;
            });
        }
        
        private void Map()
        {
            if (this.Validate())
            {
                // MapAsync is started without awaiting, so Map returns while the request is still
                // running.
                var op = this.MapAsync();
            }
        }

        private async Task MapAsync()
        {
            UpdateResponse<bool> res = null;
            // The current token is reused without releasing it, unlike RefreshAsync.
            CancellationToken token = this.GetCurrentCancellationToken();
            this.AddIsBusy();
            try
            {
                res = await this.VMService.DataService.SSMarineDaughterCraftAPI.MapUnassignedCraft(this.GetRequestToMap(), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // On failure or cancellation nothing is shown here and the dialog stays open.
            if (res != null && res.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Daughter Craft(s) mapped successfully.");
                // The dialog closes before the caller's refresh callback runs.
                this.CloseAfterSave();
                if (OnSaveRefresh != null)
                    OnSaveRefresh();
            }
        }

        private List<MapUnassignedCraftRequest> GetRequestToMap()
        {
            List<MapUnassignedCraftRequest> requests = new List<MapUnassignedCraftRequest>();
            // Vessel takes priority when both flags are true. The type stays null when neither
            // flag is set.
            string assignmentType = null;
            if (this.IsVesselSelected)
            {
                assignmentType = EnumsHelper.GetKeyValue(DaughterAssignmentType.Mother);
            }
            else if (this.IsWorkshopSelected)
            {
                assignmentType = EnumsHelper.GetKeyValue(DaughterAssignmentType.Workshop);
            }
            // Produces one request per ticked craft. For example, five crafts with two ticked give
            // two requests that share the same target, start date and type. GetValueOrDefault
            // would give DateTime.MinValue for a null date, but the start-date rule rejects a
            // blank date before Map gets this far.
            foreach (var unassignedCraft in UnassignedCrafts)
            {
                if (unassignedCraft.IsSelected)
                {
                    requests.Add(new MapUnassignedCraftRequest()
                    {
                        CraftVesId = unassignedCraft.VesselId,
                        AssignedToVesId = SelectedVessel != null ? SelectedVessel.VesselId : null,
                        StartDate = this.StartDate.GetValueOrDefault(),
                        VlkIdAssignemntType = assignmentType,
                        IsActive = true
                    });
                }
            }
            return requests;
        }
        #endregion
    }
}
