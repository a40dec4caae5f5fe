/*
 * Builds the "previous performance" charts for one main engine of a vessel by averaging its
 * applicable trial runs at each load point. Refresh stores the vessel id and starts
 * InitialiseAsync, which loads the engine dropdown from the vessel performance service and selects
 * the first engine by name. A change of the selected engine, a string message on the refresh
 * token, or a range change of the shared PerformanceEngineDetails engine list all call
 * RefreshGraphs. Each refresh refills TrialGraphDetails with one averaged entry per parameter and
 * load point; SetPreviousPerformanceGraphDetails then groups those entries by parameter id into
 * TrialGraphWrapper properties and refills the matching legend collections. Cleanup unregisters
 * the messenger handler and releases every graph, list and legend.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    using GalaSoft.MvvmLight.Messaging;

    using System.Collections.Generic;
    using System.Linq;

    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
    using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
    using EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance;
    using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
    using EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Vessel.ViewModels.Start.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using System.Threading.Tasks;
    using VesselPerformanceTrialViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.VesselPerformanceTrialViewModel;

    /// <summary>
    /// The PerformanceTrial View Model
    /// </summary>
    public class PreviousPerformanceTabViewModel : TabItemViewModel<VesselPerformanceTrialViewModel>
    {
        #region Private Fields
        /// <summary>
        /// _vesselId
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// _maxAndCompPressure
        /// </summary>
        private TrialGraphWrapper _maxAndCompPressure;

        /// <summary>
        /// _turboChargerInletAndOutlet
        /// </summary>
        private TrialGraphWrapper _turboChargerInletAndOutlet;

        /// <summary>
        /// _fuelPumpIndex
        /// </summary>
        private TrialGraphWrapper _fuelPumpIndex;

        /// <summary>
        /// _scavAirPressure
        /// </summary>
        private TrialGraphWrapper _scavAirPressure;

        /// <summary>
        /// _engineRpm
        /// </summary>
        private TrialGraphWrapper _engineRpm;

        /// <summary>
        /// _specificFuelOilConsumption
        /// </summary>
        private TrialGraphWrapper _specificFuelOilConsumption;

        /// <summary>
        /// _turboChargerRPM
        /// </summary>
        private TrialGraphWrapper _turboChargerRPM;

        /// <summary>
        /// _maxPressure
        /// </summary>
        private TrialGraphWrapper _maxPressure;

        /// <summary>
        /// _compPressure
        /// </summary>
        private TrialGraphWrapper _compPressure;

        /// <summary>
        /// _tcInlet
        /// </summary>
        private TrialGraphWrapper _tcInlet;

        /// <summary>
        /// _tcOutlet
        /// </summary>
        private TrialGraphWrapper _tcOutlet;

        /// <summary>
        /// _mip
        /// </summary>
        private TrialGraphWrapper _mip;

        /// <summary>
        /// _mainEngineList
        /// </summary>
        private SpecialisedObservableCollection<MainEngineListWrapper> _mainEngineList;

        /// <summary>
        /// _selectedMainEngine
        /// </summary>
        private MainEngineListWrapper _selectedMainEngine;

        /// <summary>
        /// _trialGraphDetails
        /// </summary>
        private SpecialisedObservableCollection<TrialGraphDetailViewModel> _trialGraphDetails;

        /// <summary>
        /// _performanceEngineDetails
        /// </summary>
        private PerformanceEngineDetailsSubTabViewModel _performanceEngineDetails;

        /// <summary>
        /// _engineRpmLegend
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _engineRpmLegend;

        /// <summary>
        /// _maxAndCompPressureLegend
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _maxAndCompPressureLegend;

        /// <summary>
        /// _fuelPumpIndexLegend
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _fuelPumpIndexLegend;

        /// <summary>
        /// _mipLegend
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _mipLegend;

        /// <summary>
        /// _scavAirPressureLegend
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _scavAirPressureLegend;

        /// <summary>
        /// _specificFuelOilConsumptionLegend
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _specificFuelOilConsumptionLegend;

        /// <summary>
        /// _turboChargerInletAndOutletLegend
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _turboChargerInletAndOutletLegend;

        /// <summary>
        /// _turboChargerRPMLegend
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _turboChargerRPMLegend;

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the MaxAndCompPressure.
        /// </summary>
        /// <value>The MaxAndCompPressure.</value>
        public TrialGraphWrapper MaxAndCompPressure
        {
            get
            {
                // Each graph getter only returns its field; on a refresh
                // SetPreviousPerformanceGraphDetails assigns a new wrapper, and CleanupGraphs
                // calls Cleanup on the old one and sets it to null.
                return _maxAndCompPressure;
            }

            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
                // from the current field. This property holds the merged series of maximum and
                // compression pressure built from both parameter groups.
                Set(() => MaxAndCompPressure, ref _maxAndCompPressure, value);
            }
        }

        /// <summary>
        /// Gets or sets the TurboChargerInletAndOutlet.
        /// </summary>
        /// <value>The TurboChargerInletAndOutlet.</value>
        public TrialGraphWrapper TurboChargerInletAndOutlet
        {
            get
            {
                return _turboChargerInletAndOutlet;
            }

            set
            {
                // Holds the merged exhaust gas temperature series from before and after the
                // turbines. It is assigned on every pass that has any trial entries, even when
                // neither temperature group has entries.
                Set(() => TurboChargerInletAndOutlet, ref _turboChargerInletAndOutlet, value);
            }
        }

        /// <summary>
        /// Gets or sets the FuelPumpIndex.
        /// </summary>
        /// <value>The FuelPumpIndex.</value>
        public TrialGraphWrapper FuelPumpIndex
        {
            get
            {
                return _fuelPumpIndex;
            }

            set
            {
                // Built from the FuelRackAvg parameter group, so the fuel pump index chart and its
                // legend show the averaged fuel rack values.
                Set(() => FuelPumpIndex, ref _fuelPumpIndex, value);
            }
        }

        /// <summary>
        /// Gets or sets the ScavAirPressure.
        /// </summary>
        /// <value>The ScavAirPressure.</value>
        public TrialGraphWrapper ScavAirPressure
        {
            get
            {
                return _scavAirPressure;
            }

            set
            {
                // Built from the ScavAirPressure parameter group. If a refresh finds no entries
                // for that group, the previous wrapper is kept.
                Set(() => ScavAirPressure, ref _scavAirPressure, value);
            }
        }

        /// <summary>
        /// Gets or sets the EngineRpm.
        /// </summary>
        /// <value>The EngineRpm.</value>
        public TrialGraphWrapper EngineRpm
        {
            get
            {
                return _engineRpm;
            }

            set
            {
                // Built from the EngineRPM parameter group, one point per load point that has
                // applicable runs.
                Set(() => EngineRpm, ref _engineRpm, value);
            }
        }

        /// <summary>
        /// Gets or sets the SpecificFuelOilConsumption.
        /// </summary>
        /// <value>The SpecificFuelOilConsumption.</value>
        public TrialGraphWrapper SpecificFuelOilConsumption
        {
            get
            {
                return _specificFuelOilConsumption;
            }

            set
            {
                // Built from the SpecificFuelOilConsumptionKWH parameter group.
                Set(() => SpecificFuelOilConsumption, ref _specificFuelOilConsumption, value);
            }
        }

        /// <summary>
        /// Gets or sets the TurboChargerRPM.
        /// </summary>
        /// <value>The TurboChargerRPM.</value>
        public TrialGraphWrapper TurboChargerRPM
        {
            get
            {
                return _turboChargerRPM;
            }

            set
            {
                // Built from every TurboChargerRPM entry, covering all turbocharger indexes
                // together. Its GraphPlotDetailsList count decides how many "TC n" legend entries
                // are shown.
                Set(() => TurboChargerRPM, ref _turboChargerRPM, value);
            }
        }

        /// <summary>
        /// Gets or sets the MaxPressure.
        /// </summary>
        /// <value>The MaxPressure.</value>
        public TrialGraphWrapper MaxPressure
        {
            get
            {
                return _maxPressure;
            }

            set
            {
                // Holds only the MaximumPressure entries; the same entries are also added to the
                // combined MaxAndCompPressure series.
                Set(() => MaxPressure, ref _maxPressure, value);
            }
        }

        /// <summary>
        /// Gets or sets the CompPressure.
        /// </summary>
        /// <value>The CompPressure.</value>
        public TrialGraphWrapper CompPressure
        {
            get
            {
                return _compPressure;
            }

            set
            {
                // Holds only the CompressionPressure entries; they are also part of
                // MaxAndCompPressure.
                Set(() => CompPressure, ref _compPressure, value);
            }
        }

        /// <summary>
        /// Gets or sets the TcInlet.
        /// </summary>
        /// <value>The TcInlet.</value>
        public TrialGraphWrapper TcInlet
        {
            get
            {
                return _tcInlet;
            }

            set
            {
                // Holds only the ExhaustGasTempBeforeTurbines entries; they also go into
                // TurboChargerInletAndOutlet.
                Set(() => TcInlet, ref _tcInlet, value);
            }
        }

        /// <summary>
        /// Gets or sets the TcOutlet.
        /// </summary>
        /// <value>The TcOutlet.</value>
        public TrialGraphWrapper TcOutlet
        {
            get
            {
                return _tcOutlet;
            }

            set
            {
                // Holds only the ExhaustGasTempAfterTurbines entries; they also go into
                // TurboChargerInletAndOutlet.
                Set(() => TcOutlet, ref _tcOutlet, value);
            }
        }

        /// <summary>
        /// Gets or sets the Mip.
        /// </summary>
        /// <value>The Mip.</value>
        public TrialGraphWrapper Mip
        {
            get
            {
                return _mip;
            }

            set
            {
                // Built from the MIP parameter group.
                Set(() => Mip, ref _mip, value);
            }
        }

        /// <summary>
        /// Gets or sets the MainEngineList.
        /// </summary>
        /// <value>The MainEngineList.</value>
        public SpecialisedObservableCollection<MainEngineListWrapper> MainEngineList
        {
            get
            {
                return _mainEngineList;
            }

            set
            {
                // GetMainEngineForDropdown replaces this with a new collection, ordered by
                // VesselParticularName, each time the service returns a non-null list.
                Set(() => MainEngineList, ref _mainEngineList, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedMainEngine.
        /// </summary>
        /// <value>The SelectedMainEngine.</value>
        public MainEngineListWrapper SelectedMainEngine
        {
            get
            {
                return _selectedMainEngine;
            }

            set
            {
                // Set returns true only when the stored value changes. Reselecting the same
                // wrapper therefore does not rebuild anything. Any real change, including a change
                // to null, rebuilds all graphs synchronously before the setter returns.
                if (Set(() => SelectedMainEngine, ref _selectedMainEngine, value))
                {
                    // RefreshGraphs ignores its message argument, so null is passed.
                    RefreshGraphs(null);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TrialGraphDetails.
        /// </summary>
        /// <value>The TrialGraphDetails.</value>
        public SpecialisedObservableCollection<TrialGraphDetailViewModel> TrialGraphDetails
        {
            get
            {
                return _trialGraphDetails;
            }

            set
            {
                // Recreated by GetPreviousPerformanceGraphDetails whenever it is null.
                // CleanupGraphs disposes it and sets it to null.
                Set(() => TrialGraphDetails, ref _trialGraphDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the PerformanceEngineDetails.
        /// </summary>
        /// <value>The PerformanceEngineDetails.</value>
        public PerformanceEngineDetailsSubTabViewModel PerformanceEngineDetails
        {
            get
            {
                return _performanceEngineDetails;
            }

            set
            {
                // The shared sub-tab view model whose EngineList supplies the load points and runs
                // averaged here. This class only reads it, and its own Cleanup override leaves it
                // untouched.
                Set(() => PerformanceEngineDetails,
                            ref _performanceEngineDetails,
                            value);
            }
        }

        /// <summary>
        /// Gets or sets the EngineRpmLegend.
        /// </summary>
        /// <value>The EngineRpmLegend.</value>
        public SpecialisedObservableCollection<LegendDetailsViewModel> EngineRpmLegend
        {
            get
            {
                return _engineRpmLegend;
            }

            set
            {
                // The legend collections are created once in the constructor. Later passes refill
                // them with Cleanup then Add, so bound views keep the same instance across
                // refreshes.
                Set(() => EngineRpmLegend, ref _engineRpmLegend, value);
            }
        }

        /// <summary>
        /// Gets or sets the MaxAndCompPressureLegend.
        /// </summary>
        /// <value>The MaxAndCompPressureLegend.</value>
        public SpecialisedObservableCollection<LegendDetailsViewModel> MaxAndCompPressureLegend
        {
            get
            {
                return _maxAndCompPressureLegend;
            }

            set
            {
                // Always receives two entries: maximum pressure in orange and compression pressure
                // in blue.
                Set(() => MaxAndCompPressureLegend, ref _maxAndCompPressureLegend, value);
            }
        }

        /// <summary>
        /// Gets or sets the FuelPumpIndexLegend.
        /// </summary>
        /// <value>The FuelPumpIndexLegend.</value>
        public SpecialisedObservableCollection<LegendDetailsViewModel> FuelPumpIndexLegend
        {
            get
            {
                return _fuelPumpIndexLegend;
            }

            set
            {
                // Receives a single orange entry titled with the FuelRackAvg description.
                Set(() => FuelPumpIndexLegend, ref _fuelPumpIndexLegend, value);
            }
        }

        /// <summary>
        /// Gets or sets the MipLegend.
        /// </summary>
        /// <value>The MipLegend.</value>
        public SpecialisedObservableCollection<LegendDetailsViewModel> MipLegend
        {
            get
            {
                return _mipLegend;
            }

            set
            {
                // Receives a single orange entry titled with the MIP description.
                Set(() => MipLegend, ref _mipLegend, value);
            }
        }

        /// <summary>
        /// Gets or sets the ScavAirPressureLegend.
        /// </summary>
        /// <value>The ScavAirPressureLegend.</value>
        public SpecialisedObservableCollection<LegendDetailsViewModel> ScavAirPressureLegend
        {
            get
            {
                return _scavAirPressureLegend;
            }

            set
            {
                // Receives a single orange entry titled with the ScavAirPressure description.
                Set(() => ScavAirPressureLegend, ref _scavAirPressureLegend, value);
            }
        }

        /// <summary>
        /// Gets or sets the SpecificFuelOilConsumptionLegend.
        /// </summary>
        /// <value>The SpecificFuelOilConsumptionLegend.</value>
        public SpecialisedObservableCollection<LegendDetailsViewModel> SpecificFuelOilConsumptionLegend
        {
            get
            {
                return _specificFuelOilConsumptionLegend;
            }

            set
            {
                // Receives a single orange entry titled with the SpecificFuelOilConsumptionKWH
                // description.
                Set(() => SpecificFuelOilConsumptionLegend, ref _specificFuelOilConsumptionLegend, value);
            }
        }

        /// <summary>
        /// Gets or sets the TurboChargerInletAndOutletLegend.
        /// </summary>
        /// <value>The TurboChargerInletAndOutletLegend.</value>
        public SpecialisedObservableCollection<LegendDetailsViewModel> TurboChargerInletAndOutletLegend
        {
            get
            {
                return _turboChargerInletAndOutletLegend;
            }

            set
            {
                // Receives two entries: before-turbine temperature in orange and after-turbine
                // temperature in blue.
                Set(() => TurboChargerInletAndOutletLegend, ref _turboChargerInletAndOutletLegend, value);
            }
        }

        /// <summary>
        /// Gets or sets the TurboChargerRPMLegend.
        /// </summary>
        /// <value>The TurboChargerRPMLegend.</value>
        public SpecialisedObservableCollection<LegendDetailsViewModel> TurboChargerRPMLegend
        {
            get
            {
                return _turboChargerRPMLegend;
            }

            set
            {
                // Receives up to four "TC n" entries. It is set to null when the turbocharger
                // graph has no plot series.
                Set(() => TurboChargerRPMLegend, ref _turboChargerRPMLegend, value);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviousPerformanceTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="performanceEngineDetails">The performance engine details.</param>
        public PreviousPerformanceTabViewModel(INavigationContext context, PerformanceEngineDetailsSubTabViewModel performanceEngineDetails)
            : base(context, "PREVIOUS PERFORMANCE", true, false)
        {
            // Any string sent with this token rebuilds the graphs; the message text itself is
            // ignored. Cleanup unregisters the handler using the same token and method.
            Messenger.Default.Register<string>(this, "RefreshAddTrialPreviousPerformanceToken", RefreshGraphs);
            // The legends must exist before any refresh, because
            // SetPreviousPerformanceGraphDetails only refills a legend that is not null.
            InitializeLegedsData();
            PerformanceEngineDetails = performanceEngineDetails;
            // The handler is attached only to the list present at construction; if EngineList is
            // null now, no handler is attached.
            if (PerformanceEngineDetails.EngineList != null)
            {
                // Each range change of the shared engine list recomputes the graphs for the
                // currently selected engine. The sender and event arguments are not used.
                PerformanceEngineDetails.EngineList.CollectionRangeChanged += (a, b) => { RefreshGraphs(null); };
            }
        }

        /// <summary>
        /// Refreshes the graphs.
        /// </summary>
        /// <param name="message">The message.</param>
        private void RefreshGraphs(string message)
        {
            // All refresh sources end up here: messenger messages, engine list range changes and
            // SelectedMainEngine changes.
            GetPreviousPerformanceGraphDetails();
        }

        #region Command Methods

        /// <summary>
        /// Refreshes the tab for the specified vessel trial.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(VesselPerformanceTrialViewModel parameter)
        {
            // A null parameter or a blank VesId leaves the stored vessel id, the dropdown and the
            // graphs as they were.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.VesId))
            {
                _vesselId = parameter.VesId;
                // The returned task is kept in a local and not awaited, so Refresh returns while
                // the dropdown is still loading. Cancellation is handled inside InitialiseAsync.
                var results = InitialiseAsync();
            }
        }

        /// <summary>
        /// Initializeds the legeds data.
        /// </summary>
        private void InitializeLegedsData()
        {
            // Creates empty legend collections that later passes fill.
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
        /// Initials the data.
        /// </summary>
        public override async System.Threading.Tasks.Task InitialiseAsync()
        {
            // Without a vessel id nothing is requested and the busy state is not changed.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // AddIsBusy is paired with RemoveIsBusy in the finally block. Busy state is
                // therefore released after success, after cancellation and after any other
                // exception.
                AddIsBusy();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    // Loading the dropdown selects its first engine. That selection, through the
                    // SelectedMainEngine setter, is what rebuilds the graphs.
                    await GetMainEngineForDropdown(cancelToken);
                }
                catch (System.OperationCanceledException)
                {
                    //Cancellation Token
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Gets the previous performance graph details.
        /// </summary>
        private void GetPreviousPerformanceGraphDetails()
        {
            // CleanupGraphs may have set the collection to null on an earlier pass, so it is
            // recreated before use.
            if (TrialGraphDetails == null)
            {
                TrialGraphDetails = new SpecialisedObservableCollection<TrialGraphDetailViewModel>();
            }

            // Entries from the previous pass are cleared first, so each pass builds its entries
            // from scratch.
            TrialGraphDetails.Cleanup();

            // If there are no engine details or no engine list, nothing is added. The set step at
            // the end then finds an empty collection and leaves the graph properties as they were.
            if (PerformanceEngineDetails != null && PerformanceEngineDetails.EngineList != null)
            {
                var mainEngine = PerformanceEngineDetails.EngineList;
                // A selection without an entity or without a VesselParticularId is treated like
                // having no selection.
                if (SelectedMainEngine != null
                    && SelectedMainEngine.Entity != null
                    && !string.IsNullOrWhiteSpace(SelectedMainEngine.Entity.VesselParticularId))
                {
                    // The dropdown selection is matched to the engine detail list by
                    // VesselParticularId. The first match is used; if nothing matches, engine is
                    // null and both branches below are skipped.
                    MainEngineDetailsViewModel engine = mainEngine.Where(x => x.Entity.VesselParticularId
                                                                        == SelectedMainEngine.Entity.VesselParticularId)
                                                                        .FirstOrDefault();

                    // When the engine has load points but none of them has a LoadPointPercentage,
                    // every graph wrapper and TrialGraphDetails itself is released.
                    // TrialGraphDetails is then null, so the set step below does nothing on this
                    // pass.
                    if (engine != null
                        && engine.MainEngineDetails != null
                        && !engine.MainEngineDetails.Where(x =>
                                  x.LoadPointPercentage.HasValue).Any())
                    {
                        CleanupGraphs();
                    }
                    else if (engine != null
                        && engine.MainEngineDetails != null)
                    {
                        // Every load point is processed here, including any without a percentage,
                        // as long as at least one load point has one.
                        foreach (MainEngineDetailsLoadPointViewModel item in engine.MainEngineDetails)
                        {
                            #region "Trial Graph Detail"

                            // A missing percentage is plotted at load 0.
                            int loadPercentage = item.LoadPointPercentage ?? default(int);

                            // Only runs with IsRunApplicable count. A load point with no
                            // applicable runs adds no entries, and the nonzero count also guards
                            // the divisions below.
                            if (item.RunsList.Where(x => x.IsRunApplicable).Count() > 0)
                            {
                                #region EngineRPMAverage
                                // Each average is the sum over applicable runs divided by the
                                // number of applicable runs. Example: applicable EngineRPM values
                                // 80 and 84 give 164 / 2 = 82. A null value counts as 0 but stays
                                // in the divisor, so 80 and null give 80 / 2 = 40.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.EngineRPM.ParameterValue ?? default(decimal))
                                                    / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                        parameterCount: null,
                                                        parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.EngineRPM),
                                                        ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.EngineRPM));
                                #endregion

                                #region MIPAverage
                                // MIP is averaged the same way and stored without a parameter
                                // count.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.MIP.ParameterValue ?? default(decimal))
                                                        / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                            parameterCount: null,
                                                            parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.MIP),
                                                            ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.MIP));
                                #endregion

                                #region ScavAirPressureAverage
                                // Scavenge air pressure is averaged the same way.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.ScavAirPressure.ParameterValue ?? default(decimal))
                                                        / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                            parameterCount: null,
                                                            parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.ScavAirPressure),
                                                            ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.ScavAirPressure));
                                #endregion

                                #region FuelRackAverage
                                // The FuelRack value is stored under the FuelRackAvg parameter id,
                                // which is the key the fuel pump index graph looks up.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.FuelRack.ParameterValue ?? default(decimal))
                                                        / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                            parameterCount: null,
                                                            parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelRackAvg),
                                                            ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.FuelRackAvg));
                                #endregion

                                #region SpecificFuelOilConsumptionKWHAverage
                                // Specific fuel oil consumption per kWh is averaged the same way.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.SpecificFuelOilConsumptionKWH.ParameterValue ?? default(decimal))
                                                        / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                            parameterCount: null,
                                                            parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificFuelOilConsumptionKWH),
                                                            ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.SpecificFuelOilConsumptionKWH));
                                #endregion

                                #region MaxPressureAverage
                                // MaximumPressure entries later feed both MaxPressure and the
                                // combined pressure graph.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.MaximumPressure.ParameterValue ?? default(decimal))
                                                        / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                            parameterCount: null,
                                                            parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.MaximumPressure),
                                                            ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.MaximumPressure));
                                #endregion

                                #region CompPressureAverage
                                // CompressionPressure entries later feed both CompPressure and the
                                // combined pressure graph.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.CompressionPressure.ParameterValue ?? default(decimal))
                                                        / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                            parameterCount: null,
                                                            parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.CompressionPressure),
                                                            ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.CompressionPressure));
                                #endregion

                                #region ExhaustGasTempBTAverage
                                // ExhaustGasTempBeforeTurbines entries later feed TcInlet and the
                                // combined inlet/outlet graph.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.ExhaustGasTempBeforeTurbines.ParameterValue ?? default(decimal))
                                                        / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                            parameterCount: null,
                                                            parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempBeforeTurbines),
                                                            ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempBeforeTurbines));
                                #endregion

                                #region ExhaustGasTempATAverage
                                // ExhaustGasTempAfterTurbines entries later feed TcOutlet and the
                                // combined inlet/outlet graph.
                                CreateTrialGraph(loadPercentage,
                                                    item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.ExhaustGasTempAfterTurbines.ParameterValue ?? default(decimal))
                                                        / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                            parameterCount: null,
                                                            parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempAfterTurbines),
                                                            ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempAfterTurbines));
                                #endregion

                                #region NumberOfTurboChargers
                                // The turbocharger count comes from the first run in RunsList,
                                // whether or not that run is applicable. The earlier count check
                                // ensures the list is not empty.
                                int numberOfTurboChargers = item.RunsList.FirstOrDefault().NumberOfTurboChargers;

                                // Indexes run from 1 up to the count inclusive; a count of 0 adds
                                // no turbocharger entries.
                                for (int i = 1; i <= numberOfTurboChargers; i++)
                                {
                                    #region TurboChargerRPM-TC
                                    // For index i, each applicable run contributes the value of
                                    // its TurboCharger entry with Index i and the TurboChargerRPM
                                    // parameter id. That total is averaged as above, and i is
                                    // passed as parameterCount. Example: 2 turbochargers over 3
                                    // load points give 6 entries, all sharing one parameter id.
                                    CreateTrialGraph(loadPercentage,
                                                        item.RunsList.Where(x => x.IsRunApplicable).Sum(x => x.TurboCharger.Where(y => y.Index == i && y.ParameterId.Equals(EnumsHelper.GetKeyValue(EngineDetailsParameter.TurboChargerRPM))).FirstOrDefault().ParameterValue ?? default(decimal))
                                                            / item.RunsList.Where(x => x.IsRunApplicable).Count(),
                                                                parameterCount: i,
                                                                parameterId: EnumsHelper.GetKeyValue(EngineDetailsParameter.TurboChargerRPM),
                                                                ParameterName: EnumsHelper.GetDescription(EngineDetailsParameter.TurboChargerRPM));
                                    #endregion
                                }
                                #endregion
                            }
                            #endregion
                        }
                    }
                }
            }

            // This runs on every pass, including one that added nothing; it does nothing when
            // TrialGraphDetails is null or empty.
            SetPreviousPerformanceGraphDetails();
        }

        /// <summary>
        /// Creates the TrialGraph.
        /// </summary>
        /// <param name="loadPercentage">The TrialGraphpercentage.</param>
        /// <param name="parameterAverageValue">The RunParameters.</param>
        /// <param name="parameterCount">The RunCount.</param>
        /// <param name="parameterId">The id.</param>
        /// <param name="ParameterName">Name of the item.</param>
        private void CreateTrialGraph(int loadPercentage, decimal parameterAverageValue, int? parameterCount, string parameterId, string ParameterName)
        {
            // Copies the averaged value and its identifying fields into a fresh model for this one
            // load point and parameter.
            var performance = new TrialGraphDetail();
            performance.LoadPercentage = loadPercentage;
            performance.ParameterId = parameterId;
            performance.ParameterAverageValue = parameterAverageValue;
            performance.ParameterName = ParameterName;

            // Only the turbocharger entries pass a count, which is the turbocharger index; for all
            // other parameters ParameterCount keeps its default.
            if (parameterCount.HasValue)
                performance.ParameterCount = parameterCount.Value;

            // Entries are appended in call order, which sets the order of points within each
            // parameter group handed to the graph wrappers.
            TrialGraphDetails.Add(new TrialGraphDetailViewModel(performance, NavigationContext));
        }

        /// <summary>
        /// Sets the TrialGraph details.
        /// </summary>
        private void SetPreviousPerformanceGraphDetails()
        {
            // The whole step is skipped when there are no entries, so every graph and legend keeps
            // its previous value.
            if (TrialGraphDetails != null && TrialGraphDetails.Any())
            {

                #region "Fuel Index"
                // Each block below picks out the entries of one parameter id from
                // TrialGraphDetails. When a group is empty, its graph property and legend keep
                // their previous values.
                var performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelRackAvg)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {

                    // This graph uses the (false, true) flags, as do scavenge air pressure, engine
                    // RPM, fuel consumption, MIP and the two combined graphs.
                    FuelPumpIndex = new TrialGraphWrapper(performanceDetails, false, true);
                    if (FuelPumpIndex != null && FuelPumpIndexLegend != null)
                    {
                        // The legend is cleared and refilled rather than replaced, so its bound
                        // instance stays the same.
                        FuelPumpIndexLegend.Cleanup();
                        FuelPumpIndexLegend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.FuelRackAvg),
                            BrushColorName = KPI.OrangeColor
                        });
                    }
                }
                #endregion

                #region "ScavAirPressure"
                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.ScavAirPressure)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {

                    // Same pattern as the fuel index: a new wrapper, then a single orange legend
                    // entry.
                    ScavAirPressure = new TrialGraphWrapper(performanceDetails, false, true);
                    if (ScavAirPressure != null && ScavAirPressureLegend != null)
                    {
                        ScavAirPressureLegend.Cleanup();
                        ScavAirPressureLegend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.ScavAirPressure),
                            BrushColorName = KPI.OrangeColor
                        });
                    }
                }
                #endregion

                #region "EngineRPM"
                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.EngineRPM)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {

                    // Unlike the sibling blocks, the legend check here does not also test the
                    // graph property. The graph was just assigned, so the result is the same.
                    EngineRpm = new TrialGraphWrapper(performanceDetails, false, true);
                    if (EngineRpmLegend != null)
                    {
                        EngineRpmLegend.Cleanup();
                        EngineRpmLegend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.EngineRPM),
                            BrushColorName = KPI.OrangeColor
                        });
                    }
                }
                #endregion

                #region "SpecificFuelOilConsumptionKWH"
                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificFuelOilConsumptionKWH)).ToList();

                if (performanceDetails != null && performanceDetails.Any())
                {

                    // Same pattern, applied to the specific fuel oil consumption group.
                    SpecificFuelOilConsumption = new TrialGraphWrapper(performanceDetails, false, true);
                    if (SpecificFuelOilConsumption != null && SpecificFuelOilConsumptionLegend != null)
                    {
                        SpecificFuelOilConsumptionLegend.Cleanup();
                        SpecificFuelOilConsumptionLegend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.SpecificFuelOilConsumptionKWH),
                            BrushColorName = KPI.OrangeColor
                        });
                    }
                }
                #endregion

                #region "TurboChargerRPM"
                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.TurboChargerRPM)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {
                    // The turbocharger graph is the only one built with the (true, false) flags.
                    TurboChargerRPM = new TrialGraphWrapper(performanceDetails, true, false);

                    if (TurboChargerRPM != null)
                    {
                        // Four fixed legend candidates, TC 1 to TC 4, in orange, blue, magenta and
                        // green.
                        var legend = new List<LegendDetailsViewModel>();
                        legend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = "TC 1",
                            BrushColorName = KPI.OrangeColor
                        });

                        legend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = "TC 2",
                            BrushColorName = KPI.BlueColor
                        });

                        legend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = "TC 3",
                            BrushColorName = KPI.Magenta
                        });

                        legend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = "TC 4",
                            BrushColorName = KPI.Green
                        });


                        if (TurboChargerRPM != null && TurboChargerRPMLegend != null)
                        {
                            TurboChargerRPMLegend.Cleanup();

                            if (TurboChargerRPM != null && TurboChargerRPM.GraphPlotDetailsList != null && TurboChargerRPM.GraphPlotDetailsList.Any())
                            {
                                // One legend entry is added per plot series, up to the four
                                // candidates. Example: 2 series give TC 1 and TC 2; 6 series still
                                // give only four entries.
                                var length = TurboChargerRPM.GraphPlotDetailsList.Count();
                                for (int i = 0; i < length; i++)
                                {
                                    if (i < legend.Count)
                                    {
                                        TurboChargerRPMLegend.Add(legend[i]);
                                    }
                                }
                            }
                            else if (TurboChargerRPMLegend != null)
                            {
                                // With no plot series, the legend is cleared and set to null.
                                // Later passes then skip it, because of the null check above.
                                TurboChargerRPMLegend.Cleanup();
                                TurboChargerRPMLegend = null;
                            }
                        }
                    }
                }
                #endregion

                #region "Max And Comp Pressure"
                // LimitValues gathers the maximum and compression pressure entries so that the
                // combined wrapper receives both groups together.
                List<TrialGraphDetailViewModel> LimitValues = new List<TrialGraphDetailViewModel>();
                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.MaximumPressure)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {
                    // The single-group pressure wrappers use the one-argument constructor, unlike
                    // the combined one.
                    this.MaxPressure = new TrialGraphWrapper(performanceDetails);
                    LimitValues.AddRange(performanceDetails);
                }

                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.CompressionPressure)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {
                    this.CompPressure = new TrialGraphWrapper(performanceDetails);
                    LimitValues.AddRange(performanceDetails);
                }

                // The combined wrapper is built on every pass with any entries, even when
                // LimitValues is empty. Its legend title is set in the initializer.
                MaxAndCompPressure = new TrialGraphWrapper(LimitValues, false, true)
                {
                    LegendTitle = "Max. & Compression Pressure"
                };

                if (MaxAndCompPressure != null && MaxAndCompPressureLegend != null)
                {
                    // Both legend entries are added whether or not each pressure group had data:
                    // orange for maximum and blue for compression.
                    MaxAndCompPressureLegend.Cleanup();
                    MaxAndCompPressureLegend.Add(new LegendDetailsViewModel()
                    {
                        LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.MaximumPressure),
                        BrushColorName = KPI.OrangeColor
                    });
                    MaxAndCompPressureLegend.Add(new LegendDetailsViewModel()
                    {
                        LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.CompressionPressure),
                        BrushColorName = KPI.BlueColor
                    });
                }
                #endregion

                #region "TC Inlet & Outlet"
                // ScavAirTemp collects the before- and after-turbine exhaust temperature entries
                // for the combined inlet/outlet graph.
                List<TrialGraphDetailViewModel> ScavAirTemp = new List<TrialGraphDetailViewModel>();
                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempBeforeTurbines)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {
                    this.TcInlet = new TrialGraphWrapper(performanceDetails);
                    ScavAirTemp.AddRange(performanceDetails);
                }

                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempAfterTurbines)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {
                    this.TcOutlet = new TrialGraphWrapper(performanceDetails);
                    ScavAirTemp.AddRange(performanceDetails);
                }

                // Like the pressure pair, this wrapper is always assigned and gets a fixed legend
                // title.
                TurboChargerInletAndOutlet = new TrialGraphWrapper(ScavAirTemp, false, true)
                {
                    LegendTitle = "Turbo Charger Inlet & Outlet"
                };
                if (TurboChargerInletAndOutlet != null && TurboChargerInletAndOutletLegend != null)
                {
                    // The two entries are always added: orange for inlet, meaning before turbines,
                    // and blue for outlet, meaning after turbines.
                    TurboChargerInletAndOutletLegend.Cleanup();
                    TurboChargerInletAndOutletLegend.Add(new LegendDetailsViewModel()
                    {
                        LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempBeforeTurbines),
                        BrushColorName = KPI.OrangeColor
                    });

                    TurboChargerInletAndOutletLegend.Add(new LegendDetailsViewModel()
                    {
                        LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempAfterTurbines),
                        BrushColorName = KPI.BlueColor
                    });
                }
                #endregion

                #region "Mip"
                performanceDetails = TrialGraphDetails.Where(x => x.ParameterId == EnumsHelper.GetKeyValue(EngineDetailsParameter.MIP)).ToList();
                if (performanceDetails != null && performanceDetails.Any())
                {

                    // MIP follows the single-group pattern with one orange legend entry.
                    Mip = new TrialGraphWrapper(performanceDetails, false, true);
                    if (Mip != null && MipLegend != null)
                    {
                        MipLegend.Cleanup();
                        MipLegend.Add(new LegendDetailsViewModel()
                        {
                            LegendItemTitle = EnumsHelper.GetDescription(EngineDetailsParameter.MIP),
                            BrushColorName = KPI.OrangeColor
                        });
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Gets the main engine for dropdown.
        /// </summary>
        /// <returns>Task.</returns>
        private async Task GetMainEngineForDropdown(System.Threading.CancellationToken cancelToken)
        {
            // Only null is checked here; InitialiseAsync already rejects blank ids before calling
            // this.
            if (_vesselId != null)
            {
                var request = new ComponentParameterValueRequest();
                request.VesselId = _vesselId;
                // The request carries only the vessel id. The cancellation token from
                // InitialiseAsync is passed on, and InitialiseAsync catches
                // OperationCanceledException.
                var engineDetailList = await this.VMService.DataService.SSMarineVesselPerformanceAPI.GetVesComponentBySysAreaId(request, cancelToken);

                // A null result leaves the existing dropdown and selection unchanged.
                if (engineDetailList != null)
                {
                    // A new collection is assigned, so bindings get PropertyChanged for
                    // MainEngineList.
                    MainEngineList = new SpecialisedObservableCollection<MainEngineListWrapper>();
                    // The engines are sorted by VesselParticularName before wrapping, so the first
                    // item is the alphabetically first engine.
                    MainEngineList.AddRange(engineDetailList.OrderBy(x => x.VesselParticularName).Select(x => new MainEngineListWrapper(x)));
                    // Selecting the first engine triggers a graph rebuild through the setter when
                    // it differs from the current selection. An empty result selects null.
                    SelectedMainEngine = MainEngineList.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The handler is unregistered first, so no messenger refresh can rebuild graphs while
            // teardown is under way.
            Messenger.Default.Unregister<string>(this, "RefreshAddTrialPreviousPerformanceToken", RefreshGraphs);
            // The graph wrappers and TrialGraphDetails are released before the lists and legends.
            CleanupGraphs();

            if (MainEngineList != null)
            {
                // The dropdown collection is cleaned up and dropped.
                MainEngineList.Cleanup();
                MainEngineList = null;
            }

            if (SelectedMainEngine != null)
            {
                // Setting null goes through the setter, which runs one more graph pass. With no
                // selection, that pass only leaves an empty TrialGraphDetails collection behind.
                SelectedMainEngine.Cleanup();
                SelectedMainEngine = null;
            }

            // Each legend is cleaned up and set to null. A legend that is already null, such as
            // the turbocharger one after an empty pass, is skipped.
            if (MaxAndCompPressureLegend != null)
            {
                MaxAndCompPressureLegend.Cleanup();
                MaxAndCompPressureLegend = null;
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

            if (EngineRpmLegend != null)
            {
                EngineRpmLegend.Cleanup();
                EngineRpmLegend = null;
            }

            if (FuelPumpIndexLegend != null)
            {
                FuelPumpIndexLegend.Cleanup();
                FuelPumpIndexLegend = null;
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


            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        /// <summary>
        /// Cleanups the graphs.
        /// </summary>
        private void CleanupGraphs()
        {
            // Each wrapper gets Cleanup and is then set to null through its property, which raises
            // PropertyChanged. Both Cleanup and the no-load-point branch of
            // GetPreviousPerformanceGraphDetails call this method.
            if (FuelPumpIndex != null)
            {
                FuelPumpIndex.Cleanup();
                FuelPumpIndex = null;
            }

            if (TrialGraphDetails != null)
            {
                // TrialGraphDetails is released here too, so the next refresh has to recreate it
                // before adding entries.
                TrialGraphDetails.Cleanup();
                TrialGraphDetails = null;
            }

            if (ScavAirPressure != null)
            {
                ScavAirPressure.Cleanup();
                ScavAirPressure = null;
            }

            if (EngineRpm != null)
            {
                EngineRpm.Cleanup();
                EngineRpm = null;
            }

            if (SpecificFuelOilConsumption != null)
            {
                SpecificFuelOilConsumption.Cleanup();
                SpecificFuelOilConsumption = null;
            }

            if (TurboChargerRPM != null)
            {
                TurboChargerRPM.Cleanup();
                TurboChargerRPM = null;
            }

            if (MaxPressure != null)
            {
                MaxPressure.Cleanup();
                MaxPressure = null;
            }

            // The combined graphs are released in the same way as the single-parameter ones.
            if (MaxAndCompPressure != null)
            {
                MaxAndCompPressure.Cleanup();
                MaxAndCompPressure = null;
            }

            if (TurboChargerInletAndOutlet != null)
            {
                TurboChargerInletAndOutlet.Cleanup();
                TurboChargerInletAndOutlet = null;
            }

            if (CompPressure != null)
            {
                CompPressure.Cleanup();
                CompPressure = null;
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
