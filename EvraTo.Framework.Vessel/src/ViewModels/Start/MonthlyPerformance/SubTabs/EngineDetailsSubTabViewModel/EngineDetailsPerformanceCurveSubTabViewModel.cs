/*
 * Plots an engine's sea-trial performance curves against its latest monthly readings. Initialise
 * loads the vessel's trial dates and selects the first one. Each change of the selected trial
 * clears the plotted graphs and fetches trial points for a fixed list of engine parameters.
 * Monthly readings arrive separately through an MVVM Light message keyed by the engine's
 * particular id. Whichever of the two arrives last calls SetTrialGraphDetails, which splits the
 * trial points by parameter id, adds monthly points at the monthly load percentage, and rebuilds
 * each graph wrapper and its legend; Cleanup unregisters the message and releases every list,
 * legend and graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using System.Web;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    /// <summary>
    /// Tab view model with one graph wrapper per plotted engine parameter and, for most graphs, a
    /// legend collection. SetTrialGraphDetails rebuilds them together from the trial points and the
    /// stored monthly reading.
    /// </summary>
    public class EngineDetailsPerformanceCurveSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        #region Private Properties

        /// <summary>
        /// Vessel id passed to the trial-date request; set once in the constructor.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Engine's particular id. It is part of the message token, is sent as the EngineId in the
        /// trial request, and must equal a received reading's EngineId before graphs are rebuilt.
        /// </summary>
        private string _vesParticularId;
        /// <summary>
        /// Backing field for LoadPercentage; copied from the monthly reading each time graphs are
        /// rebuilt with trial data and a reading load present.
        /// </summary>
        private decimal _loadPercentage;

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Property holds LoadPercentage
        /// </summary>
        public decimal LoadPercentage
        {
            // The getter rounds to two decimal places and writes the rounded value back into the
            // field without raising change notification. decimal.Round uses banker's rounding by
            // default, so 85.455 becomes 85.46 and 85.445 becomes 85.44.
            get { return _loadPercentage = decimal.Round(_loadPercentage, 2); }
            set { Set(() => LoadPercentage, ref _loadPercentage, value); }
        }

        /// <summary>
        /// Latest monthly reading for this engine. It starts as a fresh instance from the
        /// constructor and is replaced by every message received on this tab's token, including a
        /// null payload.
        /// </summary>
        private MonthlyEngineDetailsViewModel _engineMonthlyDetails;

        /// <summary>
        /// Property holds EngineMonthlyDetails
        /// </summary>
        public MonthlyEngineDetailsViewModel EngineMonthlyDetails
        {
            get
            {
                return _engineMonthlyDetails;
            }
            set
            {
                Set(() => EngineMonthlyDetails, ref _engineMonthlyDetails, value);
            }
        }

        /// <summary>
        /// Trial dates returned for the vessel; replaced only when the service returns at least one
        /// date.
        /// </summary>
        private List<VesselPerformanceTrialDate> _dateOfTrialList;
        /// <summary>
        /// Property holds DateOfTrialList
        /// </summary>
        public List<VesselPerformanceTrialDate> DateOfTrialList
        {
            get { return _dateOfTrialList; }
            set
            {
                Set(() => DateOfTrialList, ref _dateOfTrialList, value);
            }
        }


        /// <summary>
        /// Currently chosen trial; its TrialId is sent with the trial-performance request.
        /// </summary>
        private VesselPerformanceTrialDate _selectedDateOfTrial;
        /// <summary>
        /// Property holds SelectedDateOfTrial
        /// </summary>
        public VesselPerformanceTrialDate SelectedDateOfTrial
        {
            get
            {
                return _selectedDateOfTrial;
            }
            set
            {
                // Set returns true only when the value actually changes, so re-selecting the same
                // trial does not clear and reload the graphs. Setting null from Cleanup is a
                // change, so it does run a reload pass.
                if (Set(() => SelectedDateOfTrial, ref _selectedDateOfTrial, value))
                {
                    OnSelectedDateOfTrialChanged();
                }
            }
        }

        /// <summary>
        /// Trial points for the selected trial, wrapped for display. It is null after
        /// CleanUpGraphDetails until a fetch returns a non-empty result, and SetTrialGraphDetails
        /// does nothing while it is null or empty.
        /// </summary>
        private List<TrialGraphDetailViewModel> _trialGraphDetailsList;
        /// <summary>
        /// Property holds TrialGraphDetailsList
        /// </summary>
        public List<TrialGraphDetailViewModel> TrialGraphDetailsList
        {
            get { return _trialGraphDetailsList; }
            set
            {
                Set(() => TrialGraphDetailsList, ref _trialGraphDetailsList, value);
            }
        }

        /// <summary>
        /// Parameter keys sent as the EngineParameter filter of the trial request; built by
        /// GetEngineParameterList.
        /// </summary>
        private List<string> _engineParameterList;
        /// <summary>
        /// Property holds the engine parameter list
        /// </summary>
        public List<string> EngineParameterList
        {
            get { return _engineParameterList; }
            set
            {
                Set(() => EngineParameterList, ref _engineParameterList, value);
            }
        }
        #endregion

        #region Performance curve properties

        /// <summary>
        /// The graph wrappers below are assigned by SetTrialGraphDetails and released by
        /// CleanUpGraphDetails. Most of them stay null until trial points with their parameter id
        /// are present.
        /// </summary>
        private TrialGraphWrapper _fuelPumpIndex;
        /// <summary>
        /// Property holds FuelPumpIndex
        /// </summary>
        public TrialGraphWrapper FuelPumpIndex
        {
            get
            {
                return _fuelPumpIndex;
            }
            set
            {
                Set(() => FuelPumpIndex, ref _fuelPumpIndex, value);
            }
        }

        private TrialGraphWrapper _scavAirPressure;
        /// <summary>
        /// Property holds ScavAirPressure Graph Details
        /// </summary>
        public TrialGraphWrapper ScavAirPressure
        {
            get
            {
                return _scavAirPressure;
            }
            set
            {
                Set(() => ScavAirPressure, ref _scavAirPressure, value);
            }
        }

        private TrialGraphWrapper _engineRPM;
        /// <summary>
        /// Property holds EngineRPM
        /// </summary>
        public TrialGraphWrapper EngineRPM
        {
            get
            {
                return _engineRPM;
            }
            set
            {
                Set(() => EngineRPM, ref _engineRPM, value);
            }
        }

        private TrialGraphWrapper _specificFuelOilConsumptionKWH;
        /// <summary>
        /// Property holds SpecificFuelOilConsumptionKWH
        /// </summary>
        public TrialGraphWrapper SpecificFuelOilConsumptionKWH
        {
            get
            {
                return _specificFuelOilConsumptionKWH;
            }
            set
            {
                Set(() => SpecificFuelOilConsumptionKWH, ref _specificFuelOilConsumptionKWH, value);
            }
        }

        private TrialGraphWrapper _turboChargerRPM;
        /// <summary>
        /// Property holds TurboChargerRPM
        /// </summary>
        public TrialGraphWrapper TurboChargerRPM
        {
            get
            {
                return _turboChargerRPM;
            }
            set
            {
                Set(() => TurboChargerRPM, ref _turboChargerRPM, value);
            }
        }

        /// <summary>
        /// Holds only the maximum pressure trial points, with no monthly point; the same points
        /// also feed MaxAndCompPressure.
        /// </summary>
        private TrialGraphWrapper _maxPressure;
        /// <summary>
        /// Property holds MaxPressure
        /// </summary>
        public TrialGraphWrapper MaxPressure
        {
            get
            {
                return _maxPressure;
            }
            set
            {
                Set(() => MaxPressure, ref _maxPressure, value);
            }
        }

        /// <summary>
        /// Holds only the compression pressure trial points, with no monthly point; the same points
        /// also feed MaxAndCompPressure.
        /// </summary>
        private TrialGraphWrapper _compPressure;
        /// <summary>
        /// Property holds CompPressure
        /// </summary>
        public TrialGraphWrapper CompPressure
        {
            get
            {
                return _compPressure;
            }
            set
            {
                Set(() => CompPressure, ref _compPressure, value);
            }
        }

        /// <summary>
        /// Combined maximum and compression pressure graph. Unlike the single-parameter graphs, it
        /// is built whenever any trial data exists, even if its list ends up empty.
        /// </summary>
        private TrialGraphWrapper _maxAndCompPressure;
        /// <summary>
        /// Property holds MaxAndCompPressure
        /// </summary>
        public TrialGraphWrapper MaxAndCompPressure
        {
            get
            {
                return _maxAndCompPressure;
            }
            set
            {
                Set(() => MaxAndCompPressure, ref _maxAndCompPressure, value);
            }
        }

        /// <summary>
        /// Combined exhaust before and after turbine graph. Like MaxAndCompPressure, it is built
        /// whenever any trial data exists, even with no points.
        /// </summary>
        private TrialGraphWrapper _turboChargerInletAndOutlet;
        /// <summary>
        /// Property holds TurboChargerInletAndOutlet
        /// </summary>
        public TrialGraphWrapper TurboChargerInletAndOutlet
        {
            get
            {
                return _turboChargerInletAndOutlet;
            }
            set
            {
                Set(() => TurboChargerInletAndOutlet, ref _turboChargerInletAndOutlet, value);
            }
        }

        /// <summary>
        /// Holds only the before-turbine exhaust trial points; the same points also feed
        /// TurboChargerInletAndOutlet.
        /// </summary>
        private TrialGraphWrapper _tcInlet;
        /// <summary>
        /// Property holds TC Inlet
        /// </summary>
        public TrialGraphWrapper TcInlet
        {
            get
            {
                return _tcInlet;
            }
            set
            {
                Set(() => TcInlet, ref _tcInlet, value);
            }
        }

        /// <summary>
        /// Holds only the after-turbine exhaust trial points; the same points also feed
        /// TurboChargerInletAndOutlet.
        /// </summary>
        private TrialGraphWrapper _tcOutlet;
        /// <summary>
        /// Property holds TC Outlet
        /// </summary>
        public TrialGraphWrapper TcOutlet
        {
            get
            {
                return _tcOutlet;
            }
            set
            {
                Set(() => TcOutlet, ref _tcOutlet, value);
            }
        }

        private TrialGraphWrapper _mip;
        /// <summary>
        /// Property holds MIP
        /// </summary>
        public TrialGraphWrapper Mip
        {
            get
            {
                return _mip;
            }
            set
            {
                Set(() => Mip, ref _mip, value);
            }
        }

        /// <summary>
        /// Legend collections are created empty by InitializeLegedsData and refilled in place by
        /// SetTrialGraphDetails. The exception is TurboChargerRPMLegend, which that method can set
        /// to null.
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _engineRpmLegend;
        /// <summary>
        /// Property holds the LegendDetailsViewModel - EngineRPM
        /// </summary>
        public SpecialisedObservableCollection<LegendDetailsViewModel> EngineRpmLegend
        {
            get
            {
                return _engineRpmLegend;
            }
            set
            {
                Set(() => EngineRpmLegend, ref _engineRpmLegend, value);
            }
        }

        private SpecialisedObservableCollection<LegendDetailsViewModel> _maxAndCompPressureLegend;
        /// <summary>
        /// Property holds the LegendDetailsViewModel - MaxAndCompPressure
        /// </summary>
        public SpecialisedObservableCollection<LegendDetailsViewModel> MaxAndCompPressureLegend
        {
            get
            {
                return _maxAndCompPressureLegend;
            }
            set
            {
                Set(() => MaxAndCompPressureLegend, ref _maxAndCompPressureLegend, value);
            }
        }

        private SpecialisedObservableCollection<LegendDetailsViewModel> _fuelPumpIndexLegend;
        /// <summary>
        /// Property holds the LegendDetailsViewModel - FuelPumpIndex
        /// </summary>
        public SpecialisedObservableCollection<LegendDetailsViewModel> FuelPumpIndexLegend
        {
            get
            {
                return _fuelPumpIndexLegend;
            }
            set
            {
                Set(() => FuelPumpIndexLegend, ref _fuelPumpIndexLegend, value);
            }
        }

        private SpecialisedObservableCollection<LegendDetailsViewModel> _mipLegend;
        /// <summary>
        /// Property holds the LegendDetailsViewModel - Mip
        /// </summary>
        public SpecialisedObservableCollection<LegendDetailsViewModel> MipLegend
        {
            get
            {
                return _mipLegend;
            }
            set
            {
                Set(() => MipLegend, ref _mipLegend, value);
            }
        }

        private SpecialisedObservableCollection<LegendDetailsViewModel> _scavAirPressureLegend;
        /// <summary>
        /// Property holds the LegendDetailsViewModel - ScavAirPressure
        /// </summary>
        public SpecialisedObservableCollection<LegendDetailsViewModel> ScavAirPressureLegend
        {
            get
            {
                return _scavAirPressureLegend;
            }
            set
            {
                Set(() => ScavAirPressureLegend, ref _scavAirPressureLegend, value);
            }
        }

        private SpecialisedObservableCollection<LegendDetailsViewModel> _specificFuelOilConsumptionLegend;
        /// <summary>
        /// Property holds the LegendDetailsViewModel - SpecificFuelOilConsumption
        /// </summary>
        public SpecialisedObservableCollection<LegendDetailsViewModel> SpecificFuelOilConsumptionLegend
        {
            get
            {
                return _specificFuelOilConsumptionLegend;
            }
            set
            {
                Set(() => SpecificFuelOilConsumptionLegend, ref _specificFuelOilConsumptionLegend, value);
            }
        }

        private SpecialisedObservableCollection<LegendDetailsViewModel> _turboChargerInletAndOutletLegend;
        /// <summary>
        /// Property holds the LegendDetailsViewModel - TurboChargerInletAndOutlet
        /// </summary>
        public SpecialisedObservableCollection<LegendDetailsViewModel> TurboChargerInletAndOutletLegend
        {
            get
            {
                return _turboChargerInletAndOutletLegend;
            }
            set
            {
                Set(() => TurboChargerInletAndOutletLegend, ref _turboChargerInletAndOutletLegend, value);
            }
        }

        private SpecialisedObservableCollection<LegendDetailsViewModel> _turboChargerRPMLegend;
        /// <summary>
        /// Property holds the LegendDetailsViewModel - TurboChargerRPM
        /// </summary>
        public SpecialisedObservableCollection<LegendDetailsViewModel> TurboChargerRPMLegend
        {
            get
            {
                return _turboChargerRPMLegend;
            }
            set
            {
                Set(() => TurboChargerRPMLegend, ref _turboChargerRPMLegend, value);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// vesselEngineDetail must not be null, because its VesselParticularId is read for the
        /// message token and stored. The fixed title and canChangeTabOnDirty go to the base tab
        /// constructor.
        /// </summary>
        public EngineDetailsPerformanceCurveSubTabViewModel(INavigationContext context, VesselEngineDetailResponse vesselEngineDetail, string vesselId, bool canChangeTabOnDirty)
          : base(context, "PERFORMANCE CURVE", canChangeTabOnDirty, false)
        {
            // Registration happens in the constructor, so monthly readings can arrive before
            // Initialise. The token ends with the particular id, so this tab receives only
            // messages sent with its own engine's token. Cleanup unregisters with the same
            // composed token built from _vesParticularId.
            Messenger.Default.Register<MonthlyEngineDetailsViewModel>(this, "RefreshMonthlyPerformanceGraphToken" + vesselEngineDetail.VesselParticularId, GetEngineDetails);
            _vesselId = vesselId;
            _vesParticularId = vesselEngineDetail.VesselParticularId;

            EngineMonthlyDetails = new MonthlyEngineDetailsViewModel();
        }

        /// <summary>
        /// Starts the trial-date load without awaiting it, then builds the parameter keys and the
        /// empty legends synchronously. Legends are null-checked in SetTrialGraphDetails, so a
        /// graph built before InitializeLegedsData runs gets no legend entries.
        /// </summary>
        public override void Initialise()
        {
            GetDateOfTrials();
            GetEngineParameterList();
            InitializeLegedsData();
        }

        /// <summary>
        /// Creates one empty legend collection per legend-bearing graph. SetTrialGraphDetails only
        /// clears and refills these instances, so they must exist before any legend can show.
        /// </summary>
        private void InitializeLegedsData()
        {
            EngineRpmLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            MaxAndCompPressureLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            FuelPumpIndexLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            MipLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            ScavAirPressureLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            SpecificFuelOilConsumptionLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            TurboChargerInletAndOutletLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            TurboChargerRPMLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
        }

        /// <summary>
        /// Recipient method to get graph performance details from VM
        /// </summary>
        /// <param name="engineDetail"></param>
        private void GetEngineDetails(MonthlyEngineDetailsViewModel engineDetail)
        {
            // The reading is stored before the engine check, so a null payload replaces the
            // current reading with null. Graphs are rebuilt only when the reading names this
            // engine.
            EngineMonthlyDetails = engineDetail;
            if (EngineMonthlyDetails != null && EngineMonthlyDetails.EngineId == _vesParticularId)
            {
                // If trial points are not loaded yet, this call does nothing. The stored reading
                // is used later, when the trial fetch finishes and calls the same method.
                SetTrialGraphDetails();
            }
        }
        #endregion

        #region Private methods

        private void OnSelectedDateOfTrialChanged()
        {
            // Clearing first releases the old graphs and nulls TrialGraphDetailsList. If the new
            // fetch fails or returns nothing, no curves from the previous trial remain.
            CleanUpGraphDetails();
            // The task is not awaited and the setter returns at once; exceptions are caught inside
            // the async method.
            Task task = GetTrialPreviousPerformanceAsync();
        }
        /// <summary>
        /// Fetches the selected trial's points and then rebuilds the graphs, with the busy counter
        /// raised for the duration.
        /// </summary>
        private async Task GetTrialPreviousPerformanceAsync()
        {
            AddIsBusy();
            // The base class's cancellation token is passed to the service call; a cancelled
            // request ends in the first catch.
            var token = GetCurrentCancellationToken();
            try
            {
                // With no selection, for example after Cleanup sets it to null, no await is
                // reached. The method then runs synchronously to the end, and SetTrialGraphDetails
                // finds the list already null.
                if (SelectedDateOfTrial != null)
                {
                    //Filter Engine Parameter
                    List<TrialGraphDetail> trialGraphDetailsList = await VMService.DataService.VesselServiceCoreAPI.GetTrialPreviousPerformance(new GetTrialPreviousPerformanceRequest() { TrialId = SelectedDateOfTrial.TrialId, EngineId = _vesParticularId, EngineParameter = EngineParameterList }, token);
                    // A null or empty result leaves TrialGraphDetailsList null from the earlier
                    // cleanup, so no graphs are drawn for that trial.
                    if (trialGraphDetailsList != null && trialGraphDetailsList.Any())
                    {
                        TrialGraphDetailsList = new List<TrialGraphDetailViewModel>();
                        // Each service item is wrapped in a view model bound to the navigation
                        // context; SetTrialGraphDetails later filters this list by ParameterId.
                        TrialGraphDetailsList.AddRange(trialGraphDetailsList.Select(x => new TrialGraphDetailViewModel(x, NavigationContext)));
                    }
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            // Both catch blocks swallow the exception, so the busy counter is still decremented.
            // The rebuild below also still runs with whatever data is present.
            RemoveIsBusy();
            // The rebuild uses the monthly reading already stored. This is how a reading that
            // arrived before the trial data gets plotted.
            SetTrialGraphDetails();
        }

        /// <summary>
        /// For each parameter, trial points are filtered by the parameter's key and copied into a
        /// new list. When the reading has both a load and that parameter's value, a monthly point
        /// is appended. The wrapper and its legend are then replaced. Monthly points are tagged
        /// MonthlyPerformance so they can be told apart from trial points.
        /// </summary>
        private void SetTrialGraphDetails()
        {
            if (TrialGraphDetailsList != null && TrialGraphDetailsList.Any())
            {
                // Load percentage is taken from the reading only when present; otherwise the
                // previous value stays.
                if (EngineMonthlyDetails != null && EngineMonthlyDetails.LoadPercentage.HasValue)
                {
                    LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                }
                //Fuel pump index
                var fupParams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelRackAvg)).ToList();
                // The fuel pump index graph is built only when the trial has fuel rack points. A
                // monthly value without matching trial points is not plotted.
                if (fupParams != null && fupParams.Any())
                {
                    List<TrialGraphDetailViewModel> graphDetails = new List<TrialGraphDetailViewModel>();
                    graphDetails.AddRange(fupParams);
                    // The monthly point carries the reading's load percentage as LoadPercentage
                    // and its fuel pump index as ParameterAverageValue. For example, load 75 and
                    // index 62 append one point (75, 62) after the trial points.
                    if (EngineMonthlyDetails != null && EngineMonthlyDetails.LoadPercentage.HasValue && EngineMonthlyDetails.FuelPumpIndex.HasValue)
                    {
                        var FuelrackAvg = new TrialGraphDetail();
                        FuelrackAvg.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                        FuelrackAvg.ParameterAverageValue = EngineMonthlyDetails.FuelPumpIndex.Value;
                        FuelrackAvg.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.FuelRackAvg);
                        graphDetails.Add(new TrialGraphDetailViewModel(FuelrackAvg, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                    }
                    FuelPumpIndex = new TrialGraphWrapper(graphDetails, false, true);
                    // The legend holds one red entry titled with the parameter description. The
                    // same single-series pattern repeats for ScavAirPressure, EngineRPM, specific
                    // fuel oil consumption and MIP.
                    if (FuelPumpIndex != null && FuelPumpIndexLegend != null)
                    {
                        FuelPumpIndexLegend.Clear();
                        FuelPumpIndexLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.FuelRackAvg), BrushColorName = KPI.MEDIUMRED });
                    }
                }

                //scav press index
                var scavParams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.ScavAirPressure)).ToList();
                if (scavParams != null && scavParams.Any())
                {
                    List<TrialGraphDetailViewModel> graphDetails = new List<TrialGraphDetailViewModel>();
                    graphDetails.AddRange(scavParams);
                    // Same pattern as the fuel pump index, using the reading's ScavAirPressure
                    // value.
                    if (EngineMonthlyDetails != null && EngineMonthlyDetails.LoadPercentage.HasValue && EngineMonthlyDetails.ScavAirPressure.HasValue)
                    {
                        var scavkk = new TrialGraphDetail();
                        scavkk.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                        scavkk.ParameterAverageValue = EngineMonthlyDetails.ScavAirPressure.Value;
                        scavkk.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.ScavAirPressure);
                        graphDetails.Add(new TrialGraphDetailViewModel(scavkk, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                    }
                    ScavAirPressure = new TrialGraphWrapper(graphDetails, false, true);
                    if (ScavAirPressure != null && ScavAirPressureLegend != null)
                    {
                        ScavAirPressureLegend.Clear();
                        ScavAirPressureLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.ScavAirPressure), BrushColorName = KPI.MEDIUMRED });
                    }
                }
                //engine rpm index
                var rpmParams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.EngineRPM)).ToList();
                if (rpmParams != null && rpmParams.Any())
                {
                    List<TrialGraphDetailViewModel> graphDetails = new List<TrialGraphDetailViewModel>();
                    graphDetails.AddRange(rpmParams);
                    // Unlike the other single-series monthly points, the engine RPM point also
                    // sets ParameterCount to 1 and a fixed ParameterId.
                    if (EngineMonthlyDetails != null && EngineMonthlyDetails.LoadPercentage.HasValue && EngineMonthlyDetails.EngineRPM.HasValue)
                    {
                        var RPMrkf = new TrialGraphDetail();
                        RPMrkf.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                        RPMrkf.ParameterAverageValue = EngineMonthlyDetails.EngineRPM.Value;
                        RPMrkf.ParameterCount = 1;
                        RPMrkf.ParameterId = "Param1";
                        RPMrkf.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.EngineRPM);
                        graphDetails.Add(new TrialGraphDetailViewModel(RPMrkf, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                    }
                    EngineRPM = new TrialGraphWrapper(graphDetails, false, true);
                    // The legend is refilled without checking EngineRPM, which was assigned a new
                    // wrapper just above.
                    if (EngineRpmLegend != null)
                    {
                        EngineRpmLegend.Clear();
                        EngineRpmLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.EngineRPM), BrushColorName = KPI.MEDIUMRED });
                    }
                }
                //Specific Fuel Oil Consumption rpm index
                var sfocParams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificFuelOilConsumptionKWH)).ToList();
                if (sfocParams != null && sfocParams.Any())
                {
                    List<TrialGraphDetailViewModel> graphDetails = new List<TrialGraphDetailViewModel>();
                    graphDetails.AddRange(sfocParams);
                    // The monthly point uses the reading's SpecificFuelOilConsumption against
                    // trial points keyed SpecificFuelOilConsumptionKWH.
                    if (EngineMonthlyDetails != null && EngineMonthlyDetails.LoadPercentage.HasValue && EngineMonthlyDetails.SpecificFuelOilConsumption.HasValue)
                    {
                        var sfoc = new TrialGraphDetail();
                        sfoc.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                        sfoc.ParameterAverageValue = EngineMonthlyDetails.SpecificFuelOilConsumption.Value;
                        sfoc.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.SpecificFuelOilConsumptionKWH);
                        graphDetails.Add(new TrialGraphDetailViewModel(sfoc, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                    }
                    SpecificFuelOilConsumptionKWH = new TrialGraphWrapper(graphDetails, false, true);
                    if (SpecificFuelOilConsumptionKWH != null && SpecificFuelOilConsumptionLegend != null)
                    {
                        SpecificFuelOilConsumptionLegend.Clear();
                        SpecificFuelOilConsumptionLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.SpecificFuelOilConsumptionKWH), BrushColorName = KPI.MEDIUMRED });
                    }
                }

                //TurboCharger Rpm
                var trloParams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.TurboChargerRPM)).ToList();
                // Turbocharger RPM graph: one monthly point per turbocharger value in the reading,
                // plus a legend sized from the wrapper's plot list.
                if (trloParams != null && trloParams.Any())
                {
                    List<TrialGraphDetailViewModel> graphDetails = new List<TrialGraphDetailViewModel>();
                    graphDetails.AddRange(trloParams);
                    // Number of monthly turbocharger points appended. It stays 0 when there is no
                    // reading, no values or no load, and it is subtracted when sizing the legend.
                    int count = 0;
                    if (EngineMonthlyDetails != null && EngineMonthlyDetails.TurboCharger != null && EngineMonthlyDetails.TurboCharger.Any() && EngineMonthlyDetails.LoadPercentage.HasValue)
                    {
                        var PresIn = new List<decimal?>();
                        // Copies the monthly turbocharger values into a local list for indexing;
                        // null entries become 0 through GetValueOrDefault.
                        PresIn.AddRange(EngineMonthlyDetails.TurboCharger);
                        // trloParams is non-empty inside this branch, so Max has elements. Monthly
                        // points are numbered after the highest trial ParameterCount. For example,
                        // trial points numbered up to 2 give presIndex 3, so two monthly values
                        // get ParameterCount 3 and 4 and the names TC 1 and TC 2.
                        var presIndex = trloParams.Max(x => x.ParameterCount) + 1;
                        var presInTcRPM = new List<TrialGraphDetail>();
                        for (int i = 0; i < PresIn.Count; i++)
                        {
                            int pTcNo = 1 + i;
                            presInTcRPM.Add(new TrialGraphDetail()
                            {
                                LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value,
                                ParameterAverageValue = PresIn[i].GetValueOrDefault(),
                                ParameterCount = (presIndex + i),
                                ParameterId = "Param",
                                ParameterName = "TC " + pTcNo
                            });
                        }
                        // Records how many monthly points were made so the legend loop can leave
                        // them out.
                        count = presInTcRPM.Count();
                        foreach (TrialGraphDetail trialGraphDetail in presInTcRPM)
                        {
                            graphDetails.Add(new TrialGraphDetailViewModel(trialGraphDetail, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                        }
                    }

                    // The two flags are passed in the opposite order from the other graphs'
                    // wrappers.
                    TurboChargerRPM = new TrialGraphWrapper(graphDetails, true, false);
                    if (TurboChargerRPM != null)
                    {
                        // Fixed palette for at most four turbochargers; any series beyond the
                        // fourth gets no legend entry.
                        List<LegendDetailsViewModel> legendList = new List<LegendDetailsViewModel>();
                        legendList.Add(new LegendDetailsViewModel() { LegendItemTitle = "TC 1", BrushColorName = KPI.MEDIUMRED });
                        legendList.Add(new LegendDetailsViewModel() { LegendItemTitle = "TC 2", BrushColorName = KPI.DARKBLUE });
                        legendList.Add(new LegendDetailsViewModel() { LegendItemTitle = "TC 3", BrushColorName = KPI.PINK });
                        legendList.Add(new LegendDetailsViewModel() { LegendItemTitle = "TC 4", BrushColorName = KPI.PASS });
                        if (TurboChargerRPM != null && TurboChargerRPMLegend != null)
                        {
                            TurboChargerRPMLegend.Clear();
                            if (TurboChargerRPM != null && TurboChargerRPM.GraphPlotDetailsList != null && TurboChargerRPM.GraphPlotDetailsList.Any())
                            {
                                // Entries added equal the wrapper's plot entries minus the monthly
                                // points counted above, capped by the four-item palette. For
                                // example, 5 plot entries with 2 monthly points give p = 0..2,
                                // adding TC 1 to TC 3.
                                for (int p = 0; p < TurboChargerRPM.GraphPlotDetailsList.Count() - count; p++)
                                {
                                    if (p < legendList.Count())
                                    {
                                        TurboChargerRPMLegend.Add(legendList[p]);
                                    }
                                }
                            }
                            else
                            {
                                // When the wrapper has no plot entries, the legend collection is
                                // dropped to null. Later rebuilds then skip this legend through
                                // the null check, and Cleanup skips it too.
                                if (TurboChargerRPMLegend != null)
                                {
                                    TurboChargerRPMLegend.Clear();
                                    TurboChargerRPMLegend = null;
                                }
                            }
                        }
                    }
                }

                // Collects the maximum and compression pressure trial points into one list for the
                // combined graph.
                var maxPressParams = new List<TrialGraphDetailViewModel>();
                //Set Max Press 1 because it is a part of Max & Comp Presssure
                var maxPres1Params = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.MaximumPressure)).ToList();
                if (maxPres1Params != null && maxPres1Params.Any())
                {
                    // The single-argument wrapper holds trial points only.
                    MaxPressure = new TrialGraphWrapper(maxPres1Params);
                    maxPressParams.AddRange(maxPres1Params);
                }

                var compPressParams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.CompressionPressure)).ToList();
                if (compPressParams != null && compPressParams.Any())
                {
                    CompPressure = new TrialGraphWrapper(compPressParams);
                    maxPressParams.AddRange(compPressParams);
                }
                //Max and Compression Pressure
                var maxAndCompPresslist = new List<TrialGraphDetailViewModel>();
                maxAndCompPresslist.AddRange(maxPressParams);
                // Monthly points are added only when both maximum and compression pressure are
                // present, so the combined graph gets either both monthly points or neither.
                if (EngineMonthlyDetails != null && EngineMonthlyDetails.LoadPercentage.HasValue && EngineMonthlyDetails.MaxPressure.HasValue && EngineMonthlyDetails.CompressionPressure.HasValue)
                {
                    var maxPress = new TrialGraphDetail();
                    maxPress.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                    maxPress.ParameterAverageValue = EngineMonthlyDetails.MaxPressure.Value;
                    // The two monthly points get distinct fixed ParameterIds, and the same pair is
                    // reused for the turbocharger inlet and outlet points below.
                    maxPress.ParameterId = "GLAS001";
                    maxPress.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.MaximumPressure);

                    var CompreStackHight = new TrialGraphDetail();
                    CompreStackHight.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                    CompreStackHight.ParameterAverageValue = EngineMonthlyDetails.CompressionPressure.Value;
                    CompreStackHight.ParameterId = "GLAS002";
                    CompreStackHight.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.CompressionPressure);

                    maxAndCompPresslist.Add(new TrialGraphDetailViewModel(maxPress, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                    maxAndCompPresslist.Add(new TrialGraphDetailViewModel(CompreStackHight, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                }
                // Built even when the list is empty, so this wrapper is non-null whenever trial
                // data exists. Its legend always shows both entries, red then dark blue.
                MaxAndCompPressure = new TrialGraphWrapper(maxAndCompPresslist, false, true) { LegendTitle = "Max. & Compression Pressure" };
                if (MaxAndCompPressureLegend != null)
                {
                    MaxAndCompPressureLegend.Clear();
                    MaxAndCompPressureLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.MaximumPressure), BrushColorName = KPI.MEDIUMRED });
                    MaxAndCompPressureLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.CompressionPressure), BrushColorName = KPI.DARKBLUE });
                }

                // Collects both the before-turbine and after-turbine exhaust trial points for the
                // combined inlet and outlet graph.
                var exhaustBeforeList = new List<TrialGraphDetailViewModel>();
                //Set exhaust before because it is a part of TurboChargerInletAndOutlet
                var eXHaustBeforeparams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempBeforeTurbines)).ToList();
                if (eXHaustBeforeparams != null && eXHaustBeforeparams.Any())
                {
                    // The single-argument wrapper holds only the before-turbine trial points.
                    TcInlet = new TrialGraphWrapper(eXHaustBeforeparams);
                    exhaustBeforeList.AddRange(eXHaustBeforeparams);
                }

                var eXhausAfterparams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempAfterTurbines)).ToList();
                if (eXhausAfterparams != null && eXhausAfterparams.Any())
                {
                    TcOutlet = new TrialGraphWrapper(eXhausAfterparams);
                    exhaustBeforeList.AddRange(eXhausAfterparams);
                }

                //Turbo Charge Inlet And Outlet
                var exhulist = new List<TrialGraphDetailViewModel>();
                exhulist.AddRange(exhaustBeforeList);
                // As with the pressure pair, inlet and outlet monthly points are added together or
                // not at all.
                if (EngineMonthlyDetails != null && EngineMonthlyDetails.LoadPercentage.HasValue && EngineMonthlyDetails.TurboChargerInlet.HasValue && EngineMonthlyDetails.TurboChargerOutlet.HasValue)
                {
                    var exhstInlet = new TrialGraphDetail();
                    exhstInlet.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                    exhstInlet.ParameterAverageValue = EngineMonthlyDetails.TurboChargerInlet.Value;
                    exhstInlet.ParameterId = "GLAS001";
                    exhstInlet.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempBeforeTurbines);

                    var exhaustOutlet = new TrialGraphDetail();
                    exhaustOutlet.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                    exhaustOutlet.ParameterAverageValue = EngineMonthlyDetails.TurboChargerOutlet.Value;
                    exhaustOutlet.ParameterId = "GLAS002";
                    exhaustOutlet.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempAfterTurbines);

                    exhulist.Add(new TrialGraphDetailViewModel(exhstInlet, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                    exhulist.Add(new TrialGraphDetailViewModel(exhaustOutlet, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                }

                // Built even with an empty list whenever trial data exists; its legend always
                // lists before-turbine in red and after-turbine in dark blue.
                TurboChargerInletAndOutlet = new TrialGraphWrapper(exhulist, false, true) { LegendTitle = "Turbo Charger Inlet & Outlet" };
                if (TurboChargerInletAndOutlet != null && TurboChargerInletAndOutletLegend != null)
                {
                    TurboChargerInletAndOutletLegend.Clear();
                    TurboChargerInletAndOutletLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempBeforeTurbines), BrushColorName = KPI.MEDIUMRED });
                    TurboChargerInletAndOutletLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempAfterTurbines), BrushColorName = KPI.DARKBLUE });
                }

                //MIP
                var mipParams = TrialGraphDetailsList.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.MIP)).ToList();
                if (mipParams != null && mipParams.Any())
                {
                    var listmip = new List<TrialGraphDetailViewModel>();
                    listmip.AddRange(mipParams);
                    // Same single-series pattern, using the reading's Mip value.
                    if (EngineMonthlyDetails != null && EngineMonthlyDetails.LoadPercentage.HasValue && EngineMonthlyDetails.Mip.HasValue)
                    {
                        var mipDetail = new TrialGraphDetail();
                        mipDetail.LoadPercentage = EngineMonthlyDetails.LoadPercentage.Value;
                        mipDetail.ParameterAverageValue = EngineMonthlyDetails.Mip.Value;
                        mipDetail.ParameterName = EnumsHelper.GetDescription(EngineDetailsParameter.MIP);
                        listmip.Add(new TrialGraphDetailViewModel(mipDetail, NavigationContext) { MonthlyPerformance = PerformanceGraphType.MonthlyPerformance.ToString() });
                    }
                    Mip = new TrialGraphWrapper(listmip, false, true);
                    if (Mip != null && MipLegend != null)
                    {
                        MipLegend.Clear();
                        MipLegend.Add(new LegendDetailsViewModel() { LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.MIP), BrushColorName = KPI.MEDIUMRED });
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fixed set of ten parameter keys sent as the trial request's filter.
        /// SetTrialGraphDetails looks up the same keys, so a parameter added here also needs its
        /// own block there to be plotted.
        /// </summary>
        private void GetEngineParameterList()
        {
            EngineParameterList = new List<string>();
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelRackAvg));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.ScavAirPressure));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.EngineRPM));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificFuelOilConsumptionKWH));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.TurboChargerRPM));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.MaximumPressure));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.CompressionPressure));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempAfterTurbines));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempBeforeTurbines));
            EngineParameterList.Add(EnumsHelper.GetKeyValue(EngineDetailsParameter.MIP));
        }
        private void GetDateOfTrials()
        {
            // The task is not awaited; exceptions are handled inside the async method.
            Task task = GetDateOfTrialsAsync();
        }

        private async Task GetDateOfTrialsAsync()
        {
            // The busy counter is raised before the request and lowered after either outcome.
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                // Requests the trial dates for the vessel id given to the constructor, using the
                // base cancellation token.
                var dateOfTrialList = await VMService.DataService.SSMarineVesselPerformanceAPI.GetPerformanceTrialDate(_vesselId, token);
                // A null or empty result leaves the previous list and selection unchanged, so no
                // trial data is fetched.
                if (dateOfTrialList != null && dateOfTrialList.Any())
                {
                    DateOfTrialList = dateOfTrialList;
                    // Selecting the first date goes through the property setter, which clears the
                    // graphs and starts the trial fetch.
                    SelectedDateOfTrial = DateOfTrialList.FirstOrDefault();
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            RemoveIsBusy();
        }

        /// <summary>
        /// The order of steps matters. The message is unregistered first so no reading arrives
        /// during teardown, and the selection is cleared before the lists so the reload it triggers
        /// finds no selection.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<MonthlyEngineDetailsViewModel>(this, "RefreshMonthlyPerformanceGraphToken" + _vesParticularId, GetEngineDetails);
            // This setter runs OnSelectedDateOfTrialChanged, which cleans the graphs and runs a
            // fetch pass that completes synchronously because no trial is selected.
            SelectedDateOfTrial = null;
            // Cleans up and releases whichever reading is stored: the constructor's instance or
            // the last one received.
            if (EngineMonthlyDetails != null)
            {
                EngineMonthlyDetails.Cleanup();
                EngineMonthlyDetails = null;
            }
            // Each list is emptied before its reference is dropped.
            if(DateOfTrialList != null)
            {
                DateOfTrialList.Clear();
                DateOfTrialList = null;
            }
            if(TrialGraphDetailsList != null)
            {
                TrialGraphDetailsList.Clear();
                TrialGraphDetailsList = null;
            }
            if(EngineParameterList != null)
            {
                EngineParameterList.Clear();
                EngineParameterList = null;
            }
            // Legend collections get Cleanup rather than Clear. TurboChargerRPMLegend may already
            // be null if a rebuild dropped it.
            if (EngineRpmLegend != null)
            {
                EngineRpmLegend.Cleanup();
                EngineRpmLegend = null;
            }
            if (MaxAndCompPressureLegend != null)
            {
                MaxAndCompPressureLegend.Cleanup();
                MaxAndCompPressureLegend = null;
            }
            if (FuelPumpIndexLegend != null)
            {
                FuelPumpIndexLegend.Cleanup();
                FuelPumpIndexLegend = null;
            }
            if (MipLegend != null)
            {
                MipLegend.Cleanup();
                MipLegend = null;
            }
            if (ScavAirPressureLegend != null)
            {
                ScavAirPressureLegend.Cleanup();
                ScavAirPressureLegend = null;
            }
            if (SpecificFuelOilConsumptionLegend != null)
            {
                SpecificFuelOilConsumptionLegend.Cleanup();
                SpecificFuelOilConsumptionLegend = null;
            }
            if (TurboChargerInletAndOutletLegend != null)
            {
                TurboChargerInletAndOutletLegend.Cleanup();
                TurboChargerInletAndOutletLegend = null;
            }
            if (TurboChargerRPMLegend != null)
            {
                TurboChargerRPMLegend.Cleanup();
                TurboChargerRPMLegend = null;
            }
            // Graph wrappers are released last. CleanUpGraphDetails also checks
            // TrialGraphDetailsList, which is already null by this point.
            CleanUpGraphDetails();
            // Base cleanup runs after all of this view model's own state has been released.
            base.Cleanup();
        }

        /// <summary>
        /// Releases and nulls every graph wrapper and the trial point list. Legends are not
        /// touched, so they keep their entries until the next rebuild clears and refills them.
        /// </summary>
        private void CleanUpGraphDetails()
        {
            if (FuelPumpIndex != null)
            {
                FuelPumpIndex.Cleanup();
                FuelPumpIndex = null;
            }
            // Nulling the trial list here makes SetTrialGraphDetails do nothing until a new fetch
            // returns points.
            if(TrialGraphDetailsList != null)
            {
                TrialGraphDetailsList.Clear();
                TrialGraphDetailsList = null;
            }
            if(ScavAirPressure != null)
            {
                ScavAirPressure.Cleanup();
                ScavAirPressure = null;
            }
            if(EngineRPM != null)
            {
                EngineRPM.Cleanup();
                EngineRPM = null;
            }
            if(SpecificFuelOilConsumptionKWH != null)
            {
                SpecificFuelOilConsumptionKWH.Cleanup();
                SpecificFuelOilConsumptionKWH = null;
            }
            if(TurboChargerRPM != null)
            {
                TurboChargerRPM.Cleanup();
                TurboChargerRPM = null;
            }
            if (MaxPressure != null)
            {
                MaxPressure.Cleanup();
                MaxPressure = null;
            }
            if (MaxAndCompPressure != null)
            {
                MaxAndCompPressure.Cleanup();
                MaxAndCompPressure = null;
            }
            if (CompPressure != null)
            {
                CompPressure.Cleanup();
                CompPressure = null;
            }
            if (TurboChargerInletAndOutlet != null)
            {
                TurboChargerInletAndOutlet.Cleanup();
                TurboChargerInletAndOutlet = null;
            }
            if (TcInlet != null)
            {
                TcInlet.Cleanup();
                TcInlet = null;
            }
            if (TcOutlet != null)
            {
                TcOutlet.Cleanup();
                TcOutlet = null;
            }
            if (Mip != null)
            {
                Mip.Cleanup();
                Mip = null;
            }
        }
        #endregion
    }
}
