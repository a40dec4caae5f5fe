/*
 * Runs the page that adds or edits a SEEMP for one vessel. Refresh reads the navigation parameter,
 * registers the page URL and starts FetchDetailsAsync. That method loads the vessel position,
 * header and parameters in parallel, then the SEEMP header, voyage summary and master comments in
 * turn. Each performance parameter's ScaId picks at most one target view model, created lazily and
 * kept for reuse; selecting a parameter shows its target, and SetDefaultComments builds every
 * matching target up front when the parameter carries comments. Save collects comment entities
 * from the existing targets through SetCommentsList, stamps them with the SphId and sends them in
 * one service call. The single _seempParameter object is handed to every target, and its SharedObj
 * and GraphDetails are rewritten just before each target is constructed.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP
{
    public class AddApproveSEEMPNavigationViewModel : BaseNavigationViewModel
    {
        #region Attributes

        /// <summary>
        /// Main engine NCR from GetVesselParameterDetails. FetchDetailsAsync awaits that load
        /// before the comments load, so the value is set before any target is built from the
        /// fetched list. It is passed only when the main engine load target is constructed, so a
        /// later change does not reach an existing target.
        /// </summary>
        private decimal? _ncrValue;
        /// <summary>
        /// Comes from SelectedVessel or from the navigation parameter in Refresh. It feeds the
        /// three parallel loads and gates NavigateToVoyageDetailsCommand.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Copied from the navigation parameter in Refresh. OnClosed sends it with the refresh
        /// message when an added SEEMP is closed without a successful save.
        /// </summary>
        private string _sphId;
        /// <summary>
        /// Set to true only in add mode, when the parameter's Status has no value. A successful
        /// save clears it, so OnClosed does not send the refresh message a second time.
        /// </summary>
        private bool _needToRefreshBrowsingPage;
        /// <summary>
        /// True only while SaveVesselMasterComments awaits the service. CanClose returns its
        /// negation, so the page cannot close mid-save.
        /// </summary>
        private bool _isServiceExecuting;

        /// <summary>
        /// One target view model per SEEMP category, each null until first needed.
        /// OnSelectedParameterChanged and SetDefaultComments create them, SetCommentsList reads
        /// them, and Cleanup disposes and nulls them.
        /// </summary>
        private EEOITargetViewModel _eeoiTarget;
        private COTargetViewModel _coTarget;
        private FuelConsumptionTargetViewModel _fuelConsumptionTarget;
        private CargoTargetViewModel _cargoTarget;
        private HullOptimumTrimTargetViewModel _hullTarget;
        private MainEngineLoadTargetViewModel _mainEngineLoadTarget;
        private HumanResourcesTargetViewModel _humanResourcesTarget;
        private MainEngineTargetViewModel _mainEngineSFOCTarget;
        private ShaftAlternatorTargetViewModel _shaftTarget;
        private ShipSpecificTargetViewModel _shipSpecificTarget;
        private TurboAlternatorViewModel _turboTarget;
        private SteamPlantTargetViewModel _steamPlantTarget;
        private VoyageManagementTargetViewModel _voyageManagementTarget;
        private GeneratorEnginesRunningTargetViewModel _auxilliaryTarget;
        private WeatherRoutingTargetViewModel _weatherRoutingTarget;
        private GeneratorElectricalLoadsTargetViewModel _generatorElectricLoadTarget;

        /// <summary>
        /// Voyage summary rows loaded by SetSeempVoyageSummaryAsync; null before the load finishes
        /// or when it is cancelled. They are copied into _seempParameter.GraphDetails before each
        /// target is constructed.
        /// </summary>
        private List<VoyageSummarySeemp> _graphDetails;

        private UserMenuItem _selectedVessel;
        private SeempNavParameter _seempParameter;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselPostionViewModel _vesselNextPosition;
        private List<SeempVesselMasterCommentViewModel> _performanceParameterList;
        private SeempHeaderResponseViewModel _seempHeader;
        private SeempVesselMasterCommentViewModel _selectedParameter;
        /// <summary>
        /// Holds whichever target matches SelectedParameter, or null when the ScaId matches no
        /// known category.
        /// </summary>
        private BaseViewModel _selectedTargetView;
        private bool _isEditable;

        private bool _isApproveVisible;
        private bool _isApproveEditable;

        /// <summary>
        /// All three commands are created on first read of their properties, so each stays null
        /// until the view binds it.
        /// </summary>
        private RelayCommand _vesselSetupCommand;
        private RelayCommand _navigateToVoyageDetailsCommand;
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // vessel does not start another load.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    if (value != null)
                    {
                        _vesselId = value.Identifier;

                        // The current token is released before a new one is created, so a fetch
                        // started for the previous vessel or parameter is superseded. Each loader
                        // catches OperationCanceledException and leaves its own result unset.
                        ReleaseCurrentCancelationToken();
                        CancellationToken cancelToken = CreateCurrentCancelationToken();
                        // The fetch task is discarded on purpose, so the setter returns at once
                        // while the loads run asynchronously.
                        _ = FetchDetailsAsync(cancelToken);
                    }
                }
            }
        }

        public SeempNavParameter SeempParameter
        {
            get
            {
                return _seempParameter;
            }
            set
            {
                Set(() => SeempParameter, ref _seempParameter, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }

        public List<SeempVesselMasterCommentViewModel> PerformanceParameterList
        {
            get
            {
                return _performanceParameterList;
            }
            set
            {
                Set(() => PerformanceParameterList, ref _performanceParameterList, value);
            }
        }

        public SeempHeaderResponseViewModel SeempHeader
        {
            get
            {
                return _seempHeader;
            }
            set
            {
                Set(() => SeempHeader, ref _seempHeader, value);
            }
        }

        public SeempVesselMasterCommentViewModel SelectedParameter
        {
            get
            {
                return _selectedParameter;
            }
            set
            {
                // The change handler runs only on a real change; assigning the same parameter
                // again keeps the current target view as it is.
                if (Set(() => SelectedParameter, ref _selectedParameter, value))
                {
                    // Swaps SelectedTargetView to the target for the new parameter's category,
                    // creating that target if needed.
                    OnSelectedParameterChanged();
                }
            }
        }

        public BaseViewModel SelectedTargetView
        {
            get
            {
                return _selectedTargetView;
            }
            set
            {
                Set(() => SelectedTargetView, ref _selectedTargetView, value);
            }
        }

        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                Set(() => IsEditable, ref _isEditable, value);
            }
        }

        public bool IsApproveVisible
        {
            get
            {
                return _isApproveVisible;
            }
            set
            {
                Set(() => IsApproveVisible, ref _isApproveVisible, value);
            }
        }

        public bool IsApproveEditable
        {
            get
            {
                return _isApproveEditable;
            }
            set
            {
                Set(() => IsApproveEditable, ref _isApproveEditable, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The title is left empty here and set to "Add SEEMP" or "Edit SEEMP" once Refresh sees
        /// the parameter's Status.
        /// </summary>
        public AddApproveSEEMPNavigationViewModel()
            : base("", "", new ResourceIcon("SEEMPGeometry"))
        {
            // Nothing is prepared for design mode; the page gets all its data from Refresh.
            if (IsInDesignMode)
            {

            }
        }

        #endregion

        #region RelayCommands

        public RelayCommand VesselSetupCommand
        {
            get
            {
                // CanVesselParameterSetup always returns true, so this command is never disabled;
                // VesselParameterSetup itself checks for a vessel id.
                return _vesselSetupCommand ?? (_vesselSetupCommand = new RelayCommand(VesselParameterSetup, CanVesselParameterSetup));
            }
        }

        public RelayCommand NavigateToVoyageDetailsCommand
        {
            get
            {
                // Can execute only once a vessel id and a navigation parameter are known. Refresh
                // re-evaluates it through RaiseCommandChanges after setting both.
                return _navigateToVoyageDetailsCommand ?? (_navigateToVoyageDetailsCommand = new RelayCommand(NavigateToVoyageDetails, CanNavigateToVoyageDetails));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave reads NavigationContext.IsDirty. Targets call RaiseCommandChange as
                // their edits change that flag, which re-evaluates the command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Base Overrides

        /// <summary>
        /// OnClosed unsubscribes itself, so this subscription is undone once the context closes.
        /// </summary>
        protected override void Initialise()
        {
            if (NavigationContext != null)
            {
                NavigationContext.Closed += OnClosed;
            }
        }

        /// <summary>
        /// Clears both this view model's and the navigation context's dirty state before base.Close
        /// runs, so pending edits are dropped without any save step here.
        /// </summary>
        public override void Close()
        {
            ClearIsDirty();

            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }

            base.Close();
        }

        /// <summary>
        /// A null parameter does nothing. A string is parsed into a new SeempNavParameter, and a
        /// SeempNavParameter is used as is. Any other type leaves SeempParameter unchanged but
        /// still reaches SetURL and the load below.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                //Setting up the url to create tabs

                if (parameter != null && parameter is string)
                {
                    // The "as" cast yields null if the helper returns another type, and the load
                    // below is then skipped.
                    SeempParameter = ContextDataHelper.GetAllSourceParameters(new SeempNavParameter(), parameter as string) as SeempNavParameter;
                }
                else if (parameter is SeempNavParameter)
                {
                    SeempParameter = parameter as SeempNavParameter;
                }

                // Registers tags generated from SeempParameter, plus navigation details that name
                // this module and view and carry the parameter itself.
                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(SeempParameter, null, null, true),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "EnvironmentalManagement",
                        ViewName = "AddApproveSEEMPNavigationView",
                        Param = SeempParameter
                    }
                });

                // A null parameter skips the title, the ids and the fetch, but command states are
                // still refreshed below.
                if (_seempParameter != null)
                {
                    _vesselId = _seempParameter.VesselId;
                    _sphId = _seempParameter.SphId;

                    // A null Status means a new SEEMP: the title reads "Add SEEMP" and closing
                    // without a save triggers the refresh message. Any Status value, including
                    // Approved, gives "Edit SEEMP".
                    if (!_seempParameter.Status.HasValue)
                    {
                        Title = "Add SEEMP";
                        _needToRefreshBrowsingPage = true;
                    }
                    else
                    {
                        Title = "Edit SEEMP";
                    }

                    // Releases any running fetch's token and creates a fresh one, as the
                    // SelectedVessel setter does, before the fetch restarts.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    _ = FetchDetailsAsync(cancelToken);
                }

                // Re-evaluates NavigateToVoyageDetailsCommand now that _vesselId and
                // SeempParameter may have changed.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Raises only the navigate command here; the save command is raised separately through
        /// RaiseCommandChange.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command field stays null until the view first reads
            // NavigateToVoyageDetailsCommand, so the guard avoids a null call.
            if (_navigateToVoyageDetailsCommand != null)
            {
                _navigateToVoyageDetailsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Blocks closing only while a save request is in flight.
        /// </summary>
        public override bool CanClose()
        {
            return !_isServiceExecuting;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs when the navigation context closes.
        /// </summary>
        private void OnClosed(object sender, EventArgs eventArg)
        {
            // Unsubscribing first means this handler runs at most once per Initialise
            // subscription.
            if (NavigationContext != null)
            {
                NavigationContext.Closed -= OnClosed;
            }

            // True only for an added SEEMP that was not saved successfully. A successful save
            // clears the flag and sends its own refresh message.
            if (_needToRefreshBrowsingPage)
            {
                ClearIsBusy();
                ClearIsDirty();

                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    NavigationContext.ClearIsDirty();
                }

                // Sends the SphId under the "RefreshSeempDetailsById" token. Only Messenger
                // recipients registered for that token receive it.
                Messenger.Default.Send(_sphId, "RefreshSeempDetailsById");
            }
        }

        #endregion

        #region SaveChanges

        /// <summary>
        /// Save is enabled only while the navigation context holds unsaved changes; it stays
        /// disabled without a context.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Only the ship-specific target is validated, and only if it was created; a failed check
        /// skips the save. An empty comment list sends nothing and leaves the page open.
        /// </summary>
        private void Save()
        {
            if (_shipSpecificTarget == null || (_shipSpecificTarget != null && _shipSpecificTarget.Validate()))
            {
                // The empty list built here is replaced at once by SetCommentsList's result.
                List<SeempVesselMasterComment> comments = new List<SeempVesselMasterComment>();
                comments = SetCommentsList();

                // SetCommentsList never returns null, so the Any check alone decides whether a
                // request is sent.
                if (comments != null && comments.Any())
                {
                    _ = SaveVesselMasterComments(comments);
                }
            }
        }

        /// <summary>
        /// The flag and the save command are updated before the awaited call and restored in
        /// finally, so the command state is reset even when the call throws. On success it clears
        /// dirty state, notifies listeners, shows a confirmation and closes the page.
        /// </summary>
        private async Task SaveVesselMasterComments(List<SeempVesselMasterComment> comments)
        {
            // CanClose reads this flag, so the page cannot be closed while the request is running.
            _isServiceExecuting = true;
            RaiseCommandChange();

            UpdateResponse<List<SeempVesselMasterComment>> commentResponse = null;

            // Uses the same current-token pair as the fetches, so starting a save releases the
            // token a running fetch was given.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Each AddIsBusy here is matched by RemoveIsBusy in finally, even on cancellation.
            AddIsBusy();

            try
            {
                // Sends every collected comment in one request.
                commentResponse = await VMService.DataService.VesselSEEMPService.SaveSeempVesselMasterComments(comments, true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // A cancelled call leaves commentResponse null, so the success branch below is
                // skipped and the page stays open and dirty.
                RemoveIsBusy();
                _isServiceExecuting = false;
                RaiseCommandChange();
            }

            // Success requires a non-empty Result. A response whose Result is empty is treated
            // like a failure and leaves the page unchanged.
            if (commentResponse != null && commentResponse.Result != null && commentResponse.Result.Any())
            {
                ClearIsBusy();
                ClearIsDirty();

                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    NavigationContext.ClearIsDirty();
                }

                // Unlike OnClosed, this reads the SphId from the current parameter rather than
                // from _sphId.
                Messenger.Default.Send(_seempParameter.SphId, "RefreshSeempDetailsById");
                VMService.DialogService.AlertOnUI(MessageType.Info, "Seemp details saved successfully.");

                // Cleared before closing so OnClosed, which checks this flag, does not send the
                // refresh message again.
                _needToRefreshBrowsingPage = false;
                // The save has already cleared the dirty state of both this view model and the
                // context.
                CloseAfterSave();
            }
        }

        #endregion

        #region List Items

        /// <summary>
        /// Builds the list to save from every target that was created; targets never created
        /// contribute nothing. For a SEEMP that is not approved, each target contributes its whole
        /// target list. For an approved one, each contributes only its ParameterDetail.Entity. A
        /// null Status counts as not approved, because the lifted != comparison is true. Example:
        /// an approved SEEMP with only the EEOI and cargo targets created yields two entries; a
        /// draft whose cargo TargetList has three rows adds three entries for cargo.
        /// </summary>
        private List<SeempVesselMasterComment> SetCommentsList()
        {
            List<SeempVesselMasterComment> commentsList = new List<SeempVesselMasterComment>();

            // The targets are read in a fixed order: EEOI, ship-specific, main engine consumption,
            // fuel consumption, cargo, hull, main engine load, human resources, SFOC, shaft, steam
            // plant, turbo, voyage management, weather routing, generator engines running, and
            // then generator electrical loads.
            if (_eeoiTarget != null
               && _seempParameter.Status != SeempStatus.Approved)
            {
                _eeoiTarget.SetTargetList();
                // SetTargetList, called just above, fills _commentsList. Only the EEOI and
                // ship-specific targets rebuild their list this way; the others are read straight
                // from TargetList.
                commentsList.AddRange(_eeoiTarget._commentsList);
            }
            else if (_eeoiTarget != null && _eeoiTarget.ParameterDetail != null && _eeoiTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_eeoiTarget.ParameterDetail.Entity);
            }

            // The ship-specific entries are the same ones validated in Save.
            if (_shipSpecificTarget != null
               && _seempParameter.Status != SeempStatus.Approved)
            {
                _shipSpecificTarget.SetTargetList();
                commentsList.AddRange(_shipSpecificTarget._commentsList);
            }
            else if (_shipSpecificTarget != null && _shipSpecificTarget.ParameterDetail != null && _shipSpecificTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_shipSpecificTarget.ParameterDetail.Entity);
            }

            // A null or empty TargetList adds nothing, and the approved branch is not tried in its
            // place.
            if (_coTarget != null
               && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_coTarget.TargetList != null
                   && _coTarget.TargetList.Any())
                {
                    // Each row contributes its underlying entity, so edits made through the row
                    // view models are what gets sent.
                    _coTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_coTarget != null && _coTarget.ParameterDetail != null && _coTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_coTarget.ParameterDetail.Entity);
            }

            if (_fuelConsumptionTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_fuelConsumptionTarget.TargetList != null
                   && _fuelConsumptionTarget.TargetList.Any())
                {
                    _fuelConsumptionTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_fuelConsumptionTarget != null && _fuelConsumptionTarget.ParameterDetail != null && _fuelConsumptionTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_fuelConsumptionTarget.ParameterDetail.Entity);
            }

            if (_cargoTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_cargoTarget.TargetList != null
                   && _cargoTarget.TargetList.Any())
                {
                    _cargoTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_cargoTarget != null && _cargoTarget.ParameterDetail != null && _cargoTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_cargoTarget.ParameterDetail.Entity);
            }

            if (_hullTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_hullTarget.TargetList != null
                   && _hullTarget.TargetList.Any())
                {
                    _hullTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_hullTarget != null && _hullTarget.ParameterDetail != null && _hullTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_hullTarget.ParameterDetail.Entity);
            }

            if (_mainEngineLoadTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_mainEngineLoadTarget.TargetList != null
                   && _mainEngineLoadTarget.TargetList.Any())
                {
                    _mainEngineLoadTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_mainEngineLoadTarget != null && _mainEngineLoadTarget.ParameterDetail != null && _mainEngineLoadTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_mainEngineLoadTarget.ParameterDetail.Entity);
            }

            if (_humanResourcesTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_humanResourcesTarget.TargetList != null
                   && _humanResourcesTarget.TargetList.Any())
                {
                    _humanResourcesTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_humanResourcesTarget != null && _humanResourcesTarget.ParameterDetail != null && _humanResourcesTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_humanResourcesTarget.ParameterDetail.Entity);
            }

            if (_mainEngineSFOCTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_mainEngineSFOCTarget.TargetList != null
                   && _mainEngineSFOCTarget.TargetList.Any())
                {
                    _mainEngineSFOCTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_mainEngineSFOCTarget != null && _mainEngineSFOCTarget.ParameterDetail != null && _mainEngineSFOCTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_mainEngineSFOCTarget.ParameterDetail.Entity);
            }

            if (_shaftTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_shaftTarget.TargetList != null
                   && _shaftTarget.TargetList.Any())
                {
                    _shaftTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_shaftTarget != null && _shaftTarget.ParameterDetail != null && _shaftTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_shaftTarget.ParameterDetail.Entity);
            }

            if (_steamPlantTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_steamPlantTarget.TargetList != null
                   && _steamPlantTarget.TargetList.Any())
                {
                    _steamPlantTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_steamPlantTarget != null && _steamPlantTarget.ParameterDetail != null && _steamPlantTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_steamPlantTarget.ParameterDetail.Entity);
            }

            if (_turboTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_turboTarget.TargetList != null
                   && _turboTarget.TargetList.Any())
                {
                    _turboTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_turboTarget != null && _turboTarget.ParameterDetail != null && _turboTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_turboTarget.ParameterDetail.Entity);
            }

            if (_voyageManagementTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_voyageManagementTarget.TargetList != null
                   && _voyageManagementTarget.TargetList.Any())
                {
                    _voyageManagementTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_voyageManagementTarget != null && _voyageManagementTarget.ParameterDetail != null && _voyageManagementTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_voyageManagementTarget.ParameterDetail.Entity);
            }

            if (_weatherRoutingTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_weatherRoutingTarget.TargetList != null
                   && _weatherRoutingTarget.TargetList.Any())
                {
                    _weatherRoutingTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_weatherRoutingTarget != null && _weatherRoutingTarget.ParameterDetail != null && _weatherRoutingTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_weatherRoutingTarget.ParameterDetail.Entity);
            }

            if (_auxilliaryTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_auxilliaryTarget.TargetList != null
                   && _auxilliaryTarget.TargetList.Any())
                {
                    _auxilliaryTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_auxilliaryTarget != null && _auxilliaryTarget.ParameterDetail != null && _auxilliaryTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_auxilliaryTarget.ParameterDetail.Entity);
            }

            if (_generatorElectricLoadTarget != null
              && _seempParameter.Status != SeempStatus.Approved)
            {
                if (_generatorElectricLoadTarget.TargetList != null
                   && _generatorElectricLoadTarget.TargetList.Any())
                {
                    _generatorElectricLoadTarget.TargetList.ForEach(x => commentsList.Add(x.Entity));
                }
            }
            else if (_generatorElectricLoadTarget != null && _generatorElectricLoadTarget.ParameterDetail != null && _generatorElectricLoadTarget.ParameterDetail.Entity != null)
            {
                commentsList.Add(_generatorElectricLoadTarget.ParameterDetail.Entity);
            }

            // Every entry is tied to the SEEMP being edited, overwriting any SphId the target left
            // on it.
            if (commentsList != null && commentsList.Any())
            {
                commentsList.ForEach(x => x.SphId = SeempParameter.SphId);
            }

            // The result may be empty but is never null.
            return commentsList;
        }

        #endregion

        #region Navigate To Voyage Details

        /// <summary>
        /// False until both a vessel id and a navigation parameter are known.
        /// </summary>
        private bool CanNavigateToVoyageDetails()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) && SeempParameter != null;
        }

        /// <summary>
        /// Passes the whole SeempParameter, so the voyage view receives the same shared object the
        /// targets use.
        /// </summary>
        private void NavigateToVoyageDetails()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToVoyageDetails(NavigationContext, SeempParameter);
        }

        #endregion

        #region Vessel Parameter

        /// <summary>
        /// Always enabled; the real check is in VesselParameterSetup.
        /// </summary>
        private bool CanVesselParameterSetup()
        {
            return true;
        }

        /// <summary>
        /// Does nothing without a parameter or a non-blank vessel id, even though the command is
        /// always enabled.
        /// </summary>
        private void VesselParameterSetup()
        {
            if (_seempParameter != null
               && !string.IsNullOrWhiteSpace(_seempParameter.VesselId))
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSEEMPVesselParameterView(NavigationContext, _seempParameter.VesselId, false);
            }
        }

        /// <summary>
        /// If the call is cancelled, the freshly constructed object remains and _ncrValue takes its
        /// MainEngineNCR. If the service returns null, the null-conditional access below yields a
        /// null NCR.
        /// </summary>
        private async Task GetVesselParameterDetails(string vesselId, CancellationToken token)
        {
            SeempVesselParameters vesParameterDetails = new SeempVesselParameters();

            AddIsBusy();

            try
            {
                vesParameterDetails = await VMService.DataService.VesselSEEMPService.GetSeempVesselParameters(vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Read only when the main engine load target is created.
            _ncrValue = vesParameterDetails?.MainEngineNCR;
        }

        #endregion

        #region Target ViewModels

        /// <summary>
        /// Clears the view first, so a ScaId matching no category leaves nothing shown. The shared
        /// parameter's SharedObj and GraphDetails are set before any target is constructed, because
        /// every target receives _seempParameter when it is built. An existing target is reused
        /// without being rebuilt.
        /// </summary>
        private void OnSelectedParameterChanged()
        {
            // Clearing first also means that deselecting, setting null, leaves no target view.
            SelectedTargetView = null;

            if (SelectedParameter != null)
            {
                // Targets constructed from here on see the newly selected parameter through the
                // shared object.
                _seempParameter.SharedObj = SelectedParameter;

                _seempParameter.GraphDetails = _graphDetails;

                // GetKeyValue turns each category into the key compared with ScaId; the first
                // matching branch wins.
                if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.Eoi))
                {
                    if (_eeoiTarget == null)
                    {
                        _eeoiTarget = new EEOITargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _eeoiTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.MainEngineConsumption))
                {
                    if (_coTarget == null)
                    {
                        _coTarget = new COTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _coTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.FuelConsumption))
                {
                    if (_fuelConsumptionTarget == null)
                    {
                        _fuelConsumptionTarget = new FuelConsumptionTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _fuelConsumptionTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.CargoAchieved))
                {
                    if (_cargoTarget == null)
                    {
                        _cargoTarget = new CargoTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _cargoTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.HullTrim))
                {
                    if (_hullTarget == null)
                    {
                        _hullTarget = new HullOptimumTrimTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _hullTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.MEPower))
                {
                    if (_mainEngineLoadTarget == null)
                    {
                        // The only target that also receives the NCR value, which at this point
                        // holds whatever GetVesselParameterDetails loaded.
                        _mainEngineLoadTarget = new MainEngineLoadTargetViewModel(NavigationContext, _seempParameter, _ncrValue, RaiseCommandChange);
                    }

                    SelectedTargetView = _mainEngineLoadTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.HumanResource))
                {
                    if (_humanResourcesTarget == null)
                    {
                        _humanResourcesTarget = new HumanResourcesTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _humanResourcesTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.MainEnginePerformanceCurve))
                {
                    if (_mainEngineSFOCTarget == null)
                    {
                        _mainEngineSFOCTarget = new MainEngineTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _mainEngineSFOCTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.ShaftAlternator))
                {
                    if (_shaftTarget == null)
                    {
                        _shaftTarget = new ShaftAlternatorTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _shaftTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.ShipSpecificParameters))
                {
                    if (_shipSpecificTarget == null)
                    {
                        _shipSpecificTarget = new ShipSpecificTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _shipSpecificTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.SteamPlant))
                {
                    if (_steamPlantTarget == null)
                    {
                        _steamPlantTarget = new SteamPlantTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _steamPlantTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.TurboCharger))
                {
                    if (_turboTarget == null)
                    {
                        // The TurboCharger category is shown by TurboAlternatorViewModel.
                        _turboTarget = new TurboAlternatorViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _turboTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.VoyageManagement))
                {
                    if (_voyageManagementTarget == null)
                    {
                        _voyageManagementTarget = new VoyageManagementTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _voyageManagementTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.WeatherRouting))
                {
                    if (_weatherRoutingTarget == null)
                    {
                        _weatherRoutingTarget = new WeatherRoutingTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _weatherRoutingTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.GeneratorEnginesRunning))
                {
                    if (_auxilliaryTarget == null)
                    {
                        _auxilliaryTarget = new GeneratorEnginesRunningTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _auxilliaryTarget;
                }
                else if (SelectedParameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.GeneratorElectricalLoads))
                {
                    if (_generatorElectricLoadTarget == null)
                    {
                        _generatorElectricLoadTarget = new GeneratorElectricalLoadsTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                    }

                    SelectedTargetView = _generatorElectricLoadTarget;
                }
            }
        }

        /// <summary>
        /// Runs only when the list is non-empty and the parameter has non-blank comments. It
        /// creates the target for every category in the list, so SetCommentsList can gather from
        /// targets the user never opened. When several parameters share a ScaId, only the first
        /// creates the target, because an existing one is kept.
        /// </summary>
        private void SetDefaultComments()
        {
            // Checks both HasComments and non-blank Comments, so a flag with no text skips the
            // whole pass.
            if (_performanceParameterList != null
               && _performanceParameterList.Any()
               && _seempParameter != null
               && _seempParameter.HasComments
               && !string.IsNullOrWhiteSpace(_seempParameter.Comments))
            {
                // Each target is built while SharedObj points at its own parameter, unlike
                // OnSelectedParameterChanged, which always uses the selected one.
                foreach (SeempVesselMasterCommentViewModel parameter in _performanceParameterList)
                {
                    // Must be set before the constructor call inside this iteration, because the
                    // target reads the shared parameter when it is created.
                    _seempParameter.SharedObj = parameter;
                    _seempParameter.GraphDetails = _graphDetails;

                    // Uses the same category-to-target mapping as OnSelectedParameterChanged.
                    if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.Eoi))
                    {
                        if (_eeoiTarget == null)
                        {
                            _eeoiTarget = new EEOITargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.MainEngineConsumption))
                    {
                        if (_coTarget == null)
                        {
                            _coTarget = new COTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.FuelConsumption))
                    {
                        if (_fuelConsumptionTarget == null)
                        {
                            _fuelConsumptionTarget = new FuelConsumptionTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.CargoAchieved))
                    {
                        if (_cargoTarget == null)
                        {
                            _cargoTarget = new CargoTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.HullTrim))
                    {
                        if (_hullTarget == null)
                        {
                            _hullTarget = new HullOptimumTrimTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.MEPower))
                    {
                        if (_mainEngineLoadTarget == null)
                        {
                            _mainEngineLoadTarget = new MainEngineLoadTargetViewModel(NavigationContext, _seempParameter, _ncrValue, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.HumanResource))
                    {
                        if (_humanResourcesTarget == null)
                        {
                            _humanResourcesTarget = new HumanResourcesTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.MainEnginePerformanceCurve))
                    {
                        if (_mainEngineSFOCTarget == null)
                        {
                            _mainEngineSFOCTarget = new MainEngineTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.ShaftAlternator))
                    {
                        if (_shaftTarget == null)
                        {
                            _shaftTarget = new ShaftAlternatorTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.ShipSpecificParameters))
                    {
                        if (_shipSpecificTarget == null)
                        {
                            _shipSpecificTarget = new ShipSpecificTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.SteamPlant))
                    {
                        if (_steamPlantTarget == null)
                        {
                            _steamPlantTarget = new SteamPlantTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.TurboCharger))
                    {
                        if (_turboTarget == null)
                        {
                            _turboTarget = new TurboAlternatorViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.VoyageManagement))
                    {
                        if (_voyageManagementTarget == null)
                        {
                            _voyageManagementTarget = new VoyageManagementTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.WeatherRouting))
                    {
                        if (_weatherRoutingTarget == null)
                        {
                            _weatherRoutingTarget = new WeatherRoutingTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.GeneratorEnginesRunning))
                    {
                        if (_auxilliaryTarget == null)
                        {
                            _auxilliaryTarget = new GeneratorEnginesRunningTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                    else if (parameter.ScaId == EnumsHelper.GetKeyValue(SeempCategory.GeneratorElectricalLoads))
                    {
                        if (_generatorElectricLoadTarget == null)
                        {
                            _generatorElectricLoadTarget = new GeneratorElectricalLoadsTargetViewModel(NavigationContext, _seempParameter, RaiseCommandChange);
                        }
                    }
                }

                // Restores SharedObj to the selected parameter, so code that reads it later sees
                // the selection again rather than the last item in the loop.
                _seempParameter.SharedObj = _selectedParameter;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Re-evaluates only the save command. Each target receives this method as its change
        /// callback.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The position, header and parameter loads do not depend on each other and run in
        /// parallel. The later steps run one after another for two reasons. The NCR must be loaded
        /// before the comments are, and the voyage summary must be present before the comments load
        /// sets SelectedParameter, which copies _graphDetails into the targets.
        /// </summary>
        private async Task FetchDetailsAsync(CancellationToken token)
        {
            // The header detail load takes no token, so cancelling the fetch does not stop it.
            await Task.WhenAll(GetVesselPosition(token),
                               GetVesselHeaderDetail(_vesselId),
                               GetVesselParameterDetails(_vesselId, token));

            // Each step awaits the previous one; a step that was cancelled leaves its result unset
            // and the next step still runs.
            await GetSEEMPHeader(_seempParameter.SphId, token);
            await SetSeempVoyageSummaryAsync(_seempParameter.SphId, token);
            await GetSeempMasterComments(token);

            // SetDefaultComments runs last, after the comments list and the first selection exist.
            if (_seempParameter != null
               && _seempParameter.HasComments)
            {
                SetDefaultComments();
            }
        }

        /// <summary>
        /// A cancelled or null response leaves SeempHeader unchanged. Otherwise the entity is
        /// copied onto the shared parameter, where the targets holding that parameter can read it.
        /// </summary>
        private async Task GetSEEMPHeader(string sphId, CancellationToken token)
        {
            SeempHeaderResponse response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselSEEMPService.GetSeempHeaderById(sphId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // The third constructor argument is false here, as in the other row and header
                // wrappers in this class.
                SeempHeader = new SeempHeaderResponseViewModel(response, NavigationContext, false);

                if (SeempHeader != null && SeempParameter != null)
                {
                    // Writes onto the parameter object shared with every target.
                    SeempParameter.SeempHeader = SeempHeader.Entity;
                }
            }
        }

        /// <summary>
        /// Wraps each comment in a view model and selects the first one. The selection fires
        /// OnSelectedParameterChanged, which builds and shows that category's target. A null or
        /// empty response keeps the previous list and selection.
        /// </summary>
        private async Task GetSeempMasterComments(CancellationToken cancelToken)
        {
            List<SeempVesselMasterComment> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselSEEMPService.GetSeempVesselMasterComments(SeempParameter.SphId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Each comment is wrapped in order, so the list keeps the order the service
                // returned.
                PerformanceParameterList = new List<SeempVesselMasterCommentViewModel>(response.Select(x => new SeempVesselMasterCommentViewModel(x, NavigationContext, false)));

                // The response is non-empty here, so the first item is always chosen.
                SelectedParameter = PerformanceParameterList != null && PerformanceParameterList.Any()
                                    ? PerformanceParameterList.FirstOrDefault() : null;
            }
        }

        /// <summary>
        /// Resets to null before the call, so a cancelled load leaves null rather than rows from an
        /// earlier fetch.
        /// </summary>
        private async Task SetSeempVoyageSummaryAsync(string sphId, CancellationToken token)
        {
            // A cancelled or failed load keeps this null.
            _graphDetails = null;

            AddIsBusy();

            try
            {
                _graphDetails = await VMService.DataService.VesselSEEMPService.GetSeempVoyageSummary(sphId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The old position is disposed and cleared before the request, so the view shows none
        /// while loading and none if the load is cancelled. Unlike the other loaders, it does not
        /// mark the page busy.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            VesselPosition nextPosition = null;

            // Cleanup runs on the old position before the reference is dropped.
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            try
            {
                // Requests positions for the single current vessel and keeps the one with the
                // earliest DateOfArrival. Example: arrivals at t1 < t2 give the t1 position.
                nextPosition = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { _vesselId }, cancelToken))
                               .OrderBy(x => x.DateOfArrival).FirstOrDefault();
            }
            catch (OperationCanceledException) { }

            // A cancelled request or an empty result leaves VesselNextPosition null.
            if (nextPosition != null)
            {
                VesselNextPosition = new VesselPostionViewModel(nextPosition, NavigationContext);
            }
        }

        /// <summary>
        /// Reuses one header view model for the page's lifetime and only changes its vessel id
        /// before refreshing it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Created on first use and kept until Cleanup.
            if (VesselHeaderDetail == null)
            {
                // ID comes from the base class and is passed along with the navigation context.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // The new id must be set before RefreshDetail so the refresh loads the current vessel.
            VesselHeaderDetail.VesselId = vesselId;

            // Busy is added before the refresh and removed after it; this call takes no
            // cancellation token.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans and nulls every created target, the vessel header, the position, the selected
        /// parameter and the selected view, then drops the vessel, the parameter and two command
        /// references before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_eeoiTarget != null)
            {
                _eeoiTarget.Cleanup();
                _eeoiTarget = null;
            }

            if (_cargoTarget != null)
            {
                _cargoTarget.Cleanup();
                _cargoTarget = null;
            }

            if (_coTarget != null)
            {
                _coTarget.Cleanup();
                _coTarget = null;
            }

            if (_generatorElectricLoadTarget != null)
            {
                _generatorElectricLoadTarget.Cleanup();
                _generatorElectricLoadTarget = null;
            }

            if (_fuelConsumptionTarget != null)
            {
                _fuelConsumptionTarget.Cleanup();
                _fuelConsumptionTarget = null;
            }

            if (_hullTarget != null)
            {
                _hullTarget.Cleanup();
                _hullTarget = null;
            }

            if (_humanResourcesTarget != null)
            {
                _humanResourcesTarget.Cleanup();
                _humanResourcesTarget = null;
            }

            if (_mainEngineLoadTarget != null)
            {
                _mainEngineLoadTarget.Cleanup();
                _mainEngineLoadTarget = null;
            }

            if (_mainEngineSFOCTarget != null)
            {
                _mainEngineSFOCTarget.Cleanup();
                _mainEngineSFOCTarget = null;
            }

            if (_shaftTarget != null)
            {
                _shaftTarget.Cleanup();
                _shaftTarget = null;
            }

            if (_shipSpecificTarget != null)
            {
                _shipSpecificTarget.Cleanup();
                _shipSpecificTarget = null;
            }

            if (_steamPlantTarget != null)
            {
                _steamPlantTarget.Cleanup();
                _steamPlantTarget = null;
            }

            if (_turboTarget != null)
            {
                _turboTarget.Cleanup();
                _turboTarget = null;
            }

            if (_voyageManagementTarget != null)
            {
                _voyageManagementTarget.Cleanup();
                _voyageManagementTarget = null;
            }

            if (_weatherRoutingTarget != null)
            {
                _weatherRoutingTarget.Cleanup();
                _weatherRoutingTarget = null;
            }

            if (_auxilliaryTarget != null)
            {
                _auxilliaryTarget.Cleanup();
                _auxilliaryTarget = null;
            }

            // The vessel and the navigation parameter are only dereferenced here, with no Cleanup
            // call.
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            // Dropping the shared parameter detaches it from this page; the targets that held it
            // were cleaned above.
            if (_seempParameter != null)
            {
                _seempParameter = null;
            }

            // The header detail was created by this page in GetVesselHeaderDetail, so it is
            // cleaned here.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }

            // The selected parameter is cleaned individually; the other items in
            // PerformanceParameterList are not touched here.
            if (_selectedParameter != null)
            {
                _selectedParameter.Cleanup();
                _selectedParameter = null;
            }

            if (_selectedTargetView != null)
            {
                _selectedTargetView.Cleanup();
                _selectedTargetView = null;
            }

            // Clearing these fields means a later read of the command properties would build new
            // command instances.
            _vesselSetupCommand = null;
            _navigateToVoyageDetailsCommand = null;

            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }

        #endregion
    }
}
