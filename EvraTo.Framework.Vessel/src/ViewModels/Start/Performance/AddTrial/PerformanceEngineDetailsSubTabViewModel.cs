/*
 * Backs the engine-details sub tab of a vessel performance trial: it lists the vessel's engines
 * with their load points and runs, the three extra trial parameters, and the fuel and cylinder-oil
 * pickers. Refresh is the entry point: it starts an async load of engines and picker lists under a
 * fresh cancellation token and rebuilds the three parameter view models at once. The selections
 * write their IDs straight into the shared Parameter, and grade lists are fetched once per fuel
 * type or oil brand and kept in two dictionaries. Messenger updates from the sea-condition tab are
 * copied onto matching load points, and Cleanup must run to unregister that listener.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    /// <summary>
    /// Parameter, inherited from the base tab, is the trial view model that the pickers read saved
    /// IDs from and write new IDs into.
    /// </summary>
    public class PerformanceEngineDetailsSubTabViewModel : TabItemViewModel<VesselPerformanceTrialViewModel>
    {

        /// <summary>
        /// The two grade caches are created here, before any fetch can run. Cleanup sets both to
        /// null, and every cache method checks for null, so fetches that finish after Cleanup do
        /// nothing.
        /// </summary>
        public PerformanceEngineDetailsSubTabViewModel(INavigationContext context, bool isViewMode) : base(context, "DETAILS", true, false)
        {
            IsViewMode = isViewMode;

            // This registration holds the view model for as long as the default messenger does,
            // until Cleanup unregisters it.
            Messenger.Default.Register<EntityChangedMessage<SeaConditionLoadPointViewModel>>(this, LoadPointDetailChanged);

            EngineList = new SpecialisedObservableCollection<MainEngineDetailsViewModel>();

            _fuelGradeSupplyByFuelType = new Dictionary<string, List<Lookup>>();
            _oilTypeApplicableByOilBrand = new Dictionary<int, List<Lookup>>();
        }

        /// <summary>
        /// Validate and RefreshValidation call this directly, even in view mode; every other caller
        /// goes through RaiseCommandChanges, which skips it in view mode.
        /// </summary>
        public System.Action RaiseCommandChanged;
        public System.Action<MainEngineDetailsRunViewModel> IsRunSelectionChangedAction;
        /// <summary>
        /// Gets the engines sorted by VesselParticularName, the same order as EngineList, each time
        /// the engine list is loaded.
        /// </summary>
        public System.Action<List<VesselEngineDetailResponse>> AssigningISOLoadPointsAction;

        /// <summary>
        /// Refresh fills this field from the trial and passes it to each engine view model. The
        /// VesselId auto-property below neither reads nor writes it.
        /// </summary>
        private string _vesselId;
        public string VesselId { get; set; }

        /// <summary>
        /// Cache of fuel-grade lists keyed by fuel PlkId; a key is added only when the service
        /// returns a non-null list, so a failed fetch is tried again next time.
        /// </summary>
        private Dictionary<string, List<Lookup>> _fuelGradeSupplyByFuelType;
        /// <summary>
        /// Cache of cylinder-oil grade lists keyed by BrandId, filled under the same rule as the
        /// fuel-grade cache.
        /// </summary>
        private Dictionary<int, List<Lookup>> _oilTypeApplicableByOilBrand;

        private SpecialisedObservableCollection<MainEngineDetailsViewModel> _engineList;
        public SpecialisedObservableCollection<MainEngineDetailsViewModel> EngineList
        {
            get { return _engineList; }
            set { Set(() => EngineList, ref _engineList, value); }
        }
        private List<VesselApplicableFuelDetailsResponse> _fuelTypes;
        public List<VesselApplicableFuelDetailsResponse> FuelTypes
        {
            get { return _fuelTypes; }
            set { Set(() => FuelTypes, ref _fuelTypes, value); }
        }
        private VesselApplicableFuelDetailsResponse _selectedFuelType;
        public VesselApplicableFuelDetailsResponse SelectedFuelType
        {
            get { return _selectedFuelType; }
            set
            {
                // Set returns true only when the value actually changes, so picking the same fuel
                // again neither rewrites Parameter nor fetches grades.
                if (Set(() => SelectedFuelType, ref _selectedFuelType, value))
                {
                    Parameter.FOFuelId = _selectedFuelType != null ? _selectedFuelType.PlkId : null;

                    // The fuel ID is written into Parameter first, then the grade fetch for the
                    // new fuel is started without being awaited.
                    OnFuelTypeChanged();
                    RaiseCommandChanges();
                }
            }
        }

        private List<Lookup> _gradeTypes;
        public List<Lookup> GradeTypes
        {
            get { return _gradeTypes; }
            set { Set(() => GradeTypes, ref _gradeTypes, value); }
        }
        private Lookup _selectedGradeType;
        public Lookup SelectedGradeType
        {
            get { return _selectedGradeType; }
            set
            {
                if (Set(() => SelectedGradeType, ref _selectedGradeType, value))
                {
                    // A null selection writes null into Parameter, which clears the saved fuel
                    // grade.
                    Parameter.GrdIdFoGrade = _selectedGradeType != null ? _selectedGradeType.Identifier : null;
                    RaiseCommandChanges();
                }
            }
        }

        private List<Lookup> _cylinderOilGradeList;
        public List<Lookup> CylinderOilGradeList
        {
            get { return _cylinderOilGradeList; }
            set { Set(() => CylinderOilGradeList, ref _cylinderOilGradeList, value); }
        }
        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        #region "Parameters"
        private TrialParameterViewModel<decimal> _specficGravity;
        public TrialParameterViewModel<decimal> SpecificGravity
        {
            get { return _specficGravity; }
            set { Set(() => SpecificGravity, ref _specficGravity, value); }
        }
        private TrialParameterViewModel<decimal> _lCV;
        public TrialParameterViewModel<decimal> LCV
        {
            get { return _lCV; }
            set { Set(() => LCV, ref _lCV, value); }
        }
        private TrialParameterViewModel<decimal> _fuelOilPressure;
        public TrialParameterViewModel<decimal> FuelOilPressure
        {
            get { return _fuelOilPressure; }
            set { Set(() => FuelOilPressure, ref _fuelOilPressure, value); }
        }
        #endregion

        private List<OilBrandResponse> _cylinderOilBrandTypes;
        public List<OilBrandResponse> CylinderOilBrandTypes
        {
            get { return _cylinderOilBrandTypes; }
            set { Set(() => CylinderOilBrandTypes, ref _cylinderOilBrandTypes, value); }
        }

        private OilBrandResponse _selectedCylinderOilBrandType;
        public OilBrandResponse SelectedCylinderOilBrandType
        {
            get { return _selectedCylinderOilBrandType; }
            set
            {
                if (Set(() => SelectedCylinderOilBrandType, ref _selectedCylinderOilBrandType, value))
                {
                    // BrandId is copied into the nullable COBrandId; a null brand clears it before
                    // the grade list is changed.
                    Parameter.COBrandId = _selectedCylinderOilBrandType == null ? null : _selectedCylinderOilBrandType.BrandId;

                    OnSelectedCylinderOilBrandTypeChanged();
                    RaiseCommandChanges();
                }
            }
        }

        private List<Lookup> _cylinderOilGradeTypes;
        public List<Lookup> CylinderOilGradeTypes
        {
            get { return _cylinderOilGradeTypes; }
            set { Set(() => CylinderOilGradeTypes, ref _cylinderOilGradeTypes, value); }
        }
        private Lookup _selectedCylinderOilGradeType;
        public Lookup SelectedCylinderOilGradeType
        {
            get { return _selectedCylinderOilGradeType; }
            set
            {
                if (Set(() => SelectedCylinderOilGradeType, ref _selectedCylinderOilGradeType, value))
                {
                    // Listeners told here run before GrdIdCoGrade on the next line is updated.
                    RaiseCommandChanges();
                    Parameter.GrdIdCoGrade = _selectedCylinderOilGradeType != null ? _selectedCylinderOilGradeType.Identifier : null;
                }
            }
        }
        /// <summary>
        /// A null parameter leaves the tab as it is.
        /// </summary>
        public override void Refresh(VesselPerformanceTrialViewModel parameter)
        {
            if (parameter != null)
            {
                _vesselId = parameter.VesId;

                // The task is not awaited, so engines and pickers fill in later, while the three
                // parameters below are built at once.
                Task task = SetEngineDataAsync(parameter.Entity.VesselPerformanceTrialLoadPointDetails);

                SetEngineOtherParamter(parameter.Entity.VesselPerformanceTrialEngineParameterExtraDetails);
            }
        }
        public override bool Validate()
        {
            // An empty or null engine list makes the tab invalid, but the extra parameters are
            // still validated so their errors show.
            bool isValid = EngineList != null && EngineList.Any();

            if (isValid)
            {
                foreach (var engine in EngineList)
                {
                    foreach (var postionViewModel in engine.MainEngineDetails)
                    {
                        // Every load point is validated so its errors are shown, but its result
                        // does not change isValid; only applicable runs count.
                        postionViewModel.Validate();

                        if (postionViewModel.IsLoadPointApplicable && postionViewModel.RunsList != null)
                        {
                            foreach (var run in postionViewModel.RunsList)
                            {
                                if (run.IsRunApplicable)
                                {
                                    // The call sits left of && so every applicable run is
                                    // validated even after one fails. For runs A (invalid) then B
                                    // (valid): after A isValid is false, then B.Validate() runs
                                    // and true && false keeps it false.
                                    isValid = run.Validate() && isValid;
                                }
                            }
                        }
                    }
                }
            }
            if (LCV != null) isValid = LCV.Validate() && isValid;
            if (SpecificGravity != null) isValid = SpecificGravity.Validate() && isValid;
            if (FuelOilPressure != null) isValid = FuelOilPressure.Validate() && isValid;

            // base.Validate is also placed first so it always runs.
            isValid = base.Validate() && isValid;

            if (RaiseCommandChanged != null)
            {
                // Called directly rather than through RaiseCommandChanges, so the command state is
                // refreshed here even in view mode.
                RaiseCommandChanged();
            }
            return isValid;
        }
        /// <summary>
        /// Checks the same runs and parameters as Validate by reading their IsValid with no side
        /// effects; unlike Validate, it does not use base.Validate.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool isValid = EngineList != null && EngineList.Any();

                if (isValid)
                {
                    foreach (MainEngineDetailsViewModel engine in EngineList)
                    {
                        foreach (MainEngineDetailsLoadPointViewModel postionViewModel in engine.MainEngineDetails)
                        {
                            if (postionViewModel.IsLoadPointApplicable && postionViewModel.RunsList != null)
                            {
                                foreach (MainEngineDetailsRunViewModel run in postionViewModel.RunsList)
                                {
                                    if (run.IsRunApplicable)
                                    {
                                        isValid = run.IsValid && isValid;
                                    }
                                }
                            }
                        }
                    }
                }

                if (LCV != null) isValid = LCV.IsValid && isValid;
                if (SpecificGravity != null) isValid = SpecificGravity.IsValid && isValid;
                if (FuelOilPressure != null) isValid = FuelOilPressure.IsValid && isValid;

                return isValid;
            }
        }

        private async Task AssignDropDownsOnEdit(CancellationToken token)
        {
            // The lists are fetched only when both fuel types and cylinder-oil brands are null or
            // empty; if either already has items, the saved grades are restored from the lists
            // already loaded.
            if ((FuelTypes == null || (FuelTypes != null && !FuelTypes.Any())) && (CylinderOilBrandTypes == null || (CylinderOilBrandTypes != null && !CylinderOilBrandTypes.Any())))
            {
                await InitialiseFuel(token);
            }
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.GrdIdFoGrade) && GradeTypes != null && GradeTypes.Any())
            {
                // Writing the backing field and raising the change by hand skips the setter, so
                // Parameter is not rewritten and no grade fetch or command refresh starts. If no
                // grade matches, the selection becomes null.
                _selectedGradeType = GradeTypes.FirstOrDefault(x => x.Identifier == Parameter.GrdIdFoGrade);
                RaisePropertyChanged(() => SelectedGradeType);
            }
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.GrdIdCoGrade) && CylinderOilGradeTypes != null && CylinderOilGradeTypes.Any())
            {
                _selectedCylinderOilGradeType = CylinderOilGradeTypes.FirstOrDefault(x => x.Identifier == Parameter.GrdIdCoGrade);
                RaisePropertyChanged(() => SelectedCylinderOilGradeType);
            }
        }
        /// <summary>
        /// Rebuilds all three parameter view models on each call, so values typed earlier are
        /// replaced by the saved values, or left empty when none is saved.
        /// </summary>
        private void SetEngineOtherParamter(List<VesselPerformanceTrialEngineParameterDetail> vesselPerformanceTrialEngineParameterExtraDetails)
        {
            LCV = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = EngineOtherDetailsParameter.LCV.GetKeyValue(),
                OnParameterValueChangedAction = RaiseCommandChanges
            };
            SpecificGravity = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = EngineOtherDetailsParameter.SpecificGravity.GetKeyValue(),
                OnParameterValueChangedAction = RaiseCommandChanges
            };
            FuelOilPressure = new TrialParameterViewModel<decimal>(NavigationContext, false, false)
            {
                ParameterId = EngineOtherDetailsParameter.FuelOilPressure.GetKeyValue(),
                OnParameterValueChangedAction = RaiseCommandChanges
            };

            // Saved rows are matched by TalIdEngineParameter; rows that match none of the three
            // IDs are ignored, and if two rows share an ID the later one wins.
            if (vesselPerformanceTrialEngineParameterExtraDetails != null && vesselPerformanceTrialEngineParameterExtraDetails.Any())
            {
                foreach (var item in vesselPerformanceTrialEngineParameterExtraDetails)
                {
                    if (item.TalIdEngineParameter == LCV.ParameterId)
                    {
                        LCV.TrialEngineParameterDetailId = item.EpdId;
                        LCV.ParameterValue = item.ParameterValue;
                    }
                    else if (item.TalIdEngineParameter == SpecificGravity.ParameterId)
                    {
                        SpecificGravity.TrialEngineParameterDetailId = item.EpdId;
                        SpecificGravity.ParameterValue = item.ParameterValue;
                    }
                    else if (item.TalIdEngineParameter == FuelOilPressure.ParameterId)
                    {
                        FuelOilPressure.TrialEngineParameterDetailId = item.EpdId;
                        FuelOilPressure.ParameterValue = item.ParameterValue;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the run by reference across all engines and load points; if the run is not in the
        /// list, nothing is validated and no command change is raised.
        /// </summary>
        public void RefreshValidation(MainEngineDetailsRunViewModel selectedRun)
        {
            bool isValid = EngineList != null && EngineList.Any();

            if (isValid)
            {
                foreach (var engine in EngineList)
                {
                    foreach (var postionViewModel in engine.MainEngineDetails)
                    {
                        foreach (var run in postionViewModel.RunsList)
                        {
                            if (run == selectedRun)
                            {
                                if (run.IsRunApplicable)
                                {
                                    run.Validate();
                                }
                                else
                                {
                                    // A run that is not applicable has its errors cleared and the
                                    // view notified, rather than being validated.
                                    run.ResetValidationWithNotify();
                                }

                                if (RaiseCommandChanged != null)
                                {
                                    RaiseCommandChanged();
                                }
                                // Returns after the first match, so a run is handled once even if
                                // it sits in more than one list.
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies a load point change sent by the sea-condition tab to every engine, since each
        /// engine's load point with the same LoadPointIndex is updated.
        /// </summary>
        private void LoadPointDetailChanged(EntityChangedMessage<SeaConditionLoadPointViewModel> selectedLadPointDetail)
        {
            if (selectedLadPointDetail != null && selectedLadPointDetail.Entity != null && EngineList != null)
            {
                foreach (var engine in EngineList)
                {
                    foreach (var loadPoint in engine.MainEngineDetails)
                    {
                        if (loadPoint.LoadPointIndex == selectedLadPointDetail.Entity.LoadPointIndex)
                        {
                            loadPoint.LoadPointPercentage = selectedLadPointDetail.Entity.LoadPointPercentage;
                            loadPoint.IsLoadPointApplicable = selectedLadPointDetail.Entity.IsLoadPointApplicable;
                            if (!loadPoint.IsLoadPointApplicable)
                            {
                                // A load point that is not applicable keeps no percentage, even if
                                // the message carried one.
                                loadPoint.LoadPointPercentage = null;
                            }

                            foreach (var run in loadPoint.RunsList)
                            {
                                // Runs are paired by RunIndex; a run with no match in the message
                                // keeps its current applicability.
                                var selectedRun = selectedLadPointDetail.Entity.RunsList.Where(x => x.RunIndex == run.RunIndex).FirstOrDefault();

                                if (selectedRun != null)
                                {
                                    run.IsRunApplicable = selectedRun.IsRunApplicable;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads engines and picker lists for one Refresh; each call cancels the previous call's
        /// token, so work still running from an earlier Refresh is cancelled.
        /// </summary>
        private async Task SetEngineDataAsync(List<VesselPerformanceTrialLoadPointDetail> engineDetails)
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {

                // Both loads run at the same time under the same token; a cancellation of either
                // is swallowed here, and the busy counter is always released.
                await Task.WhenAll(SetEngineList(cancelToken, engineDetails),
                                   AssignDropDownsOnEdit(cancelToken));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches the vessel's engines and rebuilds EngineList from them, passing the saved load
        /// point details to each engine view model.
        /// </summary>
        private async Task SetEngineList(CancellationToken token, List<VesselPerformanceTrialLoadPointDetail> engineDetails)
        {
            AddIsBusy();

            var engineList = new List<VesselEngineDetailResponse>();

            var request = new ComponentParameterValueRequest
            {
                VesselId = Parameter.VesId
            };
            try
            {
                // If the call is cancelled, engineList stays the empty list created above, so the
                // code below clears the tab and reports no engines.
                engineList = await VMService.DataService.SSMarineVesselPerformanceAPI
                                            .GetVesselSystemAreaParamDetl(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The old engine view models are cleaned up before new ones are added; EngineList is
            // null only after Cleanup.
            if (EngineList != null) EngineList.Cleanup();

            if (engineList != null)
            {
                // Engines are sorted by VesselParticularName, and each engine view model reports
                // value changes through RaiseCommandChanges, so they are suppressed in view mode.
                EngineList.AddRange(engineList.OrderBy(x => x.VesselParticularName)
                                              .Select(x => new MainEngineDetailsViewModel(x, engineDetails != null ? engineDetails : null,
                                                                                          IsRunSelectionChangedAction,
                                                                                          NavigationContext,
                                                                                          IsViewMode, _vesselId, Parameter)
                                              {
                                                  RaiseCommandChanged = RaiseCommandChanges,
                                              }).ToList());

                // The action is given a separately sorted list in the same order, not the view
                // models.
                if (AssigningISOLoadPointsAction != null)
                {
                    AssigningISOLoadPointsAction(engineList.OrderBy(x => x.VesselParticularName).ToList());
                }
            }
        }

        /// <summary>
        /// Routes command-state changes from the pickers, parameters and engines, dropping them in
        /// view mode.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (RaiseCommandChanged != null && !IsViewMode)
            {
                RaiseCommandChanged();
            }
        }


        private async Task InitialiseFuel(CancellationToken token)
        {
            // The fuel list and the brand list are fetched at the same time; each method catches
            // its own errors.
            await Task.WhenAll(GetVesselApplicableFuelDetailsAsync(token),
                               GetVesselApplicableCylinderOilBrandsAsync(token));
        }

        private async Task GetVesselApplicableFuelDetailsAsync(CancellationToken token)
        {
            AddIsBusy();

            // Uses the public VesselId property, which callers must set, not the _vesselId field
            // filled by Refresh.
            var request = new VesselApplicableFuelDetailsRequest
            {
                VesselId = VesselId
            };
            try
            {
                // Any exception is swallowed, so on failure FuelTypes keeps its previous value.
                FuelTypes = await VMService.DataService.SSMarineVoyageReportingAPI
                                                      .GetVesselApplicableFuelDetails(request, token);
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }

            // Restores a saved fuel: its grades are loaded first with SetGradeTypes, which fills
            // the list without picking a grade, and only then is the fuel selection set.
            if (FuelTypes != null && FuelTypes.Any() && Parameter != null && !string.IsNullOrWhiteSpace(Parameter.FOFuelId))
            {
                await GetOilGradeTypesAsync(Parameter.FOFuelId, SetGradeTypes);

                // Set through the backing field so the setter does not start a second grade fetch
                // or rewrite FOFuelId.
                _selectedFuelType = FuelTypes.FirstOrDefault(x => x.PlkId == Parameter.FOFuelId);
                RaisePropertyChanged(() => SelectedFuelType);
            }
        }

        private async Task GetVesselApplicableCylinderOilBrandsAsync(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                CylinderOilBrandTypes = await VMService.DataService.SSMarineVesselPerformanceAPI.GetOilBrandType(token);
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }

            // Same restore order as for fuel: grades for the saved brand first, then the brand
            // selection without running its setter.
            if (CylinderOilBrandTypes != null && CylinderOilBrandTypes.Any() && Parameter != null && Parameter.COBrandId.HasValue)
            {
                await GetCylinderOilTypesAsync(Parameter.COBrandId.Value, SetCylinderOilTypes);

                _selectedCylinderOilBrandType = CylinderOilBrandTypes.FirstOrDefault(x => x.BrandId == Parameter.COBrandId.Value);
                RaisePropertyChanged(() => SelectedCylinderOilBrandType);
            }
        }

        //Setting Main Engine Fuel Grade
        private void OnFuelTypeChanged()
        {
            if (SelectedFuelType != null)
            {
                // The fetch is not awaited; OnOilGradeSupplyTypesFetch shows the grades when they
                // arrive.
                Task task = GetOilGradeTypesAsync(SelectedFuelType.PlkId, OnOilGradeSupplyTypesFetch);

            }
            else
            {
                // Goes through the setter so GrdIdFoGrade in Parameter is cleared too; GradeTypes
                // keeps its old list.
                SelectedGradeType = null;
            }
        }

        /// <summary>
        /// A cached fuel type calls onCompleted at once; an uncached one is fetched first. If the
        /// cache is null, or the key is cached but onCompleted is null, nothing happens.
        /// </summary>
        private async Task GetOilGradeTypesAsync(string robTypeId, System.Action<string> onCompleted)
        {
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId) && onCompleted != null)
            {
                onCompleted(robTypeId);
            }
            else if (_fuelGradeSupplyByFuelType != null && !_fuelGradeSupplyByFuelType.ContainsKey(robTypeId))
            {
                // Uses the token of the current Refresh, so a later Refresh cancels this fetch.
                await SetOilGradeTypesAsync(robTypeId, GetCurrentCancellationToken());
                // Called even when the fetch failed or was cancelled; the callbacks check the
                // cache before using it.
                onCompleted(robTypeId);
            }
        }
        private async Task SetOilGradeTypesAsync(string robTypeId, CancellationToken token)
        {
            // Checked again because two callers can start a fetch for the same key; both then
            // fetch, and the later result overwrites the first through the indexer without a
            // duplicate-key error.
            if (_fuelGradeSupplyByFuelType != null && !_fuelGradeSupplyByFuelType.Keys.Contains(robTypeId))
            {
                AddIsBusy();

                List<Lookup> response = null;
                try
                {
                    // Only cancellation is caught here; any other error leaves this method and
                    // faults the returned task.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetOilGradeTypes(robTypeId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && _fuelGradeSupplyByFuelType != null)
                {
                    // A null response is not stored, so the next request for this fuel type
                    // fetches again.
                    _fuelGradeSupplyByFuelType[robTypeId] = response;
                }
            }
        }
        private void OnOilGradeSupplyTypesFetch(string robTypeId)
        {
            // A fetch that finishes after another fuel type was picked is ignored, so it does not
            // replace the grades of the current selection.
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId)
                && SelectedFuelType != null && SelectedFuelType.PlkId == robTypeId)
            {
                // The cached list object itself is shown, so the picker and the cache hold the
                // same list.
                GradeTypes = _fuelGradeSupplyByFuelType[robTypeId];

                // With exactly one grade it is picked through the setter, which also writes
                // GrdIdFoGrade into Parameter.
                if (GradeTypes != null && GradeTypes.Count() == 1)
                {
                    SelectedGradeType = GradeTypes.FirstOrDefault();
                }
            }
        }
        /// <summary>
        /// Used when restoring a saved trial: shows the grades but leaves the saved grade selection
        /// alone.
        /// </summary>
        private void SetGradeTypes(string robTypeId)
        {
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId))
            {
                GradeTypes = _fuelGradeSupplyByFuelType[robTypeId];
            }
        }

        //Cylinder Oil Grade
        private void OnSelectedCylinderOilBrandTypeChanged()
        {
            if (SelectedCylinderOilBrandType != null)
            {
                // The fetch is not awaited; OnCylinderOilSupplyTypesFetch shows the grades when
                // they arrive.
                Task task = GetCylinderOilTypesAsync(SelectedCylinderOilBrandType.BrandId, OnCylinderOilSupplyTypesFetch);
            }
            else
            {
                // Goes through the setter so GrdIdCoGrade in Parameter is cleared too.
                SelectedCylinderOilGradeType = null;
            }
        }

        /// <summary>
        /// Same cache-or-fetch steps as GetOilGradeTypesAsync, keyed by the integer BrandId.
        /// </summary>
        private async Task GetCylinderOilTypesAsync(int brandId, System.Action<int> onCompleted)
        {
            if (_oilTypeApplicableByOilBrand != null && _oilTypeApplicableByOilBrand.ContainsKey(brandId) && onCompleted != null)
            {
                onCompleted(brandId);
            }
            else if (_oilTypeApplicableByOilBrand != null && !_oilTypeApplicableByOilBrand.ContainsKey(brandId))
            {
                await SetCylinderOilTypesAsync(brandId, GetCurrentCancellationToken());
                onCompleted(brandId);
            }
        }
        /// <summary>
        /// Same steps as SetOilGradeTypesAsync: the key is checked again, only cancellation is
        /// caught, and only a non-null response is cached.
        /// </summary>
        private async Task SetCylinderOilTypesAsync(int brandId, CancellationToken token)
        {
            if (_oilTypeApplicableByOilBrand != null && !_oilTypeApplicableByOilBrand.Keys.Contains(brandId))
            {
                AddIsBusy();

                List<Lookup> response = null;
                try
                {
                    response = await VMService.DataService.SSMarineVesselPerformanceAPI
                                             .GetOilGradeByBrandId(brandId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && _oilTypeApplicableByOilBrand != null)
                {
                    _oilTypeApplicableByOilBrand[brandId] = response;
                }
            }
        }
        /// <summary>
        /// Applies the cached list for brandId whichever brand is selected when it runs, and picks
        /// the grade automatically when there is exactly one.
        /// </summary>
        private void OnCylinderOilSupplyTypesFetch(int brandId)
        {
            if (_oilTypeApplicableByOilBrand != null && _oilTypeApplicableByOilBrand.ContainsKey(brandId))
            {
                CylinderOilGradeTypes = _oilTypeApplicableByOilBrand[brandId];
                if (CylinderOilGradeTypes != null && CylinderOilGradeTypes.Count() == 1)
                {
                    SelectedCylinderOilGradeType = CylinderOilGradeTypes.FirstOrDefault();
                }
            }
        }
        /// <summary>
        /// Used when restoring a saved trial: shows the cylinder-oil grades without changing the
        /// saved grade selection.
        /// </summary>
        private void SetCylinderOilTypes(int brandId)
        {
            if (_oilTypeApplicableByOilBrand != null && _oilTypeApplicableByOilBrand.ContainsKey(brandId))
            {
                CylinderOilGradeTypes = _oilTypeApplicableByOilBrand[brandId];
            }
        }
        public override void Cleanup()
        {
            // Must happen here, or the messenger keeps this view model and keeps sending it load
            // point updates.
            Messenger.Default.Unregister<EntityChangedMessage<SeaConditionLoadPointViewModel>>(this, LoadPointDetailChanged);

            RaiseCommandChanged = null;

            IsRunSelectionChangedAction = null;

            if (EngineList != null)
            {
                // Engine view models are cleaned up before the list is dropped; the setter tells
                // the view the list is now null.
                EngineList.Cleanup();
                EngineList = null;
            }
            if (_cylinderOilGradeList != null)
            {
                CylinderOilGradeList = null;
            }
            if (_selectedCylinderOilGradeType != null)
            {
                // Most fields are cleared through their backing fields, so the view is not told
                // about these changes.
                _selectedCylinderOilGradeType = null;
            }
            if (_selectedCylinderOilBrandType != null)
            {
                _selectedCylinderOilBrandType = null;
            }
            if (_cylinderOilBrandTypes != null)
            {
                _cylinderOilBrandTypes = null;
            }
            if (_oilTypeApplicableByOilBrand != null)
            {
                _oilTypeApplicableByOilBrand.Clear();
                // With both caches null, grade fetches that finish later neither store results nor
                // update the pickers.
                _oilTypeApplicableByOilBrand = null;
            }
            if (_fuelGradeSupplyByFuelType != null)
            {
                _fuelGradeSupplyByFuelType = null;
            }
            if (_fuelTypes != null)
            {
                _fuelTypes = null;
            }
            if (_selectedFuelType != null)
            {
                _selectedFuelType = null;
            }
            if (_selectedGradeType != null)
            {
                _selectedGradeType = null;
            }
            if (_gradeTypes != null)
            {
                _gradeTypes = null;
            }
            if (_specficGravity != null)
            {
                // Each parameter view model is cleaned up before it is dropped.
                _specficGravity.Cleanup();
                _specficGravity = null;
            }
            if (_lCV != null)
            {
                _lCV.Cleanup();
                _lCV = null;
            }
            if (_fuelOilPressure != null)
            {
                _fuelOilPressure.Cleanup();
                _fuelOilPressure = null;
            }

            // Runs last so the base tab is cleaned up after this view model's own state.
            base.Cleanup();
        }
    }
}
