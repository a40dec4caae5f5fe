/*
 * Fetches the ISO-corrected results of one vessel performance trial and turns them into grid
 * sources: one engine-parameter grid and four cylinder grids (maximum pressure, compression
 * pressure, exhaust temperature, fuel rack), with one entry per engine in each. Refresh keeps one
 * load-point detail per load number and starts the fetch by VptId. When the fetch ends,
 * InitialiseISOLists builds the grids, each with an AVG RUN and an ISO CORRECTED column per load
 * point, and then builds the header list. Choosing a header sets five flags, and only the flag
 * that matches that header is true. OnSelected keeps the tab closed while the context has unsaved
 * changes or the trial has no VptId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class MainEngineTrialsISOCorrectionSubTabViewModel : TabItemViewModel<VesselPerformanceTrialViewModel>
    {
        #region Private Variables

        /// <summary>
        /// One detail per load number, ordered by load number and filled by Refresh. Its order sets
        /// the order of the load-point column groups, and both column builders walk it with
        /// foreach, so it must be set before they run.
        /// </summary>
        private List<VesselPerformanceTrialLoadPointDetail> vesselPerformanceTrialLoadPointDetails;
        /// <summary>
        /// The last response fetched. The column builders and SetColumnFooter read this backing
        /// field directly, not the property.
        /// </summary>
        private TrailISOCorrectedResponse _trailISOCorrectedResponse;
        private SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> _correctedParameters;
        private SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> _maximumPressureResponses;
        private SpecialisedObservableCollection<ISOLoadPointAdditionalColumns> _iSOCorrectedParameterAdditionalColumns;
        private SpecialisedObservableCollection<ISOLoadPointAdditionalColumns> _isoCylinderAdditionalColumns;
        private SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> _compPressureResonses;
        private SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> _exhaustTempResponses;
        private SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> _fuelRackResponses;
        /// <summary>
        /// The five header entries. Their Identifier strings are what the SelectedISO setter
        /// compares against.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _iSOCorrectedValuesHeaderList;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedISO;
        private List<VesselEngineDetailResponse> _engineList;

        /// <summary>
        /// Exactly one of these five flags is true after a header with a known identifier is
        /// selected. They change only through SelectedISO.
        /// </summary>
        private bool _isEngineParametersSelected = false;
        private bool _isMaxPeakPressureSelected = false;
        private bool _isCompPressureSelected = false;
        private bool _isCylinderExhaustTempSelected = false;
        private bool _isCylinderFuelRackSelected = false;
        #endregion

        #region Public Properties

        public TrailISOCorrectedResponse TrailISOCorrectedResponse
        {
            get
            {
                return this._trailISOCorrectedResponse;
            }
            set
            {
                this.Set(() => TrailISOCorrectedResponse, ref _trailISOCorrectedResponse, value);
            }
        }

        public SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> CorrectedParameters
        {
            get
            {
                return this._correctedParameters;
            }
            set
            {
                this.Set(nameof(CorrectedParameters), ref this._correctedParameters, value);
            }
        }

        public SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> MaximumPressureResponses
        {
            get
            {
                return this._maximumPressureResponses;
            }
            set
            {
                this.Set(nameof(MaximumPressureResponses), ref this._maximumPressureResponses, value);
            }
        }

        public SpecialisedObservableCollection<ISOLoadPointAdditionalColumns> ISOCorrectedParameterAdditionalColumns
        {
            get
            {
                return this._iSOCorrectedParameterAdditionalColumns;
            }
            set
            {
                this.Set(nameof(ISOCorrectedParameterAdditionalColumns), ref this._iSOCorrectedParameterAdditionalColumns, value);
            }
        }

        public SpecialisedObservableCollection<ISOLoadPointAdditionalColumns> IsoCylinderAdditionalColumns
        {
            get
            {
                return this._isoCylinderAdditionalColumns;
            }
            set
            {
                this.Set(nameof(IsoCylinderAdditionalColumns), ref this._isoCylinderAdditionalColumns, value);
            }
        }

        public SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> CompPressureResponses
        {
            get
            {
                return this._compPressureResonses;
            }
            set
            {
                this.Set(nameof(CompPressureResponses), ref this._compPressureResonses, value);
            }
        }
        public SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> ExhaustTempResponses
        {
            get
            {
                return this._exhaustTempResponses;
            }
            set
            {
                this.Set(nameof(ExhaustTempResponses), ref this._exhaustTempResponses, value);
            }
        }

        public SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> FuelRackResponses
        {
            get
            {
                return this._fuelRackResponses;
            }
            set
            {
                this.Set(nameof(FuelRackResponses), ref this._fuelRackResponses, value);
            }
        }

        public List<DataServices.Shared.Contracts.Common.Lookup> ISOCorrectedValuesHeaderList
        {
            get
            {
                return this._iSOCorrectedValuesHeaderList;
            }
            set
            {
                this.Set(() => ISOCorrectedValuesHeaderList, ref _iSOCorrectedValuesHeaderList, value);
            }
        }

        /// <summary>
        /// Selecting a header recomputes every flag. Each flag compares the identifier with one
        /// literal, so the literals here must match those built in
        /// InitialiseISOCorrectedValuesHeaderList character for character, including "°C".
        /// </summary>
        public DataServices.Shared.Contracts.Common.Lookup SelectedISO
        {
            get
            {
                return this._selectedISO;
            }
            set
            {
                // The flags are recomputed only when Set reports that the value changed.
                // Re-assigning the same header leaves them as they are.
                if (this.Set(() => SelectedISO, ref _selectedISO, value))
                {
                    // A null selection, or a null identifier, leaves the flags at their previous
                    // values rather than clearing them.
                    if (this._selectedISO != null && this._selectedISO.Identifier != null)
                    {
                        // Equals is ordinal and case-sensitive, so an identifier that matches none
                        // of the five literals sets all five flags to false.
                        this.IsEngineParametersSelected = this._selectedISO.Identifier.Equals("Engine Parameters");
                        this.IsMaxPeakPressureSelected = this._selectedISO.Identifier.Equals("Maximum Peak Pressures (Bar)");
                        this.IsCompPressureSelected = this._selectedISO.Identifier.Equals("Compression Pressures (Bar)");
                        this.IsCylinderExhaustTempSelected = this._selectedISO.Identifier.Equals("Cylinder Exhaust Temperatures (°C)");
                        this.IsCylinderFuelRackSelected = this._selectedISO.Identifier.Equals("Fuel Rack (MM)");
                    }
                }
            }
        }

        public List<VesselEngineDetailResponse> EngineList
        {
            get
            {
                return this._engineList;
            }
            set
            {
                this.Set(() => EngineList, ref _engineList, value);
            }
        }

        public bool IsEngineParametersSelected
        {
            get
            {
                return this._isEngineParametersSelected;
            }
            set
            {
                this.Set(()
                    => IsEngineParametersSelected, ref _isEngineParametersSelected, value);
            }
        }

        public bool IsMaxPeakPressureSelected
        {
            get
            {
                return this._isMaxPeakPressureSelected;
            }
            set
            {
                this.Set(()
                    => IsMaxPeakPressureSelected, ref _isMaxPeakPressureSelected, value);
            }
        }

        public bool IsCompPressureSelected
        {
            get
            {
                return this._isCompPressureSelected;
            }
            set
            {
                this.Set(()
                    => IsCompPressureSelected, ref _isCompPressureSelected, value);
            }
        }

        public bool IsCylinderExhaustTempSelected
        {
            get
            {
                return this._isCylinderExhaustTempSelected;
            }
            set
            {
                this.Set(()
                    => IsCylinderExhaustTempSelected, ref _isCylinderExhaustTempSelected, value);
            }
        }

        public bool IsCylinderFuelRackSelected
        {
            get
            {
                return this._isCylinderFuelRackSelected;
            }
            set
            {
                this.Set(()
                    => IsCylinderFuelRackSelected, ref _isCylinderFuelRackSelected, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The five response collections are created here so that the builders can Add to them. The
        /// two additional-column collections are not created here and stay null.
        /// </summary>
        public MainEngineTrialsISOCorrectionSubTabViewModel(INavigationContext context)
     : base(context, "ISO CORRECTED VALUES", true, false)
        {
            this.CorrectedParameters = new SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList>(this.NavigationContext);
            this.MaximumPressureResponses = new SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList>(this.NavigationContext);
            this.CompPressureResponses = new SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList>(this.NavigationContext);
            this.ExhaustTempResponses = new SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList>(this.NavigationContext);
            this.FuelRackResponses = new SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList>(this.NavigationContext);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Invoked when IsSelected is set to true
        /// </summary>
        protected override void OnSelected()
        {
            // Unsaved changes are checked first. The view model sets IsSelected back to false and
            // returns before base.OnSelected, so the tab does not finish opening.
            if (this.NavigationContext != null && this.NavigationContext.IsDirty)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Kindly save changes before navigating to ISO Corrected Values Tab.");
                this.IsSelected = false;
                return;
            }
            else if (this.Parameter == null || (this.Parameter != null && string.IsNullOrWhiteSpace(this.Parameter.VptId)))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Kindly save required details to view ISO Corrected Values.");
                this.IsSelected = false;
                return;
            }
            else
            {
                base.OnSelected();
            }
        }

        /// <summary>
        /// Refreshes the view by reloading latest information from backend
        /// </summary>
        /// <param name="parameter">A parameter that is required to load the underlying data.</param>
        public override void Refresh(VesselPerformanceTrialViewModel parameter)
        {
            // When the trial has no load-point details, the field keeps whatever an earlier
            // Refresh stored.
            if (parameter != null && parameter.Entity != null && parameter.Entity.VesselPerformanceTrialLoadPointDetails != null && parameter.Entity.VesselPerformanceTrialLoadPointDetails.Any())
            {
               // Sorting by LoadNumber and then RunNo, then taking the first of each group, keeps
               // the lowest run of each load point. Example: details (L1,R2), (L1,R1), (L2,R1)
               // become [(L1,R1), (L2,R1)].
               vesselPerformanceTrialLoadPointDetails = parameter.Entity.VesselPerformanceTrialLoadPointDetails.OrderBy(x => x.LoadNumber).ThenBy(x => x.RunNo)
                    .GroupBy(x => x.LoadNumber).Select(x => x.First()).ToList();
            }

            // The task is discarded, so Refresh returns at once, and the grids fill later when
            // InitialiseISOLists runs at the end of the fetch.
            _ = SetTrialISOCorrectedResponseAsync(parameter.VptId);
        }

        /// <summary>
        /// Nothing is built until both EngineList and the response are non-null.
        /// </summary>
        public void InitialiseISOLists()
        {
            if (this.EngineList != null && this._trailISOCorrectedResponse != null)
            {
                this.AddIsBusy();

                // The two grid builders must run before the header list, because each header's
                // count is read from the collections they fill.
                this.SetCorrectedResponseColumnList();
                this.SetCylindersColumnList();
                // Also selects the first header, which turns on IsEngineParametersSelected.
                this.InitialiseISOCorrectedValuesHeaderList();

                this.RemoveIsBusy();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each Description repeats the identifier and appends the row count from GetCount. For
        /// example, two engines with 9 populated parameter rows each give "Engine Parameters (18)".
        /// </summary>
        private void InitialiseISOCorrectedValuesHeaderList()
        {
            this.ISOCorrectedValuesHeaderList = new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>() {
               new EvraTo.DataServices.Shared.Contracts.Common.Lookup() { Identifier = "Engine Parameters", Description = "Engine Parameters (" + this.GetCount(this.CorrectedParameters).ToString() + ")"},
               new EvraTo.DataServices.Shared.Contracts.Common.Lookup() { Identifier = "Maximum Peak Pressures (Bar)", Description = "Maximum Peak Pressures (Bar) (" + this.GetCount(this.MaximumPressureResponses).ToString() + ")"},
               new EvraTo.DataServices.Shared.Contracts.Common.Lookup() { Identifier = "Compression Pressures (Bar)", Description = "Compression Pressures (Bar) (" + this.GetCount(this.CompPressureResponses).ToString() + ")"},
               new EvraTo.DataServices.Shared.Contracts.Common.Lookup() { Identifier = "Cylinder Exhaust Temperatures (°C)", Description = "Cylinder Exhaust Temperatures (°C) (" + this.GetCount(this.ExhaustTempResponses).ToString() + ")"},
               new EvraTo.DataServices.Shared.Contracts.Common.Lookup() { Identifier = "Fuel Rack (MM)", Description = "Fuel Rack (MM) (" + this.GetCount(this.FuelRackResponses).ToString() + ")"},
            };

            // Index 0 is always the engine-parameter entry. Assigning it triggers the SelectedISO
            // setter and its flag updates.
            this.SelectedISO = this.ISOCorrectedValuesHeaderList[0];
        }

        /// <summary>
        /// Adds up the row counts of entries whose response list is non-empty and marked
        /// IsValuesPopulated. Example: lists of 6 and 6 rows where only the first is populated give
        /// 6. A null collection, or one with no non-empty lists, gives 0.
        /// </summary>
        private decimal GetCount(SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> iSOList) 
        {
            decimal sum = new decimal();

            // This Any is only a shortcut. The inner check repeats the same test for each entry
            // and also requires IsValuesPopulated.
            if (iSOList != null && iSOList.Any(x => x.ISOResponseList != null && x.ISOResponseList.Any()))
                iSOList.ForEach(x =>
                {
                    if (x.ISOResponseList != null && x.ISOResponseList.Any() && x.IsValuesPopulated)
                        sum += x.ISOResponseList.Count;
                });

            return sum;
        }

        private async Task SetTrialISOCorrectedResponseAsync(string vptId)
        {
            this.AddIsBusy();

            // The previous token is released before a new one is made for this fetch, so each call
            // works with its own token.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            // Pre-set to an empty instance. If the call is cancelled, this empty response, not
            // null, is what gets assigned below.
            TrailISOCorrectedResponse _response = new TrailISOCorrectedResponse();

            try
            {
                // Cancellation is swallowed. Any other exception leaves the method from the
                // finally block, after the busy flag is removed, and skips the grid building
                // below.
                _response = await this.VMService.DataService.SSMarineVesselPerformanceAPI.GetTrailISOCorrected(vptId, cancelToken);
            }
            catch (System.OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null result from the API keeps the previously stored response.
            if (_response != null)
            {
                this.TrailISOCorrectedResponse = _response;
            }

            // Runs after the busy flag was removed in finally. InitialiseISOLists adds and removes
            // its own busy flag around the build.
            InitialiseISOLists();
        }

        /// <summary>
        /// For each engine, takes the corrected-parameter rows of the first load point that has any
        /// data for that engine (matched by PtrId against VesselParticularId). It then adds two
        /// columns for every load point and gives each row all of that engine's responses so the
        /// row can fill those columns.
        /// </summary>
        public void SetCorrectedResponseColumnList()
        {
            if (EngineList != null && _trailISOCorrectedResponse != null)
            {
                foreach (var engine in EngineList)
                {
                    List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns> iSOCorrectedParameterAdditionalColumns = new List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns>();
                    List<VesPerformanceISOCorrectedParameterResponseViewModel> list_iSOCorrectedParameterResponses = null;

                    // Every load point adds columns, but only the first load point with data
                    // supplies the rows. Later load points never replace the row list once it is
                    // set. Three load points give six columns.
                    foreach (var loadPoint in this.vesselPerformanceTrialLoadPointDetails)
                    {
                        if (list_iSOCorrectedParameterResponses == null)
                        {
                            // Rows are sorted by LookupCode, so every engine lists its parameters
                            // in the same order.
                            if (_trailISOCorrectedResponse.CorrectedParameterResponses != null && _trailISOCorrectedResponse.CorrectedParameterResponses.Any(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId))
                                list_iSOCorrectedParameterResponses = _trailISOCorrectedResponse.CorrectedParameterResponses.Where(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId).OrderBy(x => x.LookupCode).Select(x => new VesPerformanceISOCorrectedParameterResponseViewModel(x, this.NavigationContext)).ToList();
                        }

                        SetCorrectedParametersAdditionalColumns(iSOCorrectedParameterAdditionalColumns, loadPoint);
                    }

                    if (list_iSOCorrectedParameterResponses != null)
                        list_iSOCorrectedParameterResponses.ForEach(x => x.SetColumnList(iSOCorrectedParameterAdditionalColumns, _trailISOCorrectedResponse.CorrectedParameterResponses.Where(y => y.PtrId == engine.VesselParticularId).ToList()));

                    // An entry is added for every engine, even when no response matched. In that
                    // case its row list is null, and GetCount skips it.
                    this.CorrectedParameters.Add(new VesPerformanceISOCorrectedParameterResponseList(list_iSOCorrectedParameterResponses, iSOCorrectedParameterAdditionalColumns));
                }

                // A single engine gets a plain title. With several engines, titles are numbered
                // from 1 in collection order.
                if (EngineList.Count == 1)
                {
                    this.CorrectedParameters.ForEach(x => x.Title = "Engine Parameters");
                }
                else
                {
                    var count = 1;
                    // count++ is post-increment inside the captured lambda, so the entries read
                    // "Engine 1 Parameters", "Engine 2 Parameters", and so on.
                    this.CorrectedParameters.ForEach(x => x.Title = "Engine " + count++ + " Parameters");
                }
            }
        }

        /// <summary>
        /// Adds the AVG RUN column and then the ISO CORRECTED VALUES column for one load point.
        /// Both share the load point's LpdId as Identifier and the same header group, so they sit
        /// under one group header.
        /// </summary>
        private void SetCorrectedParametersAdditionalColumns(List<ISOLoadPointAdditionalColumns> iSOCorrectedParameterAdditionalColumns, VesselPerformanceTrialLoadPointDetail loadPoint)
        {
            // LoadNumber 3 gives the group name "LoadPoint3".
            var headerGroupName = string.Format("LoadPoint{0}", loadPoint.LoadNumber);
            // LoadPercentage 75 gives "LOAD POINT 75%". A null percentage becomes 0, giving "LOAD
            // POINT 0%".
            var headerGroupText = "LOAD POINT " + string.Format("{0}%", loadPoint.LoadPercentage.GetValueOrDefault());

            ISOLoadPointAdditionalColumns loadPoint_AvgRun = new ISOLoadPointAdditionalColumns(this.NavigationContext)
            {
                Identifier = loadPoint.LpdId,
                Header = "AVG RUN",
                ContentTemplate = "ISOLoadPointAdditionalColumnCellValueTemplate",
                HeaderGroupName = headerGroupName,
                HeaderGroupText = headerGroupText,
                HeaderGroupNameWrapping = System.Windows.TextWrapping.Wrap
            };

            ISOLoadPointAdditionalColumns loadPoint_ISOCorrectedValues = new ISOLoadPointAdditionalColumns(this.NavigationContext)
            {
                Identifier = loadPoint.LpdId,
                Header = "ISO CORRECTED \nVALUES",
                ContentTemplate = "ISOLoadPointAdditionalColumnCellValueTemplate",
                HeaderGroupName = headerGroupName,
                HeaderGroupText = headerGroupText,
                HeaderGroupNameWrapping = System.Windows.TextWrapping.Wrap
            };

            iSOCorrectedParameterAdditionalColumns.Add(loadPoint_AvgRun);
            iSOCorrectedParameterAdditionalColumns.Add(loadPoint_ISOCorrectedValues);
        }

        /// <summary>
        /// Follows the same per-engine pattern as SetCorrectedResponseColumnList, four times over.
        /// Cylinder responses are split by TalIdParameter into maximum pressure, compression
        /// pressure, exhaust temperature and fuel rack, and each grid gets its own column instances
        /// and footer averages.
        /// </summary>
        public void SetCylindersColumnList()
        {
            if (EngineList != null && _trailISOCorrectedResponse != null)
            {
                foreach (var engine in EngineList)
                {
                    List<VesPerformanceISOCorrectedParameterResponseViewModel> list_ISOCylinderMaxPressureResponses = null;
                    List<VesPerformanceISOCorrectedParameterResponseViewModel> list_ISOCylinderCompPressureResponses = null;
                    List<VesPerformanceISOCorrectedParameterResponseViewModel> list_ISOCylinderExhaustTempResponses = null;
                    List<VesPerformanceISOCorrectedParameterResponseViewModel> list_ISOCylinderFuelRackResponses = null;

                    // Each parameter type gets its own column list. The footers are set per
                    // column, so sharing one list between grids would let one grid's averages
                    // overwrite another's.
                    List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns> maximumPressureAdditionalColumns = new List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns>();
                    List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns> compPressureAdditionalColumns = new List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns>();
                    List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns> exhaustTempAdditionalColumns = new List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns>();
                    List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns> fuelRackAdditionalColumns = new List<EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.ISOLoadPointAdditionalColumns>();

                    foreach (var loadPoint in this.vesselPerformanceTrialLoadPointDetails)
                    {
                        // As with the engine parameters, the cylinder rows come from the first
                        // load point that has data of this type for the engine.
                        if (list_ISOCylinderMaxPressureResponses == null)
                        {
                            if (_trailISOCorrectedResponse.CylinderParameterResponses != null && _trailISOCorrectedResponse.CylinderParameterResponses.Any(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId && x.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.MaxPressure))))
                                list_ISOCylinderMaxPressureResponses = _trailISOCorrectedResponse.CylinderParameterResponses.Where(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId && x.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.MaxPressure))).Select(x => new VesPerformanceISOCorrectedParameterResponseViewModel(x, this.NavigationContext)).ToList();
                        }

                        if (list_ISOCylinderCompPressureResponses == null)
                        {
                            if (_trailISOCorrectedResponse.CylinderParameterResponses != null && _trailISOCorrectedResponse.CylinderParameterResponses.Any(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId && x.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.CompPressure))))
                                list_ISOCylinderCompPressureResponses = _trailISOCorrectedResponse.CylinderParameterResponses.Where(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId && x.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.CompPressure))).Select(x => new VesPerformanceISOCorrectedParameterResponseViewModel(x, this.NavigationContext)).ToList();
                        }

                        if (list_ISOCylinderExhaustTempResponses == null)
                        {
                            if (_trailISOCorrectedResponse.CylinderParameterResponses != null && _trailISOCorrectedResponse.CylinderParameterResponses.Any(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId && x.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.ExhTemp))))
                                list_ISOCylinderExhaustTempResponses = _trailISOCorrectedResponse.CylinderParameterResponses.Where(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId && x.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.ExhTemp))).Select(x => new VesPerformanceISOCorrectedParameterResponseViewModel(x, this.NavigationContext)).ToList();

                        }

                        if (list_ISOCylinderFuelRackResponses == null)
                        {
                            if (_trailISOCorrectedResponse.CylinderParameterResponses != null && _trailISOCorrectedResponse.CylinderParameterResponses.Any(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId && x.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.FuelRack))))
                                list_ISOCylinderFuelRackResponses = _trailISOCorrectedResponse.CylinderParameterResponses.Where(x => x.PtrId == engine.VesselParticularId && x.LPDId == loadPoint.LpdId && x.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.FuelRack))).Select(x => new VesPerformanceISOCorrectedParameterResponseViewModel(x, this.NavigationContext)).ToList();

                        }

                        // Every load point adds a pair of columns to all four lists, whether or
                        // not it has data for that type. Such columns keep the footer "0".
                        SetCylinderAdditionalColumns(maximumPressureAdditionalColumns, loadPoint);
                        SetCylinderAdditionalColumns(compPressureAdditionalColumns, loadPoint);
                        SetCylinderAdditionalColumns(exhaustTempAdditionalColumns, loadPoint);
                        SetCylinderAdditionalColumns(fuelRackAdditionalColumns, loadPoint);
                    }

                    //Set list of responses to column list
                    if (list_ISOCylinderMaxPressureResponses != null)
                        list_ISOCylinderMaxPressureResponses.ForEach(x => x.SetColumnList(maximumPressureAdditionalColumns, _trailISOCorrectedResponse.CylinderParameterResponses.Where(y => y.PtrId == engine.VesselParticularId && y.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.MaxPressure)) && x.CylinderNumber == y.CylinderNumber).ToList()));

                    if (list_ISOCylinderCompPressureResponses != null)
                        list_ISOCylinderCompPressureResponses.ForEach(x => x.SetColumnList(compPressureAdditionalColumns, _trailISOCorrectedResponse.CylinderParameterResponses.Where(y => y.PtrId == engine.VesselParticularId && y.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.CompPressure)) && x.CylinderNumber == y.CylinderNumber).ToList()));

                    if (list_ISOCylinderExhaustTempResponses != null)
                        list_ISOCylinderExhaustTempResponses.ForEach(x => x.SetColumnList(exhaustTempAdditionalColumns, _trailISOCorrectedResponse.CylinderParameterResponses.Where(y => y.PtrId == engine.VesselParticularId && y.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.ExhTemp)) && x.CylinderNumber == y.CylinderNumber).ToList()));

                    if (list_ISOCylinderFuelRackResponses != null)
                        list_ISOCylinderFuelRackResponses.ForEach(x => x.SetColumnList(fuelRackAdditionalColumns, _trailISOCorrectedResponse.CylinderParameterResponses.Where(y => y.PtrId == engine.VesselParticularId && y.TalIdParameter.Equals(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.FuelRack)) && x.CylinderNumber == y.CylinderNumber).ToList()));

                    //Create list of parameter responses
                    VesPerformanceISOCorrectedParameterResponseList listMaximumPressure = new VesPerformanceISOCorrectedParameterResponseList(list_ISOCylinderMaxPressureResponses, maximumPressureAdditionalColumns);
                    // Footers are computed once per column, after the column lists are complete,
                    // from the stored response for this engine and parameter type.
                    listMaximumPressure.AdditionalColumns.ForEach(y => SetColumnFooter(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.MaxPressure), y, engine.VesselParticularId));

                    VesPerformanceISOCorrectedParameterResponseList listCompPressure = new VesPerformanceISOCorrectedParameterResponseList(list_ISOCylinderCompPressureResponses, compPressureAdditionalColumns);
                    listCompPressure.AdditionalColumns.ForEach(y => SetColumnFooter(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.CompPressure), y, engine.VesselParticularId));

                    VesPerformanceISOCorrectedParameterResponseList listExhaustTemp = new VesPerformanceISOCorrectedParameterResponseList(list_ISOCylinderExhaustTempResponses, exhaustTempAdditionalColumns);
                    listExhaustTemp.AdditionalColumns.ForEach(y => SetColumnFooter(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.ExhTemp), y, engine.VesselParticularId));

                    VesPerformanceISOCorrectedParameterResponseList listFuelRack = new VesPerformanceISOCorrectedParameterResponseList(list_ISOCylinderFuelRackResponses, fuelRackAdditionalColumns);
                    listFuelRack.AdditionalColumns.ForEach(y => SetColumnFooter(EnumsHelper.GetKeyValue(ISOCylinderCorrectionParameters.FuelRack), y, engine.VesselParticularId));

                    //Add parameter responses to view source
                    this.MaximumPressureResponses.Add(listMaximumPressure);
                    this.CompPressureResponses.Add(listCompPressure);
                    this.ExhaustTempResponses.Add(listExhaustTemp);
                    this.FuelRackResponses.Add(listFuelRack);
                }

                // A single engine gets the bare header as title. Several engines are numbered
                // through AssignTitle.
                if (EngineList.Count == 1)
                {
                    this.MaximumPressureResponses.ForEach(x => x.Title = "Maximum Peak Pressures (Bar)");
                    this.CompPressureResponses.ForEach(x => x.Title = "Compression Pressures (Bar)");
                    this.ExhaustTempResponses.ForEach(x => x.Title = "Cylinder Exhaust Temperatures (°C)");
                    this.FuelRackResponses.ForEach(x => x.Title = "Fuel Rack (MM)");
                }
                else
                {
                    AssignTitle(this.MaximumPressureResponses, "Maximum Peak Pressures (Bar)");
                    AssignTitle(this.CompPressureResponses, "Compression Pressures (Bar)");
                    AssignTitle(this.ExhaustTempResponses, "Cylinder Exhaust Temperatures (°C)");
                    AssignTitle(this.FuelRackResponses, "Fuel Rack (MM)");
                }
            }
        }

        /// <summary>
        /// Numbers entries from 1 in collection order. For example, the second engine's fuel-rack
        /// grid becomes "Engine 2 Fuel Rack (MM)".
        /// </summary>
        private void AssignTitle(SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseList> iSOList, string header) 
        {
            var count = 1;
            iSOList.ForEach(x => x.Title = "Engine " + count++ + " " + header);
        }
        /// <summary>
        /// Builds the same column pair as SetCorrectedParametersAdditionalColumns and adds a footer
        /// to each. FooterValue starts at "0" and keeps that value when SetColumnFooter finds no
        /// matching responses.
        /// </summary>
        private void SetCylinderAdditionalColumns(List<ISOLoadPointAdditionalColumns> isoCylinderAdditionalColumns, VesselPerformanceTrialLoadPointDetail loadPoint)
        {
            var headerGroupName = string.Format("LoadPoint{0}", loadPoint.LoadNumber);
            var headerGroupText = "LOAD POINT " + string.Format("{0}%", loadPoint.LoadPercentage.GetValueOrDefault());

            ISOLoadPointAdditionalColumns loadPoint_AvgRun = new ISOLoadPointAdditionalColumns(this.NavigationContext)
            {
                Identifier = loadPoint.LpdId,
                Header = "AVG RUN",
                ContentTemplate = "ISOLoadPointAdditionalColumnCellValueTemplate",
                HeaderGroupName = headerGroupName,
                HeaderGroupText = headerGroupText,
                HeaderGroupNameWrapping = System.Windows.TextWrapping.Wrap,
                FooterStyle = "GridViewDataColumnFooterDataStyle",
                FooterValue = "0"
            };

            ISOLoadPointAdditionalColumns loadPoint_ISOCorrectedValues = new ISOLoadPointAdditionalColumns(this.NavigationContext)
            {
                Identifier = loadPoint.LpdId,
                Header = "ISO CORRECTED \nVALUES",
                ContentTemplate = "ISOLoadPointAdditionalColumnCellValueTemplate",
                HeaderGroupName = headerGroupName,
                HeaderGroupText = headerGroupText,
                HeaderGroupNameWrapping = System.Windows.TextWrapping.Wrap,
                FooterStyle = "GridViewDataColumnFooterDataStyle",
                FooterValue = "0"
            };

            isoCylinderAdditionalColumns.Add(loadPoint_AvgRun);
            isoCylinderAdditionalColumns.Add(loadPoint_ISOCorrectedValues);
        }

        /// <summary>
        /// Chooses what to average from the column header: MeasuredValue for AVG RUN and IsoValue
        /// for ISO CORRECTED VALUES. The average covers this column's load point (the Identifier
        /// matched against LPDId), one parameter type and one engine. Columns with any other header
        /// are left alone.
        /// </summary>
        private void SetColumnFooter(string cylinderParameterType, ISOLoadPointAdditionalColumns column, string vesParticularID = null)
        {
            decimal average = new decimal();

            // The Any check guarantees a non-empty sequence, because Average throws on an empty
            // one. When the default null vesParticularID is used, only responses with a null PtrId
            // match.
            if (column.Header.Equals("AVG RUN") && !string.IsNullOrWhiteSpace(column.Identifier) && this._trailISOCorrectedResponse != null && this._trailISOCorrectedResponse.CylinderParameterResponses != null && this._trailISOCorrectedResponse.CylinderParameterResponses.Any(x => column.Identifier == x.LPDId && x.TalIdParameter == cylinderParameterType && x.PtrId == vesParticularID))
            {
                // Math.Round on decimal rounds a midpoint to the even digit, so 2.345 becomes
                // 2.34. Example: measured values 120.4, 121.0 and 119.9 average to 120.4333, which
                // shows as "120.43".
                average = Math.Round(this._trailISOCorrectedResponse.CylinderParameterResponses.Where(x => column.Identifier == x.LPDId && x.TalIdParameter == cylinderParameterType && x.PtrId == vesParticularID).Average(x => x.MeasuredValue), 2);
                column.FooterValue = string.Format("{0:0.00}", average);
            }
            else if (column.Header.Equals("ISO CORRECTED \nVALUES") && !string.IsNullOrWhiteSpace(column.Identifier) && this._trailISOCorrectedResponse != null && this._trailISOCorrectedResponse.CylinderParameterResponses != null && this._trailISOCorrectedResponse.CylinderParameterResponses.Any(x => column.Identifier == x.LPDId && x.TalIdParameter == cylinderParameterType && x.PtrId == vesParticularID))
            {
                average = Math.Round(this._trailISOCorrectedResponse.CylinderParameterResponses.Where(x => column.Identifier == x.LPDId && x.TalIdParameter == cylinderParameterType && x.PtrId == vesParticularID).Average(x => x.IsoValue), 2);
                column.FooterValue = string.Format("{0:0.00}", average);
            }
        }

        #endregion
        #region Clean-up

        /// <summary>
        /// Lifecycle Event triggered when it is time to cleanup 
        /// e.g. Set observable variables to null
        /// Users can override this to perform required operation within the closure.
        /// When overriding, make sure to include base.Cleanup() so that base operation gets kicked off first
        /// </summary>
        public override void Cleanup()
        {
            // Backing fields are cleared directly, not through the properties, so no change
            // notifications are raised during cleanup.
            if (this._selectedISO != null)
            {
                this._selectedISO = null;
            }

            if (this._iSOCorrectedValuesHeaderList != null)
            {
                // The header list is emptied before its reference is dropped.
                this._iSOCorrectedValuesHeaderList.Clear();
                this._iSOCorrectedValuesHeaderList = null;
            }
            if (this._exhaustTempResponses != null)
            {
                // Each collection runs its own Cleanup before the field is set to null.
                this._exhaustTempResponses.Cleanup();
                this._exhaustTempResponses = null;
            }

            if (this._compPressureResonses != null)
            {
                this._compPressureResonses.Cleanup();
                this._compPressureResonses = null;
            }

            if (this._maximumPressureResponses != null)
            {
                this._maximumPressureResponses.Cleanup();
                this._maximumPressureResponses = null;
            }

            if (this._fuelRackResponses != null)
            {
                this._fuelRackResponses.Cleanup();
                this._fuelRackResponses = null;
            }

            if (this._isoCylinderAdditionalColumns != null)
            {
                this._isoCylinderAdditionalColumns.Cleanup();
                this._isoCylinderAdditionalColumns = null;
            }

            if (this._iSOCorrectedParameterAdditionalColumns != null)
            {
                this._iSOCorrectedParameterAdditionalColumns.Cleanup();
                this._iSOCorrectedParameterAdditionalColumns = null;
            }

            if (this._correctedParameters != null)
            {
                this._correctedParameters.Cleanup();
                this._correctedParameters = null;
            }

            if (this._trailISOCorrectedResponse != null)
            {
                this._trailISOCorrectedResponse = null;
            }
            // base.Cleanup runs after this class has released its own fields.
            base.Cleanup();
        }
        #endregion
    }
}
