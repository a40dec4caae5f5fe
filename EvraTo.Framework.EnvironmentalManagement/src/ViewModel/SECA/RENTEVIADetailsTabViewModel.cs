/*
 * Shows the details of one change-over record for a vessel as a tab: the change-over hours, the
 * engine, generator and boiler hours, and the stage sections (start fuel change-over, complete
 * fuel change-over, entry, exit, return change-over and complete change-over). Refresh stores the
 * parameter, replaces the stage view models with empty ones, hides every section and starts a
 * chain of loads that share one cancellation token. Tank capacities load first; then the
 * change-over hours and the stage records load side by side, and each result fills its section,
 * works out tank fill percentages and turns visibility on. CalculateMaxDate combines the start
 * dates with the equipment hours and broadcasts the resulting limits through the MvvmLight
 * Messenger. The edit commands are enabled by the record's current stage and open dialogs with a
 * RENTEVIAParameter that carries the dates and quantities to validate against, and Cleanup
 * releases the child view models and the parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    /// <summary>
    /// Tab view model whose shared state is the stored parameter, the vessel id, the tank capacity
    /// list and the stage view models; the async loads and the edit commands all read and write
    /// these same fields.
    /// </summary>
    public class RENTEVIADetailsTabViewModel : TabItemViewModel<RENTEVIADetailResponseViewModel>
    {
        #region Private Members      

        /// <summary>
        /// Set at the start of every Refresh call, including a null one, in which case each Can...
        /// check returns false. The edit commands and the loads read the record id and current
        /// stage from it, and Cleanup releases it.
        /// </summary>
        private RENTEVIADetailResponseViewModel _parameter;
        /// <summary>
        /// Copied from the parameter on each non-null Refresh and sent with the tank capacity load,
        /// the change-over hours request and every dialog parameter.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Filled by the first load of each Refresh and read by every Refresh... method to look up
        /// capacities by grade type. Refresh does not clear it, so a previous record's list stays
        /// until a new load replaces it; it is also handed to the start dialog as sharedObject.
        /// </summary>
        private List<RenteviaTankCapacityDetail> tankCapacityList = null;
        /// <summary>
        /// Holds the equipment hours that have a value, in engine, generator, boiler order. It
        /// stays null until CalculateMaxDate first runs, and each call replaces it with a new list.
        /// </summary>
        private List<decimal?> hoursList = null;
        /// <summary>
        /// Three states are kept apart: null, true and false. Only an explicit false changes how
        /// the entry and exit dialogs are opened.
        /// </summary>
        private bool? _isFromChangeOverHours = null;
        /// <summary>
        /// Section visibility flags; SetVisibility turns all eight off at the start of each
        /// Refresh, and the load results turn them back on one by one.
        /// </summary>
        private bool _isMapVisible;
        private bool _isChangeOverVisible;
        private bool _isStartChangeOverVisible;
        private bool _isCompleteFuelChangeOverVisible;
        private bool _isRENTEVIAEntryVisible;
        private bool _isRENTEVIAExitVisible;
        private bool _isExitChangeOverVisible;
        private bool _isCompleteChangeOverVisible;
        private bool _hasEditRENTEVIAStepsRights;
        private bool _hasEditRights;
        #endregion

        #region Public Properties      

        public bool? IsFromChangeOverHours
        {
            get { return _isFromChangeOverHours; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when the new value
            // differs from the old one, and the same holds for every property below.
            set { Set(() => IsFromChangeOverHours, ref _isFromChangeOverHours, value); }
        }

        /// <summary>
        /// Worked out when the stage records arrive, from the record count, whether an entry stage
        /// exists and IsVesselView.
        /// </summary>
        public bool IsMapVisible
        {
            get
            {
                return _isMapVisible;
            }
            set
            {
                Set(() => IsMapVisible, ref _isMapVisible, value);
            }
        }

        /// <summary>
        /// Written by both parallel loads and by several stages inside RefreshDetails, so the value
        /// seen last is whichever assignment ran last.
        /// </summary>
        public bool IsChangeOverVisible
        {
            get
            {
                return _isChangeOverVisible;
            }
            set
            {
                Set(() => IsChangeOverVisible, ref _isChangeOverVisible, value);
            }
        }

        public bool IsStartChangeOverVisible
        {
            get
            {
                return _isStartChangeOverVisible;
            }
            set
            {
                Set(() => IsStartChangeOverVisible, ref _isStartChangeOverVisible, value);
            }
        }

        /// <summary>
        /// Turned on when a complete fuel change-over record is found.
        /// </summary>
        public bool IsCompleteFuelChangeOverVisible
        {
            get
            {
                return _isCompleteFuelChangeOverVisible;
            }
            set
            {
                Set(() => IsCompleteFuelChangeOverVisible, ref _isCompleteFuelChangeOverVisible, value);
            }
        }

        /// <summary>
        /// Turned on when an entry record is found; the entry also decides IsChangeOverVisible from
        /// the record count.
        /// </summary>
        public bool IsRENTEVIAEntryVisible
        {
            get
            {
                return _isRENTEVIAEntryVisible;
            }
            set
            {
                Set(() => IsRENTEVIAEntryVisible, ref _isRENTEVIAEntryVisible, value);
            }
        }

        /// <summary>
        /// Turned on when an exit record is found.
        /// </summary>
        public bool IsRENTEVIAExitVisible
        {
            get
            {
                return _isRENTEVIAExitVisible;
            }
            set
            {
                Set(() => IsRENTEVIAExitVisible, ref _isRENTEVIAExitVisible, value);
            }
        }

        /// <summary>
        /// Set either from the exit record's remark rule or by finding a return change-over record,
        /// whichever runs later.
        /// </summary>
        public bool IsExitChangeOverVisible
        {
            get
            {
                return _isExitChangeOverVisible;
            }
            set
            {
                Set(() => IsExitChangeOverVisible, ref _isExitChangeOverVisible, value);
            }
        }

        /// <summary>
        /// Turned on when a complete change-over record is found.
        /// </summary>
        public bool IsCompleteChangeOverVisible
        {
            get
            {
                return _isCompleteChangeOverVisible;
            }
            set
            {
                Set(() => IsCompleteChangeOverVisible, ref _isCompleteChangeOverVisible, value);
            }
        }

        public bool HasEditRENTEVIAStepsRights
        {
            get
            {
                return _hasEditRENTEVIAStepsRights;
            }
            set
            {
                Set(() => HasEditRENTEVIAStepsRights, ref _hasEditRENTEVIAStepsRights, value);
            }
        }

        public bool HasEditRights
        {
            get
            {
                return _hasEditRights;
            }
            set
            {
                Set(() => HasEditRights, ref _hasEditRights, value);
            }
        }

        /// <summary>
        /// Replaced by an empty instance on every non-null Refresh and then filled in place by
        /// RefreshStartChangeOverDetails. CalculateMaxDate reads its three start dates, and the
        /// complete fuel dialog reads its quantities.
        /// </summary>
        private RENTEVIAFuelChangeOverViewModel _renteviaStartFuelChangeOver;
        public RENTEVIAFuelChangeOverViewModel RENTEVIAStartFuelChangeOver
        {
            get
            {
                return _renteviaStartFuelChangeOver;
            }
            set
            {
                Set(() => RENTEVIAStartFuelChangeOver, ref _renteviaStartFuelChangeOver, value);
            }
        }

        /// <summary>
        /// Its EndDate and quantities are passed as the limits to the entry dialog.
        /// </summary>
        private RENTEVIAFuelChangeOverViewModel _renteviaCompleteFuelChangeOver;
        public RENTEVIAFuelChangeOverViewModel RENTEVIACompleteFuelChangeOver
        {
            get
            {
                return _renteviaCompleteFuelChangeOver;
            }
            set
            {
                Set(() => RENTEVIACompleteFuelChangeOver, ref _renteviaCompleteFuelChangeOver, value);
            }
        }

        /// <summary>
        /// Its StartDate and quantities are passed as the limits to the exit dialog.
        /// </summary>
        private RENTEVIAFuelChangeOverViewModel _renteviaEntry;
        public RENTEVIAFuelChangeOverViewModel RENTEVIAEntry
        {
            get
            {
                return _renteviaEntry;
            }
            set
            {
                Set(() => RENTEVIAEntry, ref _renteviaEntry, value);
            }
        }

        /// <summary>
        /// Its EndDate is the fallback date for the complete change-over dialog.
        /// </summary>
        private RENTEVIAFuelChangeOverViewModel _renteviaExit;
        public RENTEVIAFuelChangeOverViewModel RENTEVIAExit
        {
            get
            {
                return _renteviaExit;
            }
            set
            {
                Set(() => RENTEVIAExit, ref _renteviaExit, value);
            }
        }

        /// <summary>
        /// Its StartDate and quantities are passed as the limits to the complete change-over
        /// dialog.
        /// </summary>
        private RENTEVIAFuelChangeOverViewModel _exitChangeOver;
        public RENTEVIAFuelChangeOverViewModel ExitChangeOver
        {
            get
            {
                return _exitChangeOver;
            }
            set
            {
                Set(() => ExitChangeOver, ref _exitChangeOver, value);
            }
        }

        /// <summary>
        /// Filled from the complete change-over record; no dialog reads values from it.
        /// </summary>
        private RENTEVIAFuelChangeOverViewModel _completeChangeOver;
        public RENTEVIAFuelChangeOverViewModel CompleteChangeOver
        {
            get
            {
                return _completeChangeOver;
            }
            set
            {
                Set(() => CompleteChangeOver, ref _completeChangeOver, value);
            }
        }

        /// <summary>
        /// Built from the change-over hours response; Refresh does not reset it, so it is replaced
        /// only when a new response arrives.
        /// </summary>
        private RENTEVIADetailViewModel _renteviaDetail;
        public RENTEVIADetailViewModel RENTEVIADetail
        {
            get
            {
                return _renteviaDetail;
            }
            set
            {
                Set(() => RENTEVIADetail, ref _renteviaDetail, value);
            }
        }


        /// <summary>
        /// Holds the first engine entry of the change-over hours response. Its Hours feeds
        /// CalculateMaxDate and its equipment detail id is sent by the engine image command.
        /// </summary>
        private RENTEVIAEquipmentDetailViewModel _engineDetail;
        public RENTEVIAEquipmentDetailViewModel EngineDetail
        {
            get
            {
                return _engineDetail;
            }
            set
            {
                Set(() => EngineDetail, ref _engineDetail, value);
            }
        }

        /// <summary>
        /// Holds the first generator entry of the response; used the same way as the engine detail.
        /// </summary>
        private RENTEVIAEquipmentDetailViewModel _generatorDetail;
        public RENTEVIAEquipmentDetailViewModel GeneratorDetail
        {
            get
            {
                return _generatorDetail;
            }
            set
            {
                Set(() => GeneratorDetail, ref _generatorDetail, value);
            }
        }

        /// <summary>
        /// Holds the first boiler entry of the response; used by DisplayImage and CalculateMaxDate.
        /// </summary>
        private RENTEVIAEquipmentDetailViewModel _boilerDetail;
        public RENTEVIAEquipmentDetailViewModel BoilerDetail
        {
            get
            {
                return _boilerDetail;
            }
            set
            {
                Set(() => BoilerDetail, ref _boilerDetail, value);
            }
        }

        #endregion

        #region RelayCommands
        private RelayCommand _engineImageCommand;
        public RelayCommand EngineImageCommand
        {
            get
            {
                // Created on the first read and then reused; Cleanup nulls the backing field, so
                // the next read after a cleanup builds a new command.
                return _engineImageCommand ?? (_engineImageCommand = new RelayCommand(DisplayEngineImage));
            }
        }

        private RelayCommand _generatorImageCommand;
        public RelayCommand GeneratorImageCommand
        {
            get
            {
                return _generatorImageCommand ?? (_generatorImageCommand = new RelayCommand(DisplayGeneratorImage));
            }
        }

        private RelayCommand _boilerImageCommand;
        public RelayCommand BoilerImageCommand
        {
            get
            {
                // The boiler command is bound to DisplayImage, which reads BoilerDetail.
                return _boilerImageCommand ?? (_boilerImageCommand = new RelayCommand(DisplayImage));
            }
        }

        private RelayCommand _viewMapCommand;
        public RelayCommand ViewMapCommand
        {
            get
            {
                return _viewMapCommand ?? (_viewMapCommand = new RelayCommand(ViewMap));
            }
        }


        private RelayCommand _editChangeOverHoursCommand;
        public RelayCommand EditChangeOverHoursCommand
        {
            get
            {
                // Each edit command pairs an action with a Can... predicate that reads _parameter;
                // RaiseCommandChanges makes the UI re-query these after a Refresh.
                return _editChangeOverHoursCommand ?? (_editChangeOverHoursCommand =
                    new RelayCommand(EditChangeOverHours, CanEditChangeOverHours));
            }
        }

        private RelayCommand _editStartFuelChangeOverHoursCommand;
        public RelayCommand EditStartFuelChangeOverHoursCommand
        {
            get
            {
                return _editStartFuelChangeOverHoursCommand ?? (_editStartFuelChangeOverHoursCommand =
                    new RelayCommand(EditStartFuelChangeOverHours, CanEditStartFuelChange));
            }
        }

        private RelayCommand _editCompleteFuelChangeOverHoursCommand;
        public RelayCommand EditCompleteFuelChangeOverHoursCommand
        {
            get
            {
                return _editCompleteFuelChangeOverHoursCommand ?? (_editCompleteFuelChangeOverHoursCommand =
                    new RelayCommand(EditCompleteFuelChangeOverHours, CanEditCompleteFuelChangeOverHours));
            }
        }

        private RelayCommand _editRENTEVIAEntryCommand;
        public RelayCommand EditRENTEVIAEntryCommand
        {
            get
            {
                return _editRENTEVIAEntryCommand ?? (_editRENTEVIAEntryCommand =
                    new RelayCommand(EditRENTEVIAEntry, CanEditRENTEVIAEntry));
            }
        }

        private RelayCommand _editRENTEVIAExitCommand;
        public RelayCommand EditRENTEVIAExitCommand
        {
            get
            {
                return _editRENTEVIAExitCommand ?? (_editRENTEVIAExitCommand =
                    new RelayCommand(EditRENTEVIAExit, CanEditRENTEVIAExit));
            }
        }

        private RelayCommand _editCompleteChangeOverCommand;
        public RelayCommand EditCompleteChangeOverCommand
        {
            get
            {
                return _editCompleteChangeOverCommand ?? (_editCompleteChangeOverCommand =
                    new RelayCommand(EditCompleteChangeOver, CanEditCompleteChangeOver));
            }
        }
        
        #endregion RelayCommands

        #region Constructor

        /// <summary>
        /// Both constructors pass the tab header "DETAILS" and the same two flags to the base tab.
        /// </summary>
        public RENTEVIADetailsTabViewModel(INavigationContext context) : base(context, "DETAILS", true, false) { }

        /// <summary>
        /// Parameterless constructor for the designer; it runs on NavigationContext.DesignContext()
        /// instead of a real context.
        /// </summary>
        public RENTEVIADetailsTabViewModel() : base(NavigationContext.DesignContext(), "DETAILS", true, false) { }

        #endregion Constructor

        #region Override Methods

        /// <summary>
        /// Resets every stage view model, cancels any earlier load, and starts a new one. A null
        /// parameter leaves the current state untouched.
        /// </summary>
        public override void Refresh(RENTEVIADetailResponseViewModel parameter)
        {
            // Stored before the null check, so a null parameter also replaces the previous one.
            this._parameter = parameter;
            if (this._parameter != null)
            {
                // New, empty stage models are created on each refresh so that values from an
                // earlier record do not remain when a stage has no data this time.
                this.RENTEVIAStartFuelChangeOver = new RENTEVIAFuelChangeOverViewModel(base.NavigationContext, false);
                this.RENTEVIACompleteFuelChangeOver = new RENTEVIAFuelChangeOverViewModel(base.NavigationContext, false);
                this.RENTEVIAEntry = new RENTEVIAFuelChangeOverViewModel(base.NavigationContext, false);
                this.RENTEVIAExit = new RENTEVIAFuelChangeOverViewModel(base.NavigationContext, false);
                this.ExitChangeOver = new RENTEVIAFuelChangeOverViewModel(base.NavigationContext, false);
                this.CompleteChangeOver = new RENTEVIAFuelChangeOverViewModel(base.NavigationContext, false);
                // Taken from the parameter, not from Entity, and used by every later request.
                this._vesselId = this._parameter.VesselId;

                // Copied to the bindable property so the view can react to it.
                this.IsFromChangeOverHours = this._parameter.IsFromChangeOverHour;
                // All sections start hidden; the load results turn on only the stages that were
                // found.
                SetVisibility();
                // The earlier token is released before the new one is made, so results from a
                // previous record's loads are cancelled and not mixed in.
                ReleaseCurrentCancelationToken();
                // The new token is passed down through the whole load chain, so one cancellation
                // stops every stage of it.
                CancellationToken token = this.CreateCurrentCancelationToken();

                // Not awaited; the load finishes in the background while command states and the
                // base refresh update at once.
                Task task1 = Task.WhenAll(GetRenteviaTankCapacityDetail(token));
                // Runs after _parameter is replaced, so the predicates see the new record's stage
                // and deleted flag.
                this.RaiseCommandChanges();
                // The base refresh runs last; ViewMap later reads the base Parameter.
                base.Refresh(parameter);
            }
        }

        /// <summary>
        /// Loads the vessel's tank capacities first, then the change-over hours and stage records
        /// that depend on them.
        /// </summary>
        private async Task GetRenteviaTankCapacityDetail(CancellationToken cancelToken)
        {
            // The busy count goes up here and is lowered in the finally block, so it drops again
            // whether the load succeeds, is cancelled or throws.
            this.AddIsBusy();

            try
            {
                // Cancellation is swallowed here, leaving tankCapacityList as it was and letting
                // the null check below decide whether to go on.
                tankCapacityList = await this.VMService.DataService.VesselServiceCoreAPI.GetRenteviaTankCapacityDetail(_vesselId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Both detail loads need the tank capacities for their percentages, so they start only
            // after those load; if the load was cancelled or returned null, nothing more loads.
            if (tankCapacityList != null)
            {

                // The two loads run side by side and are not awaited; each one manages its own
                // busy count.
                Task task1 = Task.WhenAll(
                             GetRENTEVIADetails(cancelToken),
                             GetRENTEVIAFuelChangeOverDetail(cancelToken));
            }
        }

        /// <summary>
        /// Turns all eight section flags off, including the map; nothing else is reset here.
        /// </summary>
        private void SetVisibility()
        {
            this.IsChangeOverVisible = false;
            this.IsCompleteChangeOverVisible = false;
            this.IsCompleteFuelChangeOverVisible = false;
            this.IsStartChangeOverVisible = false;
            this.IsRENTEVIAEntryVisible = false;
            this.IsRENTEVIAExitVisible = false;
            this.IsExitChangeOverVisible = false;
            this.IsMapVisible = false;

        }

        /// <summary>
        /// Asks the UI to re-query each edit command after the parameter changes.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (this.EditChangeOverHoursCommand != null)
            {
                this.EditChangeOverHoursCommand.RaiseCanExecuteChanged();
            }

            if (this.EditStartFuelChangeOverHoursCommand != null)
            {
                this.EditStartFuelChangeOverHoursCommand.RaiseCanExecuteChanged();
            }

            if (this.EditCompleteFuelChangeOverHoursCommand != null)
            {
                this.EditCompleteFuelChangeOverHoursCommand.RaiseCanExecuteChanged();
            }

            if (this.EditRENTEVIAEntryCommand != null)
            {
                this.EditRENTEVIAEntryCommand.RaiseCanExecuteChanged();
            }

            if (this.EditRENTEVIAExitCommand != null)
            {
                this.EditRENTEVIAExitCommand.RaiseCanExecuteChanged();
            }

            if (this.EditCompleteChangeOverCommand != null)
            {
                this.EditCompleteChangeOverCommand.RaiseCanExecuteChanged();
            }

        }

        /// <summary>
        /// Each edit command is enabled only for the record's current stage and never for a deleted
        /// record. Change-over hours can be edited only before any stage exists.
        /// </summary>
        private bool CanEditChangeOverHours()
        {
            // True for a live record with no stage yet, e.g. CurrentStageId null and IsDeleted
            // false enables the command; once any stage id is set it is disabled.
            return this._parameter != null && !this._parameter.IsDeleted && this._parameter.CurrentStageId == null;
        }

        private bool CanEditStartFuelChange()
        {
            // The current stage id is compared as a string with the key that EnumsHelper gives for
            // the stage enum value, so exactly one stage key enables each command.
            return this._parameter != null && !this._parameter.IsDeleted && this._parameter.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver);
        }

        private bool CanEditCompleteFuelChangeOverHours()
        {
            return this._parameter != null && !this._parameter.IsDeleted && this._parameter.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.CompleteFuelChangeOver);
        }

        private bool CanEditRENTEVIAEntry()
        {
            return this._parameter != null && !this._parameter.IsDeleted && this._parameter.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAEntry);
        }

        private bool CanEditRENTEVIAExit()
        {
            // Exit and return changeover share one edit action, so either current stage enables
            // it.
            return this._parameter != null && !this._parameter.IsDeleted && (this._parameter.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAExit) || this._parameter.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitChangeOver));
        }
        /// <summary>
        /// Loads every stage record of the current detail id and hands the list to RefreshDetails;
        /// it runs side by side with GetRENTEVIADetails under the same token.
        /// </summary>
        private async Task GetRENTEVIAFuelChangeOverDetail(CancellationToken token)
        {
            this.AddIsBusy();

            try
            {
                // Without a detail id there is nothing to load, so the sections stay hidden as
                // SetVisibility left them.
                if (this._parameter != null && this._parameter.Entity != null && this._parameter.Entity.RENTEVIADetailId != null)
                {

                    //RENTEVIA Fuel Change Over
                    var ecafuelChangeOverRequest = new GetRENTEVIAFuelChangeOverDetailRequest
                    {
                        RenteviaDetailId = this._parameter.Entity.RENTEVIADetailId,
                        StageIds = new List<string>() { }
                    };


                    // A cancelled request lands in the empty catch below, so neither the map flag
                    // nor the sections change.
                    var listFuelChangeOver = await this.VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAFuelChangeOverDetail(ecafuelChangeOverRequest, token);
                    if (listFuelChangeOver != null)
                    {
                        // The map is offered only for short records, two stages or fewer, that
                        // include an area entry, and never in the vessel view.
                        IsMapVisible = (listFuelChangeOver.Count <= 2 && listFuelChangeOver.Any(x => x.LatLongStageId != null && x.LatLongStageId.Equals(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAEntry))) && !IsVesselView);
                        // The list is passed on whole; RefreshDetails picks out each stage by its
                        // LatLongStageId.
                        RefreshDetails(listFuelChangeOver);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the change-over hours and equipment details for the record and then works out the
        /// date limit from the equipment hours.
        /// </summary>
        private async Task GetRENTEVIADetails(CancellationToken token)
        {
            // Stays null if the request is cancelled, which skips everything after the finally
            // block.
            RENTEVIADetail changeOverDetails = null;
            this.AddIsBusy();

            try
            {   
                // Reads _parameter.Entity without a null check; this method is started only from
                // GetRenteviaTankCapacityDetail, after Refresh has set _parameter.
                changeOverDetails = await this.VMService.DataService.VesselServiceCoreAPI.GetChangeOverHoursDetail(new GetChangeOverHoursDetailRequest
                {
                    VesselID = this._vesselId,
                    RenteviaDetailId = this._parameter.Entity.RENTEVIADetailId
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null response, from cancellation or from the service, leaves the detail and
            // equipment view models as they were.
            if (changeOverDetails != null)
            {
                // The changeover hours block shows straight away only while no stage has been
                // recorded yet.
                if (_parameter != null && _parameter.CurrentStageId == null)
                {
                    IsChangeOverVisible = true;
                }
                // A new detail view model is made for each response, replacing the previous one.
                this.RENTEVIADetail = new RENTEVIADetailViewModel(changeOverDetails, base.NavigationContext);
                if (changeOverDetails.ListOfEquipmentDetail != null)
                {
                    // Only the first equipment entry of each type is used; a type that is absent
                    // leaves its previous detail in place.
                    var engineDetail = changeOverDetails.ListOfEquipmentDetail.Where(x => x.EquipmentTypeID.Equals(EnumsHelper.GetKeyValue(EquipmentType.Engine))).FirstOrDefault();
                    var generatorDetail = changeOverDetails.ListOfEquipmentDetail.Where(x => x.EquipmentTypeID.Equals(EnumsHelper.GetKeyValue(EquipmentType.Generator))).FirstOrDefault();
                    var boilerDetail = changeOverDetails.ListOfEquipmentDetail.Where(x => x.EquipmentTypeID.Equals(EnumsHelper.GetKeyValue(EquipmentType.Boiler))).FirstOrDefault();
                    if (engineDetail != null)
                    {
                        EngineDetail = new RENTEVIAEquipmentDetailViewModel(engineDetail, base.NavigationContext, false);
                    }

                    if (generatorDetail != null)
                    {
                        GeneratorDetail = new RENTEVIAEquipmentDetailViewModel(generatorDetail, base.NavigationContext, false);
                    }

                    if (boilerDetail != null)
                    {
                        BoilerDetail = new RENTEVIAEquipmentDetailViewModel(boilerDetail, base.NavigationContext, false);
                    }

                    // This runs after the equipment details are set, because CalculateMaxDate
                    // reads their hours. It may run before or after the start stage is filled by
                    // the parallel changeover load, so RefreshStartChangeOverDetails recalculates
                    // it as well.
                    DateTime? dateToValidate = CalculateMaxDate();
                    // When no date or no hours exist yet, CalculateMaxDate returns null and no
                    // message is sent.
                    if (dateToValidate.HasValue)
                    {
                        // The date is broadcast under the "ValidDate" token; only a value is sent,
                        // never null.
                        Messenger.Default.Send(dateToValidate, "ValidDate");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the latest allowed date from the recorded start dates and the equipment
        /// changeover hours, and returns null when either list is missing.
        /// </summary>
        private DateTime? CalculateMaxDate()
        {
            // Collects the start date of the engine and, when present, the generator and boiler
            // start dates.
            List<DateTime?> dateList = new List<DateTime?>();
            // hoursList is rebuilt on every call and later read by
            // EditCompleteFuelChangeOverHours, so that command relies on this having run first.
            hoursList = new List<decimal?>();

            // Reads RENTEVIAStartFuelChangeOver, which every non-null Refresh sets to a new
            // instance before any load starts.
            dateList.Add(RENTEVIAStartFuelChangeOver.StartDate);

            if (RENTEVIAStartFuelChangeOver.GeneratorStartDate != null)
            {
                dateList.Add(RENTEVIAStartFuelChangeOver.GeneratorStartDate);
            }

            if (RENTEVIAStartFuelChangeOver.BoilerStartDate != null)
            {
                dateList.Add(RENTEVIAStartFuelChangeOver.BoilerStartDate);
            }

            // Each piece of equipment adds its hours only when both its view model and its Hours
            // value exist, so hoursList may hold 0 to 3 values.
            if (EngineDetail != null && EngineDetail.Hours.HasValue)
            {
                hoursList.Add(EngineDetail.Hours);
            }

            if (GeneratorDetail != null && GeneratorDetail.Hours.HasValue)
            {
                hoursList.Add(GeneratorDetail.Hours);
            }

            if (BoilerDetail != null && BoilerDetail.Hours.HasValue)
            {
                hoursList.Add(BoilerDetail.Hours);
            }

            // A date and at least one equipment hours value are both needed. The start date is
            // always in the list even when null, so only dates that have a value count. Max over
            // nullable dates skips nulls.
            if (dateList != null && dateList.Any(x => x.HasValue) && hoursList != null && hoursList.Any())
            {


                // The allowed date is the latest start date plus the largest changeover hours,
                // e.g. a latest start of 06:00 and hours of 2, 3.5 and 1 give 09:30.
                DateTime? maxDateValue = dateList.Max();
                // Max over decimal? skips nulls, and the result is cast to double because
                // DateTime.AddHours takes a double.
                maxDateValue = maxDateValue.Value.AddHours((double)hoursList.Max());

                // The largest hours value is broadcast under "maxHours" so that listeners can
                // validate against the same limit used for the date.
                Messenger.Default.Send(hoursList.Max(), "maxHours");
                // The returned value is also broadcast by the callers under "ValidDate"; this
                // method itself sends only the hours.
                return maxDateValue;
            }
            else
            {
                // hoursList has already been rebuilt by this point, so callers that read it after
                // this call see the new values even though no date is returned.
                return null;
            }
        }


        /// <summary>
        /// Opens the component image dialog for the boiler's equipment detail id; BoilerDetail must
        /// have been set by GetRENTEVIADetails.
        /// </summary>
        private void DisplayImage()
        {
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(base.NavigationContext, BoilerDetail.RENTEVIAEquipmentDetailID);
        }

        /// <summary>
        /// Opens the same dialog for the engine's equipment detail id.
        /// </summary>
        private void DisplayEngineImage()
        {
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(base.NavigationContext, EngineDetail.RENTEVIAEquipmentDetailID);
        }

        /// <summary>
        /// Opens the same dialog for the generator's equipment detail id.
        /// </summary>
        private void DisplayGeneratorImage()
        {
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(base.NavigationContext, GeneratorDetail.RENTEVIAEquipmentDetailID);
        }

        /// <summary>
        /// Fills each stage section from the loaded records and turns on the sections that have
        /// data. The order matters because later stages overwrite IsChangeOverVisible.
        /// </summary>
        private void RefreshDetails(List<RENTEVIAFuelChangeOver> listFuelChangeOver)
        {
            // All start records are kept, not only the first, because the start stage holds one
            // record per piece of equipment.
            var listRENTEVIAStartFuelChangeOver = listFuelChangeOver.Where(x => x.LatLongStageId != null && x.LatLongStageId.Equals(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver))).ToList().Select(x => new RENTEVIAFuelChangeOverViewModel(x, base.NavigationContext, false)).ToList();
            if (listRENTEVIAStartFuelChangeOver != null && listRENTEVIAStartFuelChangeOver.Any())
            {
                IsChangeOverVisible = true;
                IsStartChangeOverVisible = true;
                this.RefreshStartChangeOverDetails(listRENTEVIAStartFuelChangeOver);
            }

            // For this stage only the first matching record is used.
            var completeFuelChangeOver = listFuelChangeOver.Where(x => x.LatLongStageId != null && x.LatLongStageId.Equals(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.CompleteFuelChangeOver))).ToList().Select(x => new RENTEVIAFuelChangeOverViewModel(x, base.NavigationContext, false)).ToList().FirstOrDefault();
            if (completeFuelChangeOver != null)
            {
                IsChangeOverVisible = true;
                IsCompleteFuelChangeOverVisible = true;
                this.RefreshCompleteFuelChangeOver(completeFuelChangeOver);
            }

            // For the entry stage only the first matching record is used.
            var renteviaEntry = listFuelChangeOver.Where(x => x.LatLongStageId != null && x.LatLongStageId.Equals(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAEntry))).ToList().Select(x => new RENTEVIAFuelChangeOverViewModel(x, base.NavigationContext, false)).ToList().FirstOrDefault();
            if (renteviaEntry != null)
            {
                // With only entry and exit recorded (two records or fewer) the changeover block
                // stays hidden; this can override the visibility set by earlier stages in this
                // method.
                IsChangeOverVisible = listFuelChangeOver.Count > 2;
                IsRENTEVIAEntryVisible = true;
                this.RefreshRENTEVIAEntry(renteviaEntry);
            }

            // LastOrDefault takes the latest exit record when the area was exited more than once;
            // the other stages take the first record.
            var renteviaExist = listFuelChangeOver.Where(x => x.LatLongStageId != null && x.LatLongStageId.Equals(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAExit))).ToList().Select(x => new RENTEVIAFuelChangeOverViewModel(x, base.NavigationContext, false)).ToList().LastOrDefault();
            if (renteviaExist != null)
            {
                // The exit applies the same record-count rule as the entry, e.g. one entry and one
                // exit record give a count of 2 and keep the block hidden.
                IsChangeOverVisible = listFuelChangeOver.Count > 2;
                IsRENTEVIAExitVisible = true;
                // Shows the return changeover section when the exit says no further changeover is
                // needed but gives a remark, matching the second condition used to pick the exit
                // changeover record below.
                IsExitChangeOverVisible = !renteviaExist.AnotherChangeOverRequired && !string.IsNullOrWhiteSpace(renteviaExist.AnotherChangeOverRemark);
                this.RefreshRENTEVIAExit(renteviaExist);
            }

            // The && binds tighter than ||, so a record also counts as the return changeover when
            // it has a remark and AnotherChangeOverRequired is false, whatever its stage id.
            // LastOrDefault keeps the most recent such record.
            var exitChangeOver = listFuelChangeOver.Where(x => x.LatLongStageId != null && x.LatLongStageId.Equals(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitChangeOver)) || (!string.IsNullOrWhiteSpace(x.AnotherChangeOverRemark) && !x.AnotherChangeOverRequired)).ToList().Select(x => new RENTEVIAFuelChangeOverViewModel(x, base.NavigationContext, false)).ToList().LastOrDefault();
            if (exitChangeOver != null)
            {
                IsChangeOverVisible = true;
                IsExitChangeOverVisible = true;
                this.RefreshExitChangeOver(exitChangeOver);
            }

            // The complete change-over stage sets IsChangeOverVisible to true last, so when it
            // exists the block is shown whatever the entry or exit decided.
            var completeChangeOver = listFuelChangeOver.Where(x => x.LatLongStageId != null && x.LatLongStageId.Equals(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.CompleteChangeOver))).ToList().Select(x => new RENTEVIAFuelChangeOverViewModel(x, base.NavigationContext, false)).ToList().FirstOrDefault();
            if (completeChangeOver != null)
            {
                IsChangeOverVisible = true;
                IsCompleteChangeOverVisible = true;
                this.RefreshCompleteChangeOver(completeChangeOver);
            }

        }



       
        /// <summary>
        /// Copies the record into CompleteChangeOver field by field instead of replacing the view
        /// model, so bindings to the existing instance stay live.
        /// </summary>
        private void RefreshCompleteChangeOver(RENTEVIAFuelChangeOverViewModel completeChangeOver)
        {
            // Capacity is looked up by matching the tank's grade type against the record's from/to
            // specification; the first match wins, and a grade with no tank entry gives capacity
            // 0.
            decimal capacityFrom = tankCapacityList.Where(x => x.GrdType == completeChangeOver.GrdFromSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == completeChangeOver.GrdFromSpecification).FirstOrDefault().Capacity : 0;
            decimal capacityTo = tankCapacityList.Where(x => x.GrdType == completeChangeOver.GrdToSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == completeChangeOver.GrdToSpecification).FirstOrDefault().Capacity : 0;

            // Complete stages carry an EndDate, while the entry, return change-over and start
            // stages carry a StartDate.
            this.CompleteChangeOver.EndDate = completeChangeOver.EndDate;
            this.CompleteChangeOver.LatitudeDegree = completeChangeOver.LatitudeDegree;
            this.CompleteChangeOver.LatitudeMinute = completeChangeOver.LatitudeMinute;
            this.CompleteChangeOver.LatitudeIndicator = completeChangeOver.LatitudeIndicator;
            this.CompleteChangeOver.LongitudeDegree = completeChangeOver.LongitudeDegree;
            this.CompleteChangeOver.LongitudeMinute = completeChangeOver.LongitudeMinute;
            this.CompleteChangeOver.LogitudeIndicator = completeChangeOver.LogitudeIndicator;
            this.CompleteChangeOver.FromQuantity = completeChangeOver.FromQuantity;
            this.CompleteChangeOver.ToQuantity = completeChangeOver.ToQuantity;
            // Fill percent is quantity over capacity times 100, rounded to two places, e.g. 450 of
            // 1200 gives 37.5. A capacity of 0 shows 0 percent instead of dividing by zero.
            this.CompleteChangeOver.TankHSFOPercent = capacityFrom != 0 ? Math.Round(((completeChangeOver.FromQuantity / capacityFrom) * 100), 2) : 0;
            // The to-grade percent uses the to-capacity in the same way, e.g. 300 of 600 gives 50.
            this.CompleteChangeOver.TankLSFOPercent = capacityTo != 0 ? Math.Round(((completeChangeOver.ToQuantity / capacityTo) * 100), 2) : 0;
            this.CompleteChangeOver.GrdIdFromTank = completeChangeOver.GrdFromType;
            this.CompleteChangeOver.GrdIdToTank = completeChangeOver.GrdToType;
            this.CompleteChangeOver.GrdFromCategory = completeChangeOver.GrdFromCategory;
            this.CompleteChangeOver.GrdToCategory = completeChangeOver.GrdToCategory;
        }

        /// <summary>
        /// Copies the return change-over record into ExitChangeOver, with the same capacity lookup
        /// and percent rule as the other stages.
        /// </summary>
        private void RefreshExitChangeOver(RENTEVIAFuelChangeOverViewModel exitChangeOver)
        {

            decimal capacityFrom = tankCapacityList.Where(x => x.GrdType == exitChangeOver.GrdFromSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == exitChangeOver.GrdFromSpecification).FirstOrDefault().Capacity : 0;
            decimal capacityTo = tankCapacityList.Where(x => x.GrdType == exitChangeOver.GrdToSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == exitChangeOver.GrdToSpecification).FirstOrDefault().Capacity : 0;

            // The return change-over is dated by its start.
            this.ExitChangeOver.StartDate = exitChangeOver.StartDate;
            this.ExitChangeOver.LatitudeDegree = exitChangeOver.LatitudeDegree;
            this.ExitChangeOver.LatitudeMinute = exitChangeOver.LatitudeMinute;
            this.ExitChangeOver.LatitudeIndicator = exitChangeOver.LatitudeIndicator;
            this.ExitChangeOver.LongitudeDegree = exitChangeOver.LongitudeDegree;
            this.ExitChangeOver.LongitudeMinute = exitChangeOver.LongitudeMinute;
            this.ExitChangeOver.LogitudeIndicator = exitChangeOver.LogitudeIndicator;
            this.ExitChangeOver.FromQuantity = exitChangeOver.FromQuantity;
            this.ExitChangeOver.ToQuantity = exitChangeOver.ToQuantity;
            // Percent of the from-tank capacity, rounded to two places; 0 when that grade has no
            // capacity entry.
            this.ExitChangeOver.TankHSFOPercent = capacityFrom != 0 ? Math.Round(((exitChangeOver.FromQuantity / capacityFrom) * 100), 2) : 0;
            this.ExitChangeOver.TankLSFOPercent = capacityTo != 0 ? Math.Round(((exitChangeOver.ToQuantity / capacityTo) * 100), 2) : 0;
            this.ExitChangeOver.GrdIdFromTank = exitChangeOver.GrdFromType;
            this.ExitChangeOver.GrdIdToTank = exitChangeOver.GrdToType;
            this.ExitChangeOver.GrdFromCategory = exitChangeOver.GrdFromCategory;
            this.ExitChangeOver.GrdToCategory = exitChangeOver.GrdToCategory;
        }

        /// <summary>
        /// The exit stage has no quantities, so no tank percentages are worked out here.
        /// </summary>
        private void RefreshRENTEVIAExit(RENTEVIAFuelChangeOverViewModel renteviaExit)
        {
            // The exit is dated by its end.
            this.RENTEVIAExit.EndDate = renteviaExit.EndDate;
            this.RENTEVIAExit.LatitudeDegree = renteviaExit.LatitudeDegree;
            this.RENTEVIAExit.LatitudeMinute = renteviaExit.LatitudeMinute;
            this.RENTEVIAExit.LatitudeIndicator = renteviaExit.LatitudeIndicator;
            this.RENTEVIAExit.LongitudeDegree = renteviaExit.LongitudeDegree;
            this.RENTEVIAExit.LongitudeMinute = renteviaExit.LongitudeMinute;
            this.RENTEVIAExit.LogitudeIndicator = renteviaExit.LogitudeIndicator;
            // The remark and the required flag are copied so the exit section shows the answer
            // that also decides IsExitChangeOverVisible.
            this.RENTEVIAExit.AnotherChangeOverRemark = renteviaExit.AnotherChangeOverRemark;
            this.RENTEVIAExit.AnotherChangeOverRequired = renteviaExit.AnotherChangeOverRequired;
            this.RENTEVIAExit.GrdIdFromTank = renteviaExit.GrdFromType;
            this.RENTEVIAExit.GrdIdToTank = renteviaExit.GrdToType;
            this.RENTEVIAExit.GrdFromCategory = renteviaExit.GrdFromCategory;
            this.RENTEVIAExit.GrdToCategory = renteviaExit.GrdToCategory;
            // Same as above for the exit section: loaded values are not user edits.
            this.RENTEVIAExit.ClearIsDirty();
        }

        /// <summary>
        /// Copies the entry record into RENTEVIAEntry; its StartDate and quantities become the
        /// limits for the exit dialog.
        /// </summary>
        private void RefreshRENTEVIAEntry(RENTEVIAFuelChangeOverViewModel renteviaEntry)
        {
            decimal capacityFrom = tankCapacityList.Where(x => x.GrdType == renteviaEntry.GrdFromSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == renteviaEntry.GrdFromSpecification).FirstOrDefault().Capacity : 0;
            decimal capacityTo = tankCapacityList.Where(x => x.GrdType == renteviaEntry.GrdToSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == renteviaEntry.GrdToSpecification).FirstOrDefault().Capacity : 0;

            this.RENTEVIAEntry.StartDate = renteviaEntry.StartDate;
            this.RENTEVIAEntry.LatitudeDegree = renteviaEntry.LatitudeDegree;
            this.RENTEVIAEntry.LatitudeMinute = renteviaEntry.LatitudeMinute;
            this.RENTEVIAEntry.LatitudeIndicator = renteviaEntry.LatitudeIndicator;
            this.RENTEVIAEntry.LongitudeDegree = renteviaEntry.LongitudeDegree;
            this.RENTEVIAEntry.LongitudeMinute = renteviaEntry.LongitudeMinute;
            this.RENTEVIAEntry.LogitudeIndicator = renteviaEntry.LogitudeIndicator;
            this.RENTEVIAEntry.FromQuantity = renteviaEntry.FromQuantity;
            this.RENTEVIAEntry.ToQuantity = renteviaEntry.ToQuantity;
            // Same fill percent rule, e.g. 240 of 800 gives 30; a missing grade gives 0.
            this.RENTEVIAEntry.TankHSFOPercent = capacityFrom != 0 ? Math.Round(((renteviaEntry.FromQuantity / capacityFrom) * 100), 2) : 0;
            this.RENTEVIAEntry.TankLSFOPercent = capacityTo != 0 ? Math.Round(((renteviaEntry.ToQuantity / capacityTo) * 100), 2) : 0;
            this.RENTEVIAEntry.GrdIdFromTank = renteviaEntry.GrdFromType;
            this.RENTEVIAEntry.GrdIdToTank = renteviaEntry.GrdToType;
            this.RENTEVIAEntry.GrdFromCategory = renteviaEntry.GrdFromCategory;
            this.RENTEVIAEntry.GrdToCategory = renteviaEntry.GrdToCategory;
        }

        /// <summary>
        /// Copies the complete fuel change-over record; its EndDate and quantities become the
        /// limits for the entry dialog.
        /// </summary>
        private void RefreshCompleteFuelChangeOver(RENTEVIAFuelChangeOverViewModel renteviaCompleteFuelChangeOver)
        {
            decimal capacityFrom = tankCapacityList.Where(x => x.GrdType == renteviaCompleteFuelChangeOver.GrdFromSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == renteviaCompleteFuelChangeOver.GrdFromSpecification).FirstOrDefault().Capacity : 0;
            decimal capacityTo = tankCapacityList.Where(x => x.GrdType == renteviaCompleteFuelChangeOver.GrdToSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == renteviaCompleteFuelChangeOver.GrdToSpecification).FirstOrDefault().Capacity : 0;

            this.RENTEVIACompleteFuelChangeOver.EndDate = renteviaCompleteFuelChangeOver.EndDate;
            this.RENTEVIACompleteFuelChangeOver.LatitudeDegree = renteviaCompleteFuelChangeOver.LatitudeDegree;
            this.RENTEVIACompleteFuelChangeOver.LatitudeMinute = renteviaCompleteFuelChangeOver.LatitudeMinute;
            this.RENTEVIACompleteFuelChangeOver.LatitudeIndicator = renteviaCompleteFuelChangeOver.LatitudeIndicator;
            this.RENTEVIACompleteFuelChangeOver.LongitudeDegree = renteviaCompleteFuelChangeOver.LongitudeDegree;
            this.RENTEVIACompleteFuelChangeOver.LongitudeMinute = renteviaCompleteFuelChangeOver.LongitudeMinute;
            this.RENTEVIACompleteFuelChangeOver.LogitudeIndicator = renteviaCompleteFuelChangeOver.LogitudeIndicator;
            this.RENTEVIACompleteFuelChangeOver.FromQuantity = renteviaCompleteFuelChangeOver.FromQuantity;
            this.RENTEVIACompleteFuelChangeOver.ToQuantity = renteviaCompleteFuelChangeOver.ToQuantity;
            // Same rounding to two places, e.g. 1000 of 3000 gives 33.33.
            this.RENTEVIACompleteFuelChangeOver.TankHSFOPercent = capacityFrom != 0 ? Math.Round(((renteviaCompleteFuelChangeOver.FromQuantity / capacityFrom) * 100), 2) : 0;
            this.RENTEVIACompleteFuelChangeOver.TankLSFOPercent = capacityTo != 0 ? Math.Round(((renteviaCompleteFuelChangeOver.ToQuantity / capacityTo) * 100), 2) : 0;
            this.RENTEVIACompleteFuelChangeOver.GrdIdFromTank = renteviaCompleteFuelChangeOver.GrdFromType;
            this.RENTEVIACompleteFuelChangeOver.GrdIdToTank = renteviaCompleteFuelChangeOver.GrdToType;
            this.RENTEVIACompleteFuelChangeOver.GrdFromCategory = renteviaCompleteFuelChangeOver.GrdFromCategory;
            this.RENTEVIACompleteFuelChangeOver.GrdToCategory = renteviaCompleteFuelChangeOver.GrdToCategory;

        }

        /// <summary>
        /// Start stage records are split by equipment type. Quantities, percentages and tank grades
        /// are shared fields, so when several exist the boiler record, then the generator,
        /// overrides the engine record. Dates and positions are kept per equipment.
        /// </summary>
        private void RefreshStartChangeOverDetails(List<RENTEVIAFuelChangeOverViewModel> listRENTEVIAStartFuelChangeOver)
        {
            // The first engine record sets the start date and the position fields that have no
            // equipment prefix.
            var engineDetails = listRENTEVIAStartFuelChangeOver.Where(x => x.EquipmentTypeId != null && x.EquipmentTypeId.Equals(EnumsHelper.GetKeyValue(EquipmentType.Engine))).FirstOrDefault();
            if (engineDetails != null)
            {
                decimal capacityFrom = tankCapacityList.Where(x => x.GrdType == engineDetails.GrdFromSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == engineDetails.GrdFromSpecification).FirstOrDefault().Capacity : 0;
                decimal capacityTo = tankCapacityList.Where(x => x.GrdType == engineDetails.GrdToSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == engineDetails.GrdToSpecification).FirstOrDefault().Capacity : 0;


                // Quantities and percentages are shared fields, so a generator or boiler record
                // read later overwrites these values.
                this.RENTEVIAStartFuelChangeOver.FromQuantity = engineDetails.FromQuantity;
                this.RENTEVIAStartFuelChangeOver.ToQuantity = engineDetails.ToQuantity;
                this.RENTEVIAStartFuelChangeOver.TankHSFOPercent = capacityFrom != 0 ? Math.Round(((engineDetails.FromQuantity / capacityFrom) * 100), 2) : 0;
                this.RENTEVIAStartFuelChangeOver.TankLSFOPercent = capacityTo != 0 ? Math.Round(((engineDetails.ToQuantity / capacityTo) * 100), 2) : 0;
                this.RENTEVIAStartFuelChangeOver.StartDate = engineDetails.StartDate;
                this.RENTEVIAStartFuelChangeOver.LatitudeDegree = engineDetails.LatitudeDegree;
                this.RENTEVIAStartFuelChangeOver.LatitudeMinute = engineDetails.LatitudeMinute;
                this.RENTEVIAStartFuelChangeOver.LatitudeIndicator = engineDetails.LatitudeIndicator;
                this.RENTEVIAStartFuelChangeOver.LongitudeDegree = engineDetails.LongitudeDegree;
                this.RENTEVIAStartFuelChangeOver.LongitudeMinute = engineDetails.LongitudeMinute;
                this.RENTEVIAStartFuelChangeOver.LogitudeIndicator = engineDetails.LogitudeIndicator;
                this.RENTEVIAStartFuelChangeOver.GrdIdFromTank = engineDetails.GrdFromType;
                this.RENTEVIAStartFuelChangeOver.GrdIdToTank = engineDetails.GrdToType;
                this.RENTEVIAStartFuelChangeOver.GrdFromCategory = engineDetails.GrdFromCategory;
                this.RENTEVIAStartFuelChangeOver.GrdToCategory = engineDetails.GrdToCategory;

            }

            // The generator record writes its date and position into the Generator-prefixed fields
            // and overwrites the shared quantity, percent and grade fields.
            var generatorDetails = listRENTEVIAStartFuelChangeOver.Where(x => x.EquipmentTypeId != null && x.EquipmentTypeId.Equals(EnumsHelper.GetKeyValue(EquipmentType.Generator))).FirstOrDefault();
            if (generatorDetails != null)
            {
                decimal capacityFrom = tankCapacityList.Where(x => x.GrdType == generatorDetails.GrdFromSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == generatorDetails.GrdFromSpecification).FirstOrDefault().Capacity : 0;
                decimal capacityTo = tankCapacityList.Where(x => x.GrdType == generatorDetails.GrdToSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == generatorDetails.GrdToSpecification).FirstOrDefault().Capacity : 0;


                this.RENTEVIAStartFuelChangeOver.FromQuantity = generatorDetails.FromQuantity;
                this.RENTEVIAStartFuelChangeOver.ToQuantity = generatorDetails.ToQuantity;
                this.RENTEVIAStartFuelChangeOver.TankHSFOPercent = capacityFrom != 0 ? Math.Round(((generatorDetails.FromQuantity / capacityFrom) * 100), 2) : 0;
                this.RENTEVIAStartFuelChangeOver.TankLSFOPercent = capacityTo != 0 ? Math.Round(((generatorDetails.ToQuantity / capacityTo) * 100), 2) : 0;
                // GeneratorStartDate is one of the dates CalculateMaxDate adds when it is not
                // null.
                this.RENTEVIAStartFuelChangeOver.GeneratorStartDate = generatorDetails.StartDate;
                this.RENTEVIAStartFuelChangeOver.GeneratorLatitudeDegree = generatorDetails.LatitudeDegree;
                this.RENTEVIAStartFuelChangeOver.GeneratorLatitudeMinute = generatorDetails.LatitudeMinute;
                this.RENTEVIAStartFuelChangeOver.GeneratorLatitudeIndicator = generatorDetails.LatitudeIndicator;
                this.RENTEVIAStartFuelChangeOver.GeneratorLongitudeDegree = generatorDetails.LongitudeDegree;
                this.RENTEVIAStartFuelChangeOver.GeneratorLongitudeMinute = generatorDetails.LongitudeMinute;
                this.RENTEVIAStartFuelChangeOver.GeneratorLongitudeIndicator = generatorDetails.LogitudeIndicator;
                this.RENTEVIAStartFuelChangeOver.GrdIdFromTank = generatorDetails.GrdFromType;
                this.RENTEVIAStartFuelChangeOver.GrdIdToTank = generatorDetails.GrdToType;
                this.RENTEVIAStartFuelChangeOver.GrdFromCategory = generatorDetails.GrdFromCategory;
                this.RENTEVIAStartFuelChangeOver.GrdToCategory = generatorDetails.GrdToCategory;
            }


            // The boiler record is read last, so when present its quantities, percentages and
            // grades are the ones that remain.
            var boilerDetails = listRENTEVIAStartFuelChangeOver.Where(x => x.EquipmentTypeId != null && x.EquipmentTypeId.Equals(EnumsHelper.GetKeyValue(EquipmentType.Boiler))).FirstOrDefault();
            if (boilerDetails != null)
            {
                decimal capacityFrom = tankCapacityList.Where(x => x.GrdType == boilerDetails.GrdFromSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == boilerDetails.GrdFromSpecification).FirstOrDefault().Capacity : 0;
                decimal capacityTo = tankCapacityList.Where(x => x.GrdType == boilerDetails.GrdToSpecification).FirstOrDefault() != null ? tankCapacityList.Where(x => x.GrdType == boilerDetails.GrdToSpecification).FirstOrDefault().Capacity : 0;

                this.RENTEVIAStartFuelChangeOver.FromQuantity = boilerDetails.FromQuantity;
                this.RENTEVIAStartFuelChangeOver.ToQuantity = boilerDetails.ToQuantity;
                this.RENTEVIAStartFuelChangeOver.TankHSFOPercent = capacityFrom != 0 ? Math.Round(((boilerDetails.FromQuantity / capacityFrom) * 100), 2) : 0;
                this.RENTEVIAStartFuelChangeOver.TankLSFOPercent = capacityTo != 0 ? Math.Round(((boilerDetails.ToQuantity / capacityTo) * 100), 2) : 0;
                // BoilerStartDate is another date CalculateMaxDate adds when it is not null.
                this.RENTEVIAStartFuelChangeOver.BoilerStartDate = boilerDetails.StartDate;
                this.RENTEVIAStartFuelChangeOver.BoilerLatitudeDegree = boilerDetails.LatitudeDegree;
                this.RENTEVIAStartFuelChangeOver.BoilerLatitudeMinute = boilerDetails.LatitudeMinute;
                this.RENTEVIAStartFuelChangeOver.BoilerLatitudeIndicator = boilerDetails.LatitudeIndicator;
                this.RENTEVIAStartFuelChangeOver.BoilerLongitudeDegree = boilerDetails.LongitudeDegree;
                this.RENTEVIAStartFuelChangeOver.BoilerLongitudeMinute = boilerDetails.LongitudeMinute;
                this.RENTEVIAStartFuelChangeOver.BoilerLongitudeIndicator = boilerDetails.LogitudeIndicator;
                this.RENTEVIAStartFuelChangeOver.GrdIdFromTank = boilerDetails.GrdFromType;
                this.RENTEVIAStartFuelChangeOver.GrdIdToTank = boilerDetails.GrdToType;
                this.RENTEVIAStartFuelChangeOver.GrdFromCategory = boilerDetails.GrdFromCategory;
                this.RENTEVIAStartFuelChangeOver.GrdToCategory = boilerDetails.GrdToCategory;
            }

            // Recalculated here because the start dates feeding the maximum date are set only now.
            DateTime? dateToValidate = CalculateMaxDate();
            if (dateToValidate.HasValue)
            {
                Messenger.Default.Send(dateToValidate, "ValidDate");
            }
            // Marks the freshly loaded values as unchanged so that they are not treated as user
            // edits.
            this.RENTEVIAStartFuelChangeOver.ClearIsDirty();
        }
        #endregion Override Methods

        #region Commands

        /// <summary>
        /// Opens the change-over hours dialog with the vessel and detail ids;
        /// CanEditChangeOverHours has already required a non-null parameter.
        /// </summary>
        private void EditChangeOverHours()
        {
            RENTEVIAParameter renteviaParameter = new RENTEVIAParameter
            {
                VesselId = this._vesselId,
                RENTEVIADetailId = this._parameter.Entity.RENTEVIADetailId

            };

            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddChangeOverHours(base.NavigationContext, renteviaParameter);

        }

        /// <summary>
        /// Opens the start stage dialog with the record's entry date as the date to validate
        /// against and the loaded tank capacities as sharedObject.
        /// </summary>
        private void EditStartFuelChangeOverHours()
        {
            RENTEVIAParameter renteviaParameter = new RENTEVIAParameter
            {
                VesselId = this._vesselId,
                RENTEVIADetailId = this._parameter.Entity.RENTEVIADetailId,
                ListOfStageIds = new List<string> { EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver) },
                DateToValidateOn = _parameter == null ? null : _parameter.EntryDate,
                sharedObject = tankCapacityList
            };
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToStartFuelOverChangeDetails(base.NavigationContext, renteviaParameter);

        }

        /// <summary>
        /// hoursList must already be filled by CalculateMaxDate; an empty list makes Max return
        /// null.
        /// </summary>
        private void EditCompleteFuelChangeOverHours()
        {
            // The initializers run in order, so CalculateMaxDate rebuilds hoursList and also
            // broadcasts "maxHours" before maxHours is read. The start stage quantities become the
            // limits, e.g. a latest start of 06:00 with hours of 2 and 4 gives 10:00 and maxHours
            // 4.
            RENTEVIAParameter renteviaParameter = new RENTEVIAParameter
            {
                VesselId = this._vesselId,
                RENTEVIADetailId = this._parameter.Entity.RENTEVIADetailId,
                ListOfStageIds = new List<string> { EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.CompleteFuelChangeOver) },
                FromCapacityToValidate = this.RENTEVIAStartFuelChangeOver.FromQuantity,
                ToCapacityToValidate = this.RENTEVIAStartFuelChangeOver.ToQuantity,
                DateToValidateOn = CalculateMaxDate(),
                maxHours = this.hoursList.Max()
            };
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToCompleteFuelOverChangeDetails(base.NavigationContext, renteviaParameter);

        }

        private void EditRENTEVIAEntry()
        {
            // The date to validate is null when IsFromChangeOverHour is false and otherwise the
            // complete fuel stage's EndDate, e.g. null or true both use that EndDate. The quantity
            // limits come from the complete fuel stage in every case.
            RENTEVIAParameter renteviaParameter = new RENTEVIAParameter
            {
                VesselId = this._vesselId,
                RENTEVIADetailId = this._parameter.Entity.RENTEVIADetailId,
                IsFromChangeOver = this._parameter.IsFromChangeOverHour,
                ListOfStageIds = new List<string> { EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAEntry) },
                DateToValidateOn = RENTEVIACompleteFuelChangeOver == null ? null : _parameter.IsFromChangeOverHour == false ? null : RENTEVIACompleteFuelChangeOver.EndDate,
                FromCapacityToValidate = this.RENTEVIACompleteFuelChangeOver.FromQuantity,
                ToCapacityToValidate = this.RENTEVIACompleteFuelChangeOver.ToQuantity
            };
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSECAEntry(base.NavigationContext, renteviaParameter);
        }

        private void EditRENTEVIAExit()
        {
            // Sends both the exit and return change-over stage ids because one dialog edits both.
            // The date is the entry's StartDate when IsFromChangeOverHour is not false and an
            // entry exists; otherwise it is the record's EntryDate, e.g. false always gives
            // EntryDate.
            RENTEVIAParameter renteviaParameter = new RENTEVIAParameter
            {
                VesselId = this._vesselId,
                RENTEVIADetailId = this._parameter.Entity.RENTEVIADetailId,
                ListOfStageIds = new List<string> { EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAExit), EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitChangeOver) },
                IsFromChangeOver = this._parameter.IsFromChangeOverHour,
                DateToValidateOn = _parameter == null ? null : _parameter.IsFromChangeOverHour != false && this.RENTEVIAEntry != null ? RENTEVIAEntry.StartDate : _parameter.EntryDate,
                FromCapacityToValidate = this.RENTEVIAEntry.FromQuantity,
                ToCapacityToValidate = this.RENTEVIAEntry.ToQuantity
            };

            // Only an explicit false chooses the plain exit dialog; null and true open the SECA
            // exit dialog.
            if (this._parameter.IsFromChangeOverHour == false)
            {
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToRENTEVIAExit(base.NavigationContext, renteviaParameter);
            }
            else
            {
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSECAExit(base.NavigationContext, renteviaParameter);
            }

        }

        private void EditCompleteChangeOver()
        {
            // The date prefers ExitChangeOver's StartDate and falls back to RENTEVIAExit's
            // EndDate; because every Refresh creates ExitChangeOver, the first branch is the one
            // taken after a Refresh. The quantity limits come from ExitChangeOver.
            RENTEVIAParameter renteviaParameter = new RENTEVIAParameter
            {
                VesselId = this._vesselId,
                RENTEVIADetailId = this._parameter.Entity.RENTEVIADetailId,
                ListOfStageIds = new List<string> { EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.CompleteChangeOver) },
                DateToValidateOn = this.ExitChangeOver != null ? this.ExitChangeOver.StartDate : (this.RENTEVIAExit != null ? this.RENTEVIAExit.EndDate : null),
                FromCapacityToValidate = this.ExitChangeOver.FromQuantity,
                ToCapacityToValidate = this.ExitChangeOver.ToQuantity
            };
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToExitChangeOver(base.NavigationContext, renteviaParameter);


        }
        /// <summary>
        /// Enabled only while the current stage is the complete change-over, on a record that is
        /// not deleted.
        /// </summary>
        private bool CanEditCompleteChangeOver()
        {
            return this._parameter != null && !this._parameter.IsDeleted && this._parameter.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.CompleteChangeOver);
        }

        /// <summary>
        /// Opens the region map for the record; the command is offered through IsMapVisible.
        /// </summary>
        private void ViewMap()
        {
            // Uses the base Parameter's detail id, not the _parameter field used elsewhere.
            this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToRENTEVIARegionMap(base.NavigationContext, base.Parameter.RENTEVIADetailId);
        }
        #endregion Commands

        /// <summary>
        /// Releases each child view model and drops the cached commands so that they are recreated
        /// lazily if the tab is used again.
        /// </summary>
        public override void Cleanup()
        {
            // Each child view model is cleaned up and its property nulled, which also raises
            // PropertyChanged for the view.
            if (RENTEVIAStartFuelChangeOver != null)
            {
                RENTEVIAStartFuelChangeOver.Cleanup();
                RENTEVIAStartFuelChangeOver = null;
            }
            if (EngineDetail != null)
            {
                EngineDetail.Cleanup();
                EngineDetail = null;
            }
            if (GeneratorDetail != null)
            {
                GeneratorDetail.Cleanup();
                GeneratorDetail = null;
            }
            if (BoilerDetail != null)
            {
                BoilerDetail.Cleanup();
                BoilerDetail = null;
            }

            if (RENTEVIADetail != null)
            {
                RENTEVIADetail.Cleanup();
                RENTEVIADetail = null;
            }

            if (RENTEVIACompleteFuelChangeOver != null)
            {
                RENTEVIACompleteFuelChangeOver.Cleanup();
                RENTEVIACompleteFuelChangeOver = null;
            }

            if (RENTEVIAEntry != null)
            {
                RENTEVIAEntry.Cleanup();
                RENTEVIAEntry = null;
            }

            if (RENTEVIAExit != null)
            {
                RENTEVIAExit.Cleanup();
                RENTEVIAExit = null;
            }

            // _parameter is cleaned up here, and the Can... checks treat a null value as disabled.
            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }

            if (ExitChangeOver != null)
            {
                ExitChangeOver.Cleanup();
                ExitChangeOver = null;
            }

            if (CompleteChangeOver != null)
            {
                CompleteChangeOver.Cleanup();
                CompleteChangeOver = null;
            }
            // Dropping the cached commands lets their getters build new ones with fresh predicates
            // if the tab is used again.
            _engineImageCommand = null;
            _generatorImageCommand = null;
            _boilerImageCommand = null;
            _viewMapCommand = null;
            _editChangeOverHoursCommand = null;
            _editStartFuelChangeOverHoursCommand = null;
            _editCompleteFuelChangeOverHoursCommand = null;
            _editRENTEVIAEntryCommand = null;
            _editRENTEVIAExitCommand = null;
            _editCompleteChangeOverCommand = null;

            // The base cleanup runs last, after every child and command of this tab has been
            // released.
            base.Cleanup();
        }

    }
}
