/*
 * Compares one main engine's sea-trial readings with chosen monthly performance reports on a set
 * of line charts. Refresh takes a vessel id, loads the header, then loads position and engine list
 * in parallel, and selects the first engine. Selecting an engine fills the trial and month lists.
 * The Compare command copies the ticked months, builds per-month colour and template maps, and
 * requests the combined data. Each highlighted month then rebuilds every chart wrapper and legend
 * from that cached response. Each new load first releases the current cancellation token and
 * creates a fresh one, and the cleanup methods release charts, legends, lists and row handlers in
 * a fixed order.
 */
#pragma warning disable
namespace EvraTo.Framework.Vessel.ViewModels.Start.ComparePerformance
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Performance;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModel.Vessel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Vessel.ViewModels.Start.Data;
    using EvraTo.Framework.Vessel.ViewModels.Start.Data.ComparePerformance;
    using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
    using ComponentParameterValueRequest = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.ComponentParameterValueRequest;

    [Obsolete]
    public class ComparePerformanceViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Refresh sets this from the navigation parameter. The engine-list request and the trial
        /// and month request both read it, so it must hold the vessel id before an engine is chosen
        /// outside design mode.
        /// </summary>
        public string _vesselId;

        /// <summary>
        /// Cached response of the last compare request, kept so that highlighting another month
        /// redraws the charts without asking the service again. It is null after a request that
        /// returned nothing and after Cleanup.
        /// </summary>
        private CompareVesPerformanceResponse _loadPointsDetails;

        /// <summary>
        /// Brush key for each selected month, keyed by MonthlyPerformanceId and built by
        /// UpdateTemplateAndColorDictionary. LoadGraphDetails and InitialiseLegends read it with
        /// the indexer, so every month id they meet must be a key or a KeyNotFoundException is
        /// thrown.
        /// </summary>
        private Dictionary<string, string> _brushTemplateByMonthlyPerformanceId;

        /// <summary>
        /// Normal point template for each selected month, used when no month is highlighted. It is
        /// built in the same pass as the brush map, so both maps hold the same keys.
        /// </summary>
        private Dictionary<string, string> _linePointTemplateByMonthlyPerformanceId;

        /// <summary>
        /// Larger point template for each selected month, used only for the month currently
        /// highlighted; points of all other months fall back to the grey template name.
        /// </summary>
        private Dictionary<string, string> _linePointBiggerTemplateByMonthlyPerformanceId;

        /// <summary>
        /// Earliest upcoming position of the vessel, or a placeholder built from id and name.
        /// GetVesselPositionAsync cleans and replaces it on every vessel load.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition;

        /// <summary>
        /// Created lazily on the first header load and then reused for later vessels, with only its
        /// VesselId changed before each refresh.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// True shows the selection panel. It starts open, Compare collapses it, and ResetDetails
        /// opens it again.
        /// </summary>
        private bool _isPerformanceDetailsOpen = true;

        /// <summary>
        /// Becomes true only when Compare runs and false again in ResetDetails, so the details area
        /// stays hidden until the first comparison.
        /// </summary>
        private bool _isPerformanceDetailsExist = false;

        /// <summary>
        /// Written only by OnMonthlyPerformanceDetailSelected, which leaves it true after
        /// redrawing.
        /// </summary>
        private bool _isGraphLoading;

        /// <summary>
        /// Engines of the current vessel, sorted by name when loaded; it is replaced only when the
        /// service returns at least one engine.
        /// </summary>
        private SpecialisedObservableCollection<VesselEngineDetailViewModel> _mainEngineList;

        /// <summary>
        /// The engine whose trials and months fill the side lists; changing it to another non-null
        /// engine resets the screen and starts that load.
        /// </summary>
        private VesselEngineDetailViewModel _selectedMainEngine;

        /// <summary>
        /// It is being used to display on graph
        /// </summary>
        private VesselEngineDetailViewModel _updateSelectedMainEngine;

        /// <summary>
        /// Trials of the selected engine; the first becomes the selected trial as soon as the list
        /// arrives.
        /// </summary>
        private SpecialisedObservableCollection<VesselPerformanceTrialDateViewModel> _trialPerformanceDetails;

        /// <summary>
        /// Trial to compare against; CanComparePerformance needs it non-null and the compare
        /// request reads its TrialId.
        /// </summary>
        private VesselPerformanceTrialDateViewModel _selectedTrialPerformanceDetail;

        /// <summary>
        /// It is being used to display on graph
        /// </summary>
        private VesselPerformanceTrialDateViewModel _updateSelectedTrial;

        /// <summary>
        /// Every monthly report of the selected engine; each row is subscribed to IsSelectedChanged
        /// while it is in this list and unsubscribed in CleanUpMonthlyDetails.
        /// </summary>
        private SpecialisedObservableCollection<VesselMonthlyPerformanceDateViewModel> _monthlyPerformanceDetails;

        /// <summary>
        /// Snapshot of the ticked months taken at Compare; it fixes which months are requested and
        /// which ids the colour maps hold, even if rows are ticked or unticked later.
        /// </summary>
        private SpecialisedObservableCollection<VesselMonthlyPerformanceDateViewModel> _selectedMonthlyPerformanceDetails;

        /// <summary>
        /// Month highlighted in the charts; one of SelectedMonthlyPerformanceDetails, so its id is
        /// always a key of the colour maps when set by Compare.
        /// </summary>
        private VesselMonthlyPerformanceDateViewModel _selectedMonthlyPerformance;

        /// <summary>
        /// Mirrors whether every month row is ticked. Row handlers write the field directly, and
        /// only the property setter ticks or unticks all rows.
        /// </summary>
        private bool _isAllSelected;

        /// <summary>
        /// Each wrapper holds the line points of one chart. LoadGraphDetails replaces them from the
        /// cached response, and CleanUpGraphDetails cleans and nulls them.
        /// </summary>
        private ComparePerformanceTrialGraphWrapper _fuelPumpIndex;

        private ComparePerformanceTrialGraphWrapper _scavAirPressure;

        private ComparePerformanceTrialGraphWrapper _engineRPM;

        private ComparePerformanceTrialGraphWrapper _specificFuelOilConsumptionKWH;

        /// <summary>
        /// The four turbocharger charts are chosen by the ParameterCount of the turbocharger RPM
        /// readings, 1 to 4 in order.
        /// </summary>
        private ComparePerformanceTrialGraphWrapper _turboChargerFirst;

        private ComparePerformanceTrialGraphWrapper _turboChargerSecond;

        private ComparePerformanceTrialGraphWrapper _turboChargerThird;

        private ComparePerformanceTrialGraphWrapper _turboChargerFourth;

        /// <summary>
        /// One chart carries both maximum and compression pressure points, which is why its legend
        /// receives two entries.
        /// </summary>
        private ComparePerformanceTrialGraphWrapper _maxAndCompPressure;

        /// <summary>
        /// One chart carries both exhaust temperature before and after the turbines, with one
        /// averaged point per month for each.
        /// </summary>
        private ComparePerformanceTrialGraphWrapper _turboChargerInletAndOutlet;

        private ComparePerformanceTrialGraphWrapper _tcInlet;

        private ComparePerformanceTrialGraphWrapper _tcOutlet;

        private ComparePerformanceTrialGraphWrapper _mip;

        /// <summary>
        /// Legend collections are rebuilt together by InitialiseLegends each time a month is
        /// highlighted, and emptied together by CleanUpLegendDetails.
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _engineRPMLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _maxAndCompPressureLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _fuelPumpIndexLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _mipLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _scavAirPressureLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _specificFuelOilConsumptionLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _turboChargerInletAndOutletLegend;

        /// <summary>
        /// Holds a single entry, shared by all four turbocharger charts, whose stroke comes from
        /// the first turbocharger chart.
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _turboChargerRPMLegend;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Like the other properties here, the setter goes through Set, which stores the value and
        /// raises a change notification for the named property.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return this._vesselNextPosition;
            }
            set
            {
                this.Set(() => this.VesselNextPosition, ref this._vesselNextPosition, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return this._vesselHeaderDetail;
            }
            set
            {
                this.Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        public bool IsPerformanceDetailsOpen
        {
            get
            {
                return this._isPerformanceDetailsOpen;
            }
            set
            {
                this.Set(() => this.IsPerformanceDetailsOpen, ref this._isPerformanceDetailsOpen, value);
            }
        }

        public bool IsPerformanceDetailsExist
        {
            get
            {
                return this._isPerformanceDetailsExist;
            }
            set
            {
                this.Set(() => this.IsPerformanceDetailsExist, ref this._isPerformanceDetailsExist, value);
            }
        }

        public bool IsGraphLoading
        {
            get
            {
                return this._isGraphLoading;
            }
            set
            {
                this.Set(() => this.IsGraphLoading, ref this._isGraphLoading, value);
            }
        }

        public SpecialisedObservableCollection<VesselEngineDetailViewModel> MainEngineList
        {
            get
            {
                return this._mainEngineList;
            }
            set
            {
                this.Set(() => this.MainEngineList, ref this._mainEngineList, value);
            }
        }

        public VesselEngineDetailViewModel SelectedMainEngine
        {
            get
            {
                return this._selectedMainEngine;
            }
            set
            {
                // Set returns false for the same engine, so reselecting it does not reload.
                if (this.Set(() => this.SelectedMainEngine, ref this._selectedMainEngine, value))
                {
                    // A null engine changes the property but starts no load, so the trial and
                    // month lists from the previous engine remain in place.
                    if (value != null)
                    {
                        // The old trial and month data are cleared before the new load starts, so
                        // none of it is mixed with the new engine.
                        this.ResetDetails();

                        // Any earlier request is cancelled so a slow response for the previous
                        // engine cannot fill the lists.
                        this.ReleaseCurrentCancelationToken();
                        var token = this.CreateCurrentCancelationToken();
                        // The task is not awaited, so the setter returns at once. The callback
                        // runs both when loading finishes and when it is cancelled, and in either
                        // case only rechecks whether Compare may run.
                        var task = this.OnMainEngineSelectedAsync(token, isCancelled => this.RaiseCommandChanges());
                    }
                }
            }
        }
        /// <summary>
        /// Copied from SelectedMainEngine when Compare runs, so the chart area keeps naming the
        /// engine whose data it shows while the selection combo is changed.
        /// </summary>
        public VesselEngineDetailViewModel UpdateSelectedMainEngine
        {
            get
            {
                return this._updateSelectedMainEngine;
            }
            set
            {
                this.Set(() => this.UpdateSelectedMainEngine, ref this._updateSelectedMainEngine, value);
            }
        }

        public SpecialisedObservableCollection<VesselPerformanceTrialDateViewModel> TrialPerformanceDetails
        {
            get
            {
                return this._trialPerformanceDetails;
            }
            set
            {
                this.Set(() => this.TrialPerformanceDetails, ref this._trialPerformanceDetails, value);
            }
        }

        public VesselPerformanceTrialDateViewModel SelectedTrialPerformanceDetail
        {
            get
            {
                return this._selectedTrialPerformanceDetail;
            }
            set
            {
                this.Set(() => this.SelectedTrialPerformanceDetail, ref this._selectedTrialPerformanceDetail, value);

                // Compare needs a trial, so its availability is rechecked on every change.
                this.RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Set in the compare callback to the same object as SelectedTrialPerformanceDetail. The
        /// load list written onto it is therefore also visible through the selected trial.
        /// </summary>
        public VesselPerformanceTrialDateViewModel UpdateSelectedTrial
        {
            get
            {
                return this._updateSelectedTrial;
            }
            set
            {
                this.Set(() => this.UpdateSelectedTrial, ref this._updateSelectedTrial, value);
            }
        }

        /// <summary>
        /// Assigned only from LoadSideDetailOfTrialAndMonthlyAsync and nulled by
        /// CleanUpMonthlyDetails; Compare and SelectAllPerformance treat null as no months.
        /// </summary>
        public SpecialisedObservableCollection<VesselMonthlyPerformanceDateViewModel> MonthlyPerformanceDetails
        {
            get
            {
                return this._monthlyPerformanceDetails;
            }
            set
            {
                this.Set(() => this.MonthlyPerformanceDetails, ref this._monthlyPerformanceDetails, value);
            }
        }

        /// <summary>
        /// Setting this property with a new collection rebuilds all three colour maps; a null
        /// value, as CleanUpSelection assigns, leaves the old maps untouched.
        /// </summary>
        public SpecialisedObservableCollection<VesselMonthlyPerformanceDateViewModel> SelectedMonthlyPerformanceDetails
        {
            get
            {
                return this._selectedMonthlyPerformanceDetails;
            }
            set
            {
                if (this.Set(() => this.SelectedMonthlyPerformanceDetails, ref this._selectedMonthlyPerformanceDetails, value))
                {
                    if (value != null)
                    {
                        // The colour maps are built before the loop below reads them by month id.
                        this.UpdateTemplateAndColorDictionary();

                        // The maps were just built from this same collection, so every id looked
                        // up here is present.
                        foreach (VesselMonthlyPerformanceDateViewModel monthlyDate in this.SelectedMonthlyPerformanceDetails)
                        {
                            // Each month's list entry takes the same brush as its chart line.
                            monthlyDate.ForegroundColor = this._brushTemplateByMonthlyPerformanceId[monthlyDate.MonthlyPerformanceId];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changing the highlighted month drives the whole chart redraw through the setter below.
        /// </summary>
        public VesselMonthlyPerformanceDateViewModel SelectedMonthlyPerformance
        {
            get
            {
                return this._selectedMonthlyPerformance;
            }

            set
            {
                this.Set(() => this.SelectedMonthlyPerformance, ref this._selectedMonthlyPerformance, value);

                // The redraw is not tied to the result of Set, so assigning the month that is
                // already highlighted redraws graphs and legends again.
                if (value != null)
                {
                    // Every selection redraws graphs and legends with that month highlighted.
                    this.OnMonthlyPerformanceDetailSelected(value.MonthlyPerformanceId);
                }
            }
        }

        public bool IsAllSelected
        {
            get
            {
                return this._isAllSelected;
            }
            set
            {
                // Only a real change selects or clears all months.
                if (this.Set(() => this.IsAllSelected, ref this._isAllSelected, value))
                {
                    // SelectAllPerformance reads the new IsAllSelected value, so it has to run
                    // after Set has stored it.
                    this.SelectAllPerformance();
                }
            }
        }

        public ComparePerformanceTrialGraphWrapper FuelPumpIndex
        {
            get
            {
                return this._fuelPumpIndex;
            }
            set
            {
                this.Set(() => this.FuelPumpIndex, ref this._fuelPumpIndex, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper ScavAirPressure
        {
            get
            {
                return this._scavAirPressure;
            }
            set
            {
                this.Set(() => this.ScavAirPressure, ref this._scavAirPressure, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper EngineRPM
        {
            get
            {
                return this._engineRPM;
            }
            set
            {
                this.Set(() => this.EngineRPM, ref this._engineRPM, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper SpecificFuelOilConsumptionKWH
        {
            get
            {
                return this._specificFuelOilConsumptionKWH;
            }
            set
            {
                this.Set(() => this.SpecificFuelOilConsumptionKWH, ref this._specificFuelOilConsumptionKWH, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper TurboChargerFirst
        {
            get
            {
                return this._turboChargerFirst;
            }
            set
            {
                this.Set(() => this.TurboChargerFirst, ref this._turboChargerFirst, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper TurboChargerSecond
        {
            get
            {
                return this._turboChargerSecond;
            }
            set
            {
                this.Set(() => this.TurboChargerSecond, ref this._turboChargerSecond, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper TurboChargerThird
        {
            get
            {
                return this._turboChargerThird;
            }
            set
            {
                this.Set(() => this.TurboChargerThird, ref this._turboChargerThird, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper TurboChargerFourth
        {
            get
            {
                return this._turboChargerFourth;
            }
            set
            {
                this.Set(() => this.TurboChargerFourth, ref this._turboChargerFourth, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper MaxAndCompPressure
        {
            get
            {
                return this._maxAndCompPressure;
            }
            set
            {
                this.Set(() => this.MaxAndCompPressure, ref this._maxAndCompPressure, value);
            }
        }

        public ComparePerformanceTrialGraphWrapper TurboChargerInletAndOutlet
        {
            get
            {
                return this._turboChargerInletAndOutlet;
            }
            set
            {
                this.Set(() => this.TurboChargerInletAndOutlet, ref this._turboChargerInletAndOutlet, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper TcInlet
        {
            get
            {
                return this._tcInlet;
            }
            set
            {
                this.Set(() => this.TcInlet, ref this._tcInlet, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper TcOutlet
        {
            get
            {
                return this._tcOutlet;
            }
            set
            {
                this.Set(() => this.TcOutlet, ref this._tcOutlet, value);
            }
        }
        public ComparePerformanceTrialGraphWrapper Mip
        {
            get
            {
                return this._mip;
            }
            set
            {
                this.Set(() => this.Mip, ref this._mip, value);
            }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> EngineRPMLegend
        {
            get
            {
                return this._engineRPMLegend;
            }
            set
            {
                this.Set(() => this.EngineRPMLegend, ref this._engineRPMLegend, value);
            }
        }
        public SpecialisedObservableCollection<LegendDetailsViewModel> MaxAndCompPressureLegend
        {
            get
            {
                return this._maxAndCompPressureLegend;
            }
            set
            {
                this.Set(() => this.MaxAndCompPressureLegend, ref this._maxAndCompPressureLegend, value);
            }
        }
        public SpecialisedObservableCollection<LegendDetailsViewModel> FuelPumpIndexLegend
        {
            get
            {
                return this._fuelPumpIndexLegend;
            }
            set
            {
                this.Set(() => this.FuelPumpIndexLegend, ref this._fuelPumpIndexLegend, value);
            }
        }
        public SpecialisedObservableCollection<LegendDetailsViewModel> MipLegend
        {
            get
            {
                return this._mipLegend;
            }
            set
            {
                this.Set(() => this.MipLegend, ref this._mipLegend, value);
            }
        }
        public SpecialisedObservableCollection<LegendDetailsViewModel> ScavAirPressureLegend
        {
            get
            {
                return this._scavAirPressureLegend;
            }
            set
            {
                this.Set(() => this.ScavAirPressureLegend, ref this._scavAirPressureLegend, value);
            }
        }
        public SpecialisedObservableCollection<LegendDetailsViewModel> SpecificFuelOilConsumptionLegend
        {
            get
            {
                return this._specificFuelOilConsumptionLegend;
            }
            set
            {
                this.Set(() => this.SpecificFuelOilConsumptionLegend, ref this._specificFuelOilConsumptionLegend, value);
            }
        }
        public SpecialisedObservableCollection<LegendDetailsViewModel> TurboChargerInletAndOutletLegend
        {
            get
            {
                return this._turboChargerInletAndOutletLegend;
            }
            set
            {
                this.Set(() => this.TurboChargerInletAndOutletLegend, ref this._turboChargerInletAndOutletLegend, value);
            }
        }
        public SpecialisedObservableCollection<LegendDetailsViewModel> TurboChargerRPMLegend
        {
            get
            {
                return this._turboChargerRPMLegend;
            }
            set
            {
                this.Set(() => this.TurboChargerRPMLegend, ref this._turboChargerRPMLegend, value);
            }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _compareCommand;

        /// <summary>
        /// Built on first read. Its CanExecute is CanComparePerformance, which is rechecked
        /// whenever RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand CompareCommand
        {
            get
            {
                return this._compareCommand ?? (this._compareCommand = new RelayCommand(
                                                   this.ComparePerformance,
                                                   this.CanComparePerformance));
            }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Passes the same text as both titles plus a geometry resource icon to the navigation
        /// base; outside the designer nothing else happens until Refresh.
        /// </summary>
        public ComparePerformanceViewModel()
            : base(
                "Compare Performance",
                "Compare Performance",
                new ResourceIcon("ComparePerformanceGeometry"))
        {
            // In the designer two sample engines are added so the layout shows data.
            if (this.IsInDesignMode)
            {
                // Design-time data only: two engines with made-up particulars so the engine combo
                // and header bind to something.
                this.MainEngineList = new SpecialisedObservableCollection<VesselEngineDetailViewModel>();
                for (int EngineCount = 1; EngineCount <= 2; EngineCount++)
                {
                    VesselEngineDetailViewModel engine =
                        new VesselEngineDetailViewModel(
                            new EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineDetail
                                {
                                    Location = "Location " + EngineCount.ToString(),
                                    Type = "Type " + EngineCount.ToString(),
                                    Maker = "Maker " + EngineCount.ToString(),
                                    NumberOfCylinders = "540",
                                    StrokeLength = "12",
                                    Bore = "12",
                                    MCR = (100 * EngineCount).ToString(),
                                    MCRevolutionsPerMin = "100",
                                    NCR = (120 * EngineCount).ToString(),
                                    NCRRevolutionsPerMin = "100",
                                    VesselParticularName = "Main Engine " + EngineCount.ToString(),
                                    NumberOfTurbochargers = "2"
                                },
                            EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                    this.MainEngineList.Add(engine);
                }

                // Going through the setter runs ResetDetails and starts the trial and month load
                // for the first sample engine, just as a user selection would.
                this.SelectedMainEngine = this.MainEngineList.FirstOrDefault();
            }
        }

        #endregion Constructors

        #region Methods:Public

        /// <summary>
        /// Raises CanExecuteChanged for Compare when the command exists, then lets the base raise
        /// its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The field is checked instead of the property, so raising changes never creates the
            // command as a side effect.
            if (this._compareCommand != null)
            {
                this.CompareCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the old view, then loads header, then position and engines together, and finally
        /// selects the first engine, which loads trials and months.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The screen is cleared first for every call, including a null or non-string
            // parameter, which therefore leaves an empty screen.
            this.ResetDetails();

            if (parameter != null)
            {
                // A parameter of any type other than string gives null here and skips the whole
                // load.
                this._vesselId = parameter as string;

                if (this._vesselId != null && !string.IsNullOrEmpty(this._vesselId))
                {
                    // A new vessel cancels any load still running for the previous one.
                    this.ReleaseCurrentCancelationToken();
                    // The token is captured by the callbacks and passed to the position and engine
                    // requests; the header refresh itself is not given it.
                    var token = this.CreateCurrentCancelationToken();
                    // Loads are chained by callbacks, not awaited: header first, then position and
                    // engines in parallel, then the first engine is selected.
                    var task = this.SetVesselHeaderDetailAsync(
                        this._vesselId,
                        (vesselPreview) =>
                            {
                                var taskPositionEngine = SetVesselPositionAndEngineList(
                                    vesselPreview,
                                    token,
                                    () =>
                                        {
                                            // With no engines the selection stays empty, so trials
                                            // and months are never loaded and Compare stays
                                            // disabled.
                                            if ((this.MainEngineList != null) && this.MainEngineList.Any())
                                            {
                                                // Assigning the engine runs its setter, which resets
                                                // the screen again and starts loading that engine's
                                                // trials and months.
                                                this.SelectedMainEngine = this.MainEngineList.First();
                                            }
                                        });
                            });
                }
            }

            // Runs right after the loads are started, not after they finish, so Compare is
            // rechecked against the just-cleared state.
            this.RaiseCommandChanges();
        }

        #endregion Methods:Public

        #region Methods:Private

        /// <summary>
        /// Rebuilds every legend from scratch; it reads the chart wrappers, so it must run after
        /// LoadGraphDetails.
        /// </summary>
        private void InitialiseLegends(string monthlyPerformanceId)
        {
            // Every legend gets a new collection before its entries are added. Each entry pairs a
            // parameter description with the stroke of its chart line and the highlighted month's
            // brush.
            this.EngineRPMLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            this.MaxAndCompPressureLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            this.FuelPumpIndexLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            this.MipLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            this.ScavAirPressureLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            this.SpecificFuelOilConsumptionLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            this.TurboChargerInletAndOutletLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();
            this.TurboChargerRPMLegend = new SpecialisedObservableCollection<LegendDetailsViewModel>();

            // Turbo Charger RPM
            string paramName = EnumsHelper.GetDescription(EngineDetailsParameter.TurboChargerRPM);

            // The stroke key is reset for each parameter, so a legend entry never inherits the
            // colour found for the previous one.
            string strokeColorStorageKey = string.Empty;
            if (this.TurboChargerFirst != null)
            {
                // The turbocharger legend takes its stroke from the first line of turbocharger 1
                // only; without that chart the stroke stays empty.
                IEnumerable<IGrouping<string, LineChartViewModel>> groupTrailPerformanceData
                    = this.TurboChargerFirst.TrialPerformanceDetails.GroupBy(tpd => tpd.LegendTitle);

                // GroupBy returns an empty sequence rather than null, so Any decides whether a
                // stroke exists.
                if (groupTrailPerformanceData != null && groupTrailPerformanceData.Any())
                {
                    // Groups come from a non-empty source, so First().First() has an element
                    // whenever Any() is true.
                    strokeColorStorageKey = groupTrailPerformanceData.First().First().StrokeColourName;
                }
            }

            // Indexing the brush map throws if monthlyPerformanceId is not a selected month; the
            // callers pass an id taken from the selected months.
            this.TurboChargerRPMLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,

                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendTruboCharger"
                    });

            // Maximum Pressure
            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.MaximumPressure);

            strokeColorStorageKey = string.Empty;
            // The stroke is taken from the first line whose LegendTitle equals the description.
            // Without such a line the entry is still added, with an empty stroke.
            if (this.MaxAndCompPressure != null && this.MaxAndCompPressure.TrialPerformanceDetails != null
                && this.MaxAndCompPressure.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> maximumPrerssureGraphWrapperTPDs =
                    this.MaxAndCompPressure.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName)
                        .ToList();

                if (maximumPrerssureGraphWrapperTPDs != null && maximumPrerssureGraphWrapperTPDs.Any())
                {
                    // First is reached only after Any returned true, so it always finds an
                    // element.
                    strokeColorStorageKey = maximumPrerssureGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            // The maximum-pressure entry and the compression-pressure entry below use the same
            // SharedSizeScope value and go into the same legend.
            this.MaxAndCompPressureLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,
                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendMaxCompPressure"
                    });

            // Compression Pressure (Pmax - Pcomp)
            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.CompressionPressure);

            // Same lookup as above on the same chart, now for the compression pressure
            // description.
            strokeColorStorageKey = string.Empty;
            if (this.MaxAndCompPressure != null && this.MaxAndCompPressure.TrialPerformanceDetails != null
                && this.MaxAndCompPressure.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> maximumPrerssureGraphWrapperTPDs =
                    this.MaxAndCompPressure.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName)
                        .ToList();

                if (maximumPrerssureGraphWrapperTPDs != null && maximumPrerssureGraphWrapperTPDs.Any())
                {
                    strokeColorStorageKey = maximumPrerssureGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            this.MaxAndCompPressureLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,
                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendMaxCompPressure"
                    });

            // Scav Air Pressure
            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.ScavAirPressure);

            strokeColorStorageKey = string.Empty;
            // This searches with the EngineDetailsParameter description, while monthly scavenge
            // points were named from the monthly parameter enum.
            if (this.ScavAirPressure != null && this.ScavAirPressure.TrialPerformanceDetails != null
                && this.ScavAirPressure.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> scavAirPressureGraphWrapperTPDs =
                    this.ScavAirPressure.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName).ToList();

                if (scavAirPressureGraphWrapperTPDs != null && scavAirPressureGraphWrapperTPDs.Any())
                {
                    strokeColorStorageKey = scavAirPressureGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            this.ScavAirPressureLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,
                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendScavAirPressure"
                });

            // Mean Indicator Pressure (MIP)
            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.MIP);

            strokeColorStorageKey = string.Empty;
            // Mean indicator pressure legend, built the same way: the first matching line gives
            // the stroke, otherwise the stroke stays empty.
            if (this.Mip != null && this.Mip.TrialPerformanceDetails != null && this.Mip.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> mipGraphWrapperTPDs =
                    this.Mip.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName).ToList();

                if (mipGraphWrapperTPDs != null && mipGraphWrapperTPDs.Any())
                {
                    strokeColorStorageKey = mipGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            this.MipLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,
                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendMip"
                    });

            // Fuel Pump Index Avg
            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.FuelRackAvg);

            strokeColorStorageKey = string.Empty;
            // Fuel pump index legend, looked up with the FuelRackAvg description, the name that
            // trial points on this chart carry.
            if (this.FuelPumpIndex != null && this.FuelPumpIndex.TrialPerformanceDetails != null
                && this.FuelPumpIndex.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> fuelRackAvgGraphWrapperTPDs =
                    this.FuelPumpIndex.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName).ToList();

                if (fuelRackAvgGraphWrapperTPDs != null && fuelRackAvgGraphWrapperTPDs.Any())
                {
                    strokeColorStorageKey = fuelRackAvgGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            this.FuelPumpIndexLegend.Add(
                new LegendDetailsViewModel
                                       {
                                           LegendItemTitle = paramName,
                                           StrokeColor = strokeColorStorageKey,
                                           MonthlyPerformanceBrush =
                                               this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                                           SharedSizeScope = "GraphLegendFuelPumpIndex"
                                       });

            // Engine RPM
            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.EngineRPM);

            strokeColorStorageKey = string.Empty;
            // Engine speed legend, searched by the EngineDetailsParameter description, the same
            // name that trial points use.
            if (this.EngineRPM != null && this.EngineRPM.TrialPerformanceDetails != null
                && this.EngineRPM.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> engineRPMGraphWrapperTPDs =
                    this.EngineRPM.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName)
                        .ToList();

                if (engineRPMGraphWrapperTPDs != null && engineRPMGraphWrapperTPDs.Any())
                {
                    strokeColorStorageKey = engineRPMGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            this.EngineRPMLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,
                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendEngineRpm"
                    });

            // Specific Fuel/Oil Consumption
            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.SpecificFuelOilConsumptionKWH);

            strokeColorStorageKey = string.Empty;
            // Fuel oil consumption legend; the chart also carries monthly cylinder oil points
            // under another parameter name.
            if (this.SpecificFuelOilConsumptionKWH != null && this.SpecificFuelOilConsumptionKWH.TrialPerformanceDetails != null
                && this.SpecificFuelOilConsumptionKWH.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> specificFuelOilConsumptionGraphWrapperTPDs =
                    this.SpecificFuelOilConsumptionKWH.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName)
                        .ToList();

                if (specificFuelOilConsumptionGraphWrapperTPDs != null && specificFuelOilConsumptionGraphWrapperTPDs.Any())
                {
                    strokeColorStorageKey = specificFuelOilConsumptionGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            this.SpecificFuelOilConsumptionLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,
                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendSpecificFuelOilConsumption"
                    });

            // ExhGas Outlet cyl

            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempBeforeTurbines);

            strokeColorStorageKey = string.Empty;
            // Inlet temperature entry; it and the outlet entry below both read the single inlet
            // and outlet chart.
            if (this.TurboChargerInletAndOutlet != null && this.TurboChargerInletAndOutlet.TrialPerformanceDetails != null
                && this.TurboChargerInletAndOutlet.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> turboChargerInletAndOutletGraphWrapperTPDs =
                    this.TurboChargerInletAndOutlet.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName)
                        .ToList();

                if (turboChargerInletAndOutletGraphWrapperTPDs != null && turboChargerInletAndOutletGraphWrapperTPDs.Any())
                {
                    strokeColorStorageKey = turboChargerInletAndOutletGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            this.TurboChargerInletAndOutletLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,
                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendTurboChargerInletAndOutlet"
                    });

            // ExhGas after turbines
            paramName = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempAfterTurbines);

            strokeColorStorageKey = string.Empty;
            // Outlet temperature entry, searched in the same chart with the after-turbines
            // description.
            if (this.TurboChargerInletAndOutlet != null && this.TurboChargerInletAndOutlet.TrialPerformanceDetails != null
                && this.TurboChargerInletAndOutlet.TrialPerformanceDetails.Any())
            {
                List<LineChartViewModel> turboChargerInletAndOutletGraphWrapperTPDs =
                    this.TurboChargerInletAndOutlet.TrialPerformanceDetails.Where(tpd => tpd.LegendTitle == paramName)
                        .ToList();

                if (turboChargerInletAndOutletGraphWrapperTPDs != null && turboChargerInletAndOutletGraphWrapperTPDs.Any())
                {
                    strokeColorStorageKey = turboChargerInletAndOutletGraphWrapperTPDs.First().StrokeColourName;
                }
            }

            this.TurboChargerInletAndOutletLegend.Add(
                new LegendDetailsViewModel
                    {
                        LegendItemTitle = paramName,
                        StrokeColor = strokeColorStorageKey,
                        MonthlyPerformanceBrush =
                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                        SharedSizeScope = "GraphLegendTurboChargerInletAndOutlet"
                    });
        }

        /// <summary>
        /// Builds every chart wrapper from the cached compare response: trial points first, then
        /// monthly points coloured per month, with performanceId picking the highlighted month. A
        /// null or empty performanceId means no month is highlighted. Callers build the colour maps
        /// beforehand, and InitialiseLegends reads the wrappers afterwards.
        /// </summary>
        private void LoadGraphDetails(string performanceId)
        {
            // paramId and paramName are reused for every parameter block below, so each block must
            // set both before building its query.
            string paramId;
            string paramName;
            int counter = 0;

            // Without a cached response no wrapper is assigned, and the charts keep whatever state
            // they had.
            if (this._loadPointsDetails != null)
            {
                // Turbocharger speed lines, keyed by ParameterCount, that is by turbocharger
                // number. Keys 1 to 4 become the four turbocharger charts at the end.
                Dictionary<int, List<TrialGraphDetailViewModel>> trialGraphDetailByParameterCount =
                    new Dictionary<int, List<TrialGraphDetailViewModel>>();

                // Despite its name, this list collects both maximum and compression pressure
                // points, for the shared pressure chart.
                List<TrialGraphDetailViewModel> maximumPrerssureGraphWrapperTPDs =
                    new List<TrialGraphDetailViewModel>();

                List<TrialGraphDetailViewModel> scavAirPressureGraphWrapperTPDs =
                    new List<TrialGraphDetailViewModel>();

                List<TrialGraphDetailViewModel> mipGraphWrapperTPDs =
                    new List<TrialGraphDetailViewModel>();

                List<TrialGraphDetailViewModel> fuelRackAvgGraphWrapperTPDs =
                    new List<TrialGraphDetailViewModel>();

                List<TrialGraphDetailViewModel> engineRPMGraphWrapperTPDs =
                    new List<TrialGraphDetailViewModel>();

                List<TrialGraphDetailViewModel> specificFuelOilConsumptionGraphWrapperTPDs =
                    new List<TrialGraphDetailViewModel>();

                List<TrialGraphDetailViewModel> turboChargerInletAndOutletGraphData =
                    new List<TrialGraphDetailViewModel>();

                // Trial points are collected first; the monthly block below appends to the same
                // lists and, for turbochargers, only to groups created here.
                if (this._loadPointsDetails.VesselTrialData != null
                    && this._loadPointsDetails.VesselTrialData.Any())
                {
                    // Max Graph
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MaximumPressure).ToString();
                    // Trial points keep the bare description as ParameterName; only monthly points
                    // add a numeric suffix.
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.MaximumPressure).ToString();

                    // The lambdas capture the shared paramId and paramName variables. This works
                    // only because AddRange enumerates the query at once, before they are
                    // reassigned; a deferred query would see the values of the last block.
                    maximumPrerssureGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    // Compression Graph
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.CompressionPressure).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.CompressionPressure).ToString();

                    // Compression points go into the same list as maximum pressure, after them, so
                    // both parameters share one chart.
                    maximumPrerssureGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    // Scav Air Pressure
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ScavAirPressure).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.ScavAirPressure).ToString();

                    scavAirPressureGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    // MIP
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MIP).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.MIP).ToString();

                    mipGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    // Fuel Rack Avg
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.FuelRackAvg).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.FuelRackAvg).ToString();

                    fuelRackAvgGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    // Engine RPM
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.EngineRPM).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.EngineRPM).ToString();

                    engineRPMGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    // Specific Oil Consumption Kwh
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.SpecificFuelOilConsumptionKWH).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.SpecificFuelOilConsumptionKWH).ToString();

                    specificFuelOilConsumptionGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    // TC Inlet and Outlet
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempBeforeTurbines).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempBeforeTurbines).ToString();

                    // Inlet and outlet trial readings share one list: before-turbine points first,
                    // then after-turbine points.
                    turboChargerInletAndOutletGraphData.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempAfterTurbines).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.ExhaustGasTempAfterTurbines).ToString();

                    // Outlet temperature trial points are appended after the inlet ones in the
                    // same list.
                    turboChargerInletAndOutletGraphData.AddRange(
                        this._loadPointsDetails.VesselTrialData.Where(graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                new TrialGraphDetailViewModel(graph, this.NavigationContext) { ParameterName = paramName }
                                ));

                    // TurboCharger RPM
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.TurboChargerRPM).ToString();
                    // Turbocharger speed readings are split by ParameterCount rather than
                    // collected into one list.
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.TurboChargerRPM).ToString();

                    // Get TC by Grouping by Count
                    // TC 1 First item where ParamCount 1

                    IEnumerable<IGrouping<int, TrialGraphDetail>> grouppedTrialPerformaceData =
                        this._loadPointsDetails.VesselTrialData.Where(
                            graphDetail => graphDetail.ParameterId == paramId).GroupBy(
                            graphDetail => graphDetail.ParameterCount);



                    // For example, readings with ParameterCount 1 and 2 form two groups. The
                    // second group's points are named with the description followed by "2", and
                    // they later fill TurboChargerSecond.
                    foreach (var trailGraphDetail in grouppedTrialPerformaceData)
                    {
                        foreach (TrialGraphDetail graph in trailGraphDetail)
                        {
                            TrialGraphDetailViewModel trialGraphDetailViewModel =
                                new TrialGraphDetailViewModel(graph, this.NavigationContext);

                            // Appending ParameterCount keeps the line names of different
                            // turbochargers apart.
                            trialGraphDetailViewModel.ParameterName = paramName + graph.ParameterCount;

                            var lineData = trialGraphDetailViewModel;

                            // All items of a group share its key, so the list is created for the
                            // first item and reused for the rest.
                            if (!trialGraphDetailByParameterCount.ContainsKey(trailGraphDetail.Key))
                            {
                                trialGraphDetailByParameterCount[trailGraphDetail.Key] = new List<TrialGraphDetailViewModel>();
                            }

                            trialGraphDetailByParameterCount[trailGraphDetail.Key].Add(lineData);
                        }
                    }


                }

                #region Load monthly performance for monthly tab

                // LoadIndicator values are read once and used as the load percentage (x position)
                // of every monthly point.
                if (this._loadPointsDetails.VesselMonthlyPerformanceData != null
                    && this._loadPointsDetails.VesselMonthlyPerformanceData.Any())
                {
                    // LoadIndicator comes from the monthly parameter enum and is not drawn itself;
                    // it only supplies the x position of monthly points.
                    paramId = EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.LoadIndicator)
                        .ToString();

                    // Materialised once; every monthly point below searches this list by month id
                    // with Single.
                    List<TrialGraphDetail> monthlyLoadValues =
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId)
                            .ToList();

                    counter = 0;
                    // Monthly maximum and compression pressure are matched by the
                    // EngineDetailsParameter ids, the same ids the trial block used.
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MaximumPressure).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.MaximumPressure).ToString();

                    // Max Graph
                    maximumPrerssureGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                {
                                    // counter runs across all points of this parameter, so each
                                    // ParameterName is unique, e.g. "Pmax0", "Pmax1", while trial
                                    // points keep the bare name; the reset before each block
                                    // restarts the suffix at 0.
                                    TrialGraphDetailViewModel tgdvm =
                                        new TrialGraphDetailViewModel(
                                            graph,
                                            this.NavigationContext)
                                            {
                                                ParameterName =
                                                    paramName + counter++
                                            };

                                    // Single requires exactly one LoadIndicator reading per
                                    // monthly performance; a month with none or with two throws
                                    // here, and because AddRange enumerates at once the exception
                                    // leaves LoadGraphDetails partway through.
                                    tgdvm.LoadPercentage = monthlyLoadValues.Single(
                                        graphDetail =>
                                        graphDetail.MonthlyPerformanceId
                                        == graph.MonthlyPerformanceId).ParameterAverageValue;

                                    // Marks the point as monthly data; trial points built above
                                    // never set this marker here.
                                    tgdvm.MonthlyPerformance =
                                        PerformanceGraphType.MonthlyPerformance.ToString();

                                    // The brush map holds only the selected months. The request
                                    // asked only for those months, so each id in the response is
                                    // expected to be a key.
                                    tgdvm.StrokeColor =
                                        this._brushTemplateByMonthlyPerformanceId[
                                            graph.MonthlyPerformanceId];

                                    // With no highlighted month every point uses its own template;
                                    // with one, that month gets the larger template and all other
                                    // months are drawn grey.
                                    tgdvm.TemplateColor = string.IsNullOrEmpty(performanceId)
                                                              ? this._linePointTemplateByMonthlyPerformanceId[
                                                                  graph.MonthlyPerformanceId]
                                                              : graph.MonthlyPerformanceId
                                                                == performanceId
                                                                  ? this.
                                                                        _linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [
                                                                            graph
                                                                                .MonthlyPerformanceId
                                                                        ]
                                                                  : "LinePointTemplateMonthlyPerformanceGray";

                                    // Returned from the Select lambda; AddRange then appends the
                                    // points in the order the response listed them.
                                    return tgdvm;
                                }));

                    counter = 0;
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.CompressionPressure).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.CompressionPressure).ToString();

                    // Compression Graph
                    maximumPrerssureGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                {
                                    TrialGraphDetailViewModel tgdvm =
                                        new TrialGraphDetailViewModel(
                                            graph,
                                            this.NavigationContext)
                                            {
                                                ParameterName =
                                                    paramName + counter++
                                            };

                                    // Same LoadIndicator lookup as in the maximum pressure block:
                                    // exactly one reading per month is required.
                                    tgdvm.LoadPercentage = monthlyLoadValues.Single(
                                        graphDetail =>
                                        graphDetail.MonthlyPerformanceId
                                        == graph.MonthlyPerformanceId).ParameterAverageValue;

                                    tgdvm.MonthlyPerformance =
                                        PerformanceGraphType.MonthlyPerformance.ToString();

                                    tgdvm.StrokeColor =
                                        this._brushTemplateByMonthlyPerformanceId[
                                            graph.MonthlyPerformanceId];

                                    tgdvm.TemplateColor = string.IsNullOrEmpty(performanceId)
                                                              ? this._linePointTemplateByMonthlyPerformanceId[
                                                                  graph.MonthlyPerformanceId]
                                                              : graph.MonthlyPerformanceId
                                                                == performanceId
                                                                  ? this.
                                                                        _linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [
                                                                            graph
                                                                                .MonthlyPerformanceId
                                                                        ]
                                                                  : "LinePointTemplateMonthlyPerformanceGray";

                                    return tgdvm;
                                }));

                    counter = 0;
                    // Monthly scavenge pressure uses the monthly enum for id and description, so
                    // its ParameterName prefix can differ from the trial points on the same chart.
                    paramId = EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.ScavAirPressure).ToString();
                    paramName = EnumsHelper.GetDescription(MonthlyPerformanceEngineParameters.ScavAirPressure).ToString();

                    // Scav Air Pressure
                    scavAirPressureGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                {
                                    TrialGraphDetailViewModel tgdvm =
                                        new TrialGraphDetailViewModel(
                                            graph,
                                            this.NavigationContext)
                                            {
                                                ParameterName =
                                                    paramName + counter++
                                            };

                                    // Exactly one LoadIndicator reading is required per month, or
                                    // Single throws and the remaining charts are not built.
                                    tgdvm.LoadPercentage = monthlyLoadValues.Single(
                                        graphDetail =>
                                        graphDetail.MonthlyPerformanceId
                                        == graph.MonthlyPerformanceId).ParameterAverageValue;

                                    tgdvm.MonthlyPerformance =
                                        PerformanceGraphType.MonthlyPerformance.ToString();

                                    tgdvm.StrokeColor =
                                        this._brushTemplateByMonthlyPerformanceId[
                                            graph.MonthlyPerformanceId];

                                    tgdvm.TemplateColor = string.IsNullOrEmpty(performanceId)
                                                              ? this._linePointTemplateByMonthlyPerformanceId[
                                                                  graph.MonthlyPerformanceId]
                                                              : graph.MonthlyPerformanceId
                                                                == performanceId
                                                                  ? this.
                                                                        _linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [
                                                                            graph
                                                                                .MonthlyPerformanceId
                                                                        ]
                                                                  : "LinePointTemplateMonthlyPerformanceGray";

                                    return tgdvm;
                                }));

                    counter = 0;
                    // Monthly MIP is matched with the EngineDetailsParameter id, unlike the
                    // monthly ids used for scavenge pressure and fuel rack.
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.MIP).ToString();
                    paramName = EnumsHelper.GetDescription(EngineDetailsParameter.MIP).ToString();

                    // MIP
                    mipGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                {
                                    TrialGraphDetailViewModel tgdvm =
                                        new TrialGraphDetailViewModel(
                                            graph,
                                            this.NavigationContext)
                                            {
                                                ParameterName = paramName + counter++
                                            };

                                    // Same single LoadIndicator lookup by month id as in the other
                                    // monthly blocks.
                                    tgdvm.LoadPercentage = monthlyLoadValues.Single(
                                        graphDetail =>
                                        graphDetail.MonthlyPerformanceId
                                        == graph.MonthlyPerformanceId).ParameterAverageValue;

                                    tgdvm.MonthlyPerformance =
                                        PerformanceGraphType.MonthlyPerformance.ToString();

                                    tgdvm.StrokeColor =
                                        this._brushTemplateByMonthlyPerformanceId[
                                            graph.MonthlyPerformanceId];

                                    tgdvm.TemplateColor = string.IsNullOrEmpty(performanceId)
                                                              ? this._linePointTemplateByMonthlyPerformanceId[
                                                                  graph.MonthlyPerformanceId]
                                                              : graph.MonthlyPerformanceId
                                                                == performanceId
                                                                  ? this.
                                                                        _linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [
                                                                            graph
                                                                                .MonthlyPerformanceId
                                                                        ]
                                                                  : "LinePointTemplateMonthlyPerformanceGray";

                                    return tgdvm;
                                }));

                    counter = 0;
                    // Monthly fuel rack average goes onto the fuel pump index chart next to the
                    // trial FuelRackAvg points.
                    paramId = EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.FuelRackAverage)
                        .ToString();
                    paramName = EnumsHelper.GetDescription(MonthlyPerformanceEngineParameters.FuelRackAverage)
                        .ToString();

                    // Fuel Rack Avg
                    fuelRackAvgGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                {
                                    TrialGraphDetailViewModel tgdvm =
                                        new TrialGraphDetailViewModel(
                                            graph,
                                            this.NavigationContext)
                                            {
                                                ParameterName =
                                                    paramName + counter++
                                            };

                                    tgdvm.LoadPercentage = monthlyLoadValues.Single(
                                        graphDetail =>
                                        graphDetail.MonthlyPerformanceId
                                        == graph.MonthlyPerformanceId).ParameterAverageValue;

                                    tgdvm.MonthlyPerformance =
                                        PerformanceGraphType.MonthlyPerformance.ToString();

                                    tgdvm.StrokeColor =
                                        this._brushTemplateByMonthlyPerformanceId[
                                            graph.MonthlyPerformanceId];

                                    tgdvm.TemplateColor = string.IsNullOrEmpty(performanceId)
                                                              ? this._linePointTemplateByMonthlyPerformanceId[
                                                                  graph.MonthlyPerformanceId]
                                                              : graph.MonthlyPerformanceId
                                                                == performanceId
                                                                  ? this.
                                                                        _linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [
                                                                            graph
                                                                                .MonthlyPerformanceId
                                                                        ]
                                                                  : "LinePointTemplateMonthlyPerformanceGray";

                                    return tgdvm;
                                }));

                    counter = 0;
                    // Monthly engine speed uses the RPMEngine key of the monthly enum and lands on
                    // the same chart as the trial EngineRPM points.
                    paramId = EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.RPMEngine).ToString();
                    paramName = EnumsHelper.GetDescription(MonthlyPerformanceEngineParameters.RPMEngine).ToString();

                    // Engine RPM
                    engineRPMGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                {
                                    TrialGraphDetailViewModel tgdvm =
                                        new TrialGraphDetailViewModel(
                                            graph,
                                            this.NavigationContext)
                                            {
                                                ParameterName =
                                                    paramName + counter++
                                            };

                                    tgdvm.LoadPercentage = monthlyLoadValues.Single(
                                        graphDetail =>
                                        graphDetail.MonthlyPerformanceId
                                        == graph.MonthlyPerformanceId).ParameterAverageValue;

                                    tgdvm.MonthlyPerformance =
                                        PerformanceGraphType.MonthlyPerformance.ToString();

                                    tgdvm.StrokeColor =
                                        this._brushTemplateByMonthlyPerformanceId[
                                            graph.MonthlyPerformanceId];

                                    tgdvm.TemplateColor = string.IsNullOrEmpty(performanceId)
                                                              ? this._linePointTemplateByMonthlyPerformanceId[
                                                                  graph.MonthlyPerformanceId]
                                                              : graph.MonthlyPerformanceId
                                                                == performanceId
                                                                  ? this.
                                                                        _linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [
                                                                            graph
                                                                                .MonthlyPerformanceId
                                                                        ]
                                                                  : "LinePointTemplateMonthlyPerformanceGray";

                                    return tgdvm;
                                }));

                    counter = 0;

                    // Specific Oil Consumption Kwh
                    paramId =
                        EnumsHelper.GetKeyValue(MonthlyPerformanceEngineParameters.SpecficCylOilConsumption)
                            .ToString();
                    // Monthly cylinder oil consumption points are drawn on the same chart as the
                    // trial fuel oil consumption points.
                    paramName =
                        EnumsHelper.GetDescription(
                            MonthlyPerformanceEngineParameters.SpecficCylOilConsumption).ToString();

                    // Appends monthly points after the trial points, in the order the response
                    // returned them.
                    specificFuelOilConsumptionGraphWrapperTPDs.AddRange(
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId)
                            .Select(
                                graph =>
                                {
                                    TrialGraphDetailViewModel tgdvm =
                                        new TrialGraphDetailViewModel(
                                            graph,
                                            this.NavigationContext)
                                            {
                                                ParameterName =
                                                    paramName + counter++
                                            };

                                    tgdvm.LoadPercentage = monthlyLoadValues.Single(
                                        graphDetail =>
                                        graphDetail.MonthlyPerformanceId
                                        == graph.MonthlyPerformanceId).ParameterAverageValue;

                                    tgdvm.MonthlyPerformance =
                                        PerformanceGraphType.MonthlyPerformance.ToString();

                                    tgdvm.StrokeColor =
                                        this._brushTemplateByMonthlyPerformanceId[
                                            graph.MonthlyPerformanceId];

                                    tgdvm.TemplateColor = string.IsNullOrEmpty(performanceId)
                                                              ? this._linePointTemplateByMonthlyPerformanceId[
                                                                  graph.MonthlyPerformanceId]
                                                              : graph.MonthlyPerformanceId
                                                                == performanceId
                                                                  ? this.
                                                                        _linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [
                                                                            graph
                                                                                .MonthlyPerformanceId
                                                                        ]
                                                                  : "LinePointTemplateMonthlyPerformanceGray";

                                    return tgdvm;
                                }));

                    // TC Inlet and Outlet

                    // Monthly Inlet
                    IEnumerable<IGrouping<string, TrialGraphDetail>> groupMonthlyPerformaceData =
                        this._loadPointsDetails.VesselMonthlyPerformanceData.GroupBy(
                            vmpd => vmpd.MonthlyPerformanceId);

                    // The monthly data is grouped by month across all parameters, so each group
                    // holds every reading of one month. The counter gives one suffix per month,
                    // shared by that month's inlet and outlet points.
                    counter = 0;
                    // Exhaust temperatures are reduced to one averaged point per month for each of
                    // inlet and outlet; both share the same counter suffix so a month's pair stays
                    // matched.
                    foreach (IGrouping<string, TrialGraphDetail> data in groupMonthlyPerformaceData)
                    {
                        if (data.Any())
                        {
                            // Used for the load lookup and the three colour maps; all readings in
                            // the group share this id.
                            string monthlyPerformanceId = data.First().MonthlyPerformanceId;

                            // The ids are set inside the loop on each pass because paramId
                            // alternates between inlet and outlet for every month.
                            paramId =
                                EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempBeforeTurbines)
                                    .ToString();
                            paramName =
                                EnumsHelper.GetDescription(
                                    EngineDetailsParameter.ExhaustGasTempBeforeTurbines).ToString();

                            // Average throws on an empty sequence, so every month in the response
                            // must carry at least one reading for this parameter.
                            decimal decimalParameterValue = data.Where(
                                detail => detail.ParameterId == paramId)
                                .Average(detail => detail.ParameterAverageValue);

                            // Get all average
                            TrialGraphDetail tgd = new TrialGraphDetail
                                                       {
                                                           ParameterName = paramName + counter,
                                                           ParameterId = paramId,
                                                           MonthlyPerformanceId =
                                                               data
                                                               .First()
                                                               .MonthlyPerformanceId,
                                                           LoadPercentage =
                                                               monthlyLoadValues.Single(
                                                                   graph =>
                                                                   graph.MonthlyPerformanceId
                                                                   == monthlyPerformanceId) .ParameterAverageValue,
                                                           ParameterAverageValue = decimalParameterValue
                                                       };

                            // Each month adds one inlet point. For example, readings of 300 and
                            // 320 for this parameter become a single point of 310, placed at the
                            // month's LoadIndicator value.
                            turboChargerInletAndOutletGraphData.Add(
                                new TrialGraphDetailViewModel(tgd, this.NavigationContext)
                                    {
                                        MonthlyPerformance =
                                            PerformanceGraphType.MonthlyPerformance.ToString(),

                                        StrokeColor =
                                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],
                                        TemplateColor = string.IsNullOrEmpty(performanceId)
                                                            ? this
                                                                  ._linePointTemplateByMonthlyPerformanceId[
                                                                      monthlyPerformanceId]
                                                            : performanceId == monthlyPerformanceId
                                                                  ? this
                                                                        ._linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [monthlyPerformanceId]
                                                                  : "LinePointTemplateMonthlyPerformanceGray"
                                    });

                            // Monthly Outlet
                            // TC Inlet and Outlet
                            paramId =
                                EnumsHelper.GetKeyValue(EngineDetailsParameter.ExhaustGasTempAfterTurbines)
                                    .ToString();
                            paramName =
                                EnumsHelper.GetDescription(
                                    EngineDetailsParameter.ExhaustGasTempAfterTurbines).ToString();

                            // The outlet average is taken from the same month group, with the same
                            // rule that the month needs at least one reading.
                            decimalParameterValue = data.Where(
                                detail => detail.ParameterId == paramId)
                                .Average(detail => detail.ParameterAverageValue);

                            // Get all average
                            tgd = new TrialGraphDetail
                                      {
                                          ParameterName = paramName + counter,
                                          ParameterId = paramId,
                                          MonthlyPerformanceId =
                                              data
                                              .First()
                                              .MonthlyPerformanceId,
                                          LoadPercentage =
                                              monthlyLoadValues.Single(
                                                  graph =>
                                                  graph.MonthlyPerformanceId
                                                  == monthlyPerformanceId)
                                              .ParameterAverageValue,
                                          ParameterAverageValue = decimalParameterValue
                                      };

                            // The outlet point is added right after its month's inlet point, with
                            // the same brush and template choice.
                            turboChargerInletAndOutletGraphData.Add(
                                new TrialGraphDetailViewModel(tgd, this.NavigationContext)
                                    {
                                        MonthlyPerformance =
                                            PerformanceGraphType.MonthlyPerformance.ToString(),

                                        StrokeColor =
                                            this._brushTemplateByMonthlyPerformanceId[monthlyPerformanceId],

                                        TemplateColor = string.IsNullOrEmpty(performanceId)
                                                            ? this
                                                                  ._linePointTemplateByMonthlyPerformanceId[
                                                                      monthlyPerformanceId]
                                                            : performanceId == monthlyPerformanceId
                                                                  ? this
                                                                        ._linePointBiggerTemplateByMonthlyPerformanceId
                                                                        [monthlyPerformanceId]
                                                                  : "LinePointTemplateMonthlyPerformanceGray"
                                    });

                            // The suffix advances once per month, after both points, so three
                            // months give suffixes 0, 1 and 2.
                            counter++;
                        }
                    }

                    // Turbocharger RPM

                    // TC 1 First item where ParamCount 1
                    paramId = EnumsHelper.GetKeyValue(EngineDetailsParameter.TurboChargerRPM)
                        .ToString();
                    // Turbocharger speed is read with the EngineDetailsParameter key for monthly
                    // data as well as trial data.
                    paramName =
                        EnumsHelper.GetDescription(EngineDetailsParameter.TurboChargerRPM).ToString();

                    // Grouped by ParameterCount, so each group's readings belong to one
                    // turbocharger number and can join that number's trial list.
                    IEnumerable<IGrouping<int, TrialGraphDetail>> grouppedMonthlyPerformaceData =
                        this._loadPointsDetails.VesselMonthlyPerformanceData.Where(
                            graphDetail => graphDetail.ParameterId == paramId).GroupBy(
                            graph => graph.ParameterCount);

                    foreach (var group in grouppedMonthlyPerformaceData)
                    {
                        // The index restarts for each turbocharger, so two groups with two months
                        // each give suffixes 10, 11, 20 and 21.
                        counter = 0;
                        foreach (TrialGraphDetail dataItem in group)
                        {
                            TrialGraphDetailViewModel tmpVM = new TrialGraphDetailViewModel(
                                dataItem,
                                this.NavigationContext);

                            // ParameterName joins turbocharger number and per-group index, e.g.
                            // turbocharger 2 with index 0 gives name + "20"; counter restarts for
                            // each turbocharger group.
                            tmpVM.ParameterName = paramName + dataItem.ParameterCount + counter++;

                            // The x position comes from the month's single LoadIndicator reading,
                            // as for the other monthly points.
                            tmpVM.LoadPercentage = monthlyLoadValues.Single(
                                graph => graph.MonthlyPerformanceId == dataItem.MonthlyPerformanceId)
                                .ParameterAverageValue;

                            tmpVM.MonthlyPerformance =
                                PerformanceGraphType.MonthlyPerformance.ToString();

                            tmpVM.StrokeColor =
                                this._brushTemplateByMonthlyPerformanceId[dataItem.MonthlyPerformanceId];

                            tmpVM.TemplateColor = string.IsNullOrEmpty(performanceId)
                                                      ? this._linePointTemplateByMonthlyPerformanceId[
                                                          dataItem.MonthlyPerformanceId]
                                                      : dataItem.MonthlyPerformanceId == performanceId
                                                            ? this
                                                                  ._linePointBiggerTemplateByMonthlyPerformanceId
                                                                  [dataItem.MonthlyPerformanceId]
                                                            : "LinePointTemplateMonthlyPerformanceGray";

                            // The point is kept only if the trial block created a list for this
                            // turbocharger number.
                            TrialGraphDetailViewModel lineData = tmpVM;

                            // Monthly turbocharger points are added only to turbocharger numbers
                            // the trial already produced; a ParameterCount the trial lacks is
                            // dropped, so the trial data decides which of the four turbocharger
                            // charts exist.
                            if (trialGraphDetailByParameterCount.ContainsKey(group.Key))
                            {
                                trialGraphDetailByParameterCount[group.Key].Add(lineData);
                            }
                        }
                    }
                }

                #endregion Load monthly performance for monthly tab

                // Only keys 1 to 4 map to a chart; any other ParameterCount is grouped but never
                // shown.
                foreach (int graphGroup in trialGraphDetailByParameterCount.Keys)
                {
                    // Each key writes to a fixed property, so the order of dictionary keys does
                    // not matter. A number absent from the data leaves its chart untouched, which
                    // after CleanUpGraphAndLegends means null.
                    switch (graphGroup)
                    {
                        case 1:
                            // All four turbocharger charts are built with tooltips hidden and
                            // lines shown, like the other charts.
                            this.TurboChargerFirst = new ComparePerformanceTrialGraphWrapper(
                                trialGraphDetailByParameterCount[graphGroup],
                                toolTipVisibility: false,
                                lineVisibility: true);
                            break;

                        case 2:
                            this.TurboChargerSecond = new ComparePerformanceTrialGraphWrapper(
                                trialGraphDetailByParameterCount[graphGroup],
                                toolTipVisibility: false,
                                lineVisibility: true);
                            break;
                        case 3:
                            this.TurboChargerThird = new ComparePerformanceTrialGraphWrapper(
                               trialGraphDetailByParameterCount[graphGroup],
                               toolTipVisibility: false,
                               lineVisibility: true);
                            break;
                        case 4:
                            this.TurboChargerFourth = new ComparePerformanceTrialGraphWrapper(
                               trialGraphDetailByParameterCount[graphGroup],
                               toolTipVisibility: false,
                               lineVisibility: true);
                            break;
                    }
                }


                // These charts are rebuilt even when the response holds no data, so the legends
                // below always find a wrapper, possibly empty.
                this.MaxAndCompPressure = new ComparePerformanceTrialGraphWrapper(
                    maximumPrerssureGraphWrapperTPDs,
                    toolTipVisibility: false,
                    lineVisibility: true);

                // Each wrapper below is replaced even if its list is empty, so the old wrapper is
                // simply dropped here rather than cleaned.
                this.ScavAirPressure = new ComparePerformanceTrialGraphWrapper(
                    scavAirPressureGraphWrapperTPDs,
                    toolTipVisibility: false,
                    lineVisibility: true);

                this.Mip = new ComparePerformanceTrialGraphWrapper(
                    mipGraphWrapperTPDs,
                    toolTipVisibility: false,
                    lineVisibility: true);

                this.FuelPumpIndex = new ComparePerformanceTrialGraphWrapper(
                    fuelRackAvgGraphWrapperTPDs,
                    toolTipVisibility: false,
                    lineVisibility: true);

                this.EngineRPM = new ComparePerformanceTrialGraphWrapper(
                    engineRPMGraphWrapperTPDs,
                    toolTipVisibility: false,
                    lineVisibility: true);

                this.SpecificFuelOilConsumptionKWH = new ComparePerformanceTrialGraphWrapper(
                    specificFuelOilConsumptionGraphWrapperTPDs,
                    toolTipVisibility: false,
                    lineVisibility: true);

                this.TurboChargerInletAndOutlet = new ComparePerformanceTrialGraphWrapper(
                    turboChargerInletAndOutletGraphData,
                    toolTipVisibility: false,
                    lineVisibility: true);
            }
        }

        #region CommandMethods

        /// <summary>
        /// Compare requires an engine, a trial and at least one ticked month.
        /// </summary>
        private bool CanComparePerformance()
        {
            // Where plus Any stops at the first ticked row. Two rows with none ticked gives false,
            // and so does an empty list.
            return this.SelectedMainEngine != null && this.SelectedTrialPerformanceDetail != null
                   && this.MonthlyPerformanceDetails != null
                   && this.MonthlyPerformanceDetails.Where(x => x.IsSelected).Any();
        }

        /// <summary>
        /// Starts a comparison: collapses the selection panel, snapshots engine and ticked months,
        /// builds the colour maps, and requests the data. The callback then lists the trial loads
        /// and highlights the first month, which draws the charts.
        /// </summary>
        private void ComparePerformance()
        {
            // The details panel is shown as present and the selection panel is collapsed before
            // the data arrives.
            this.IsPerformanceDetailsExist = true;
            this.IsPerformanceDetailsOpen = false;

            // Old charts and legends are cleaned before new data arrives, so a cancelled request
            // leaves empty charts rather than stale ones.
            this.CleanUpGraphAndLegends();

            // The engine is captured now, while the trial is captured only when the data arrives.
            this.UpdateSelectedMainEngine = this.SelectedMainEngine;
            // Assigning this builds the colour and template maps, which the graph code indexes by
            // month id; it must happen before the data request completes.
            this.SelectedMonthlyPerformanceDetails =
                new SpecialisedObservableCollection<VesselMonthlyPerformanceDateViewModel>(
                    this.MonthlyPerformanceDetails.Where(x => x.IsSelected));

            // Replacing the token cancels a request still running under the old one, for example
            // an unfinished engine load.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            // Not awaited; the command returns at once and the callback finishes the work on the
            // captured snapshot.
            var task = GetSelectedTrialMonthlyLoadPointsAsync(
                token,
                isCancelled =>
                    {
                        // A cancelled request changes nothing further: the details stay marked as
                        // existing but no chart is drawn.
                        if (!isCancelled)
                        {
                            // The numbering for load names starts at one for each comparison.
                            int counter = 0;

                            // The trial is captured only after the response, so a trial picked
                            // during the request is the one labelled with these loads.
                            this.UpdateSelectedTrial = this.SelectedTrialPerformanceDetail;
                            // Each distinct trial load becomes a numbered entry in first-seen
                            // order, e.g. loads 50, 75, 100 give "Load 1", "Load 2", "Load 3"; the
                            // load is cast to int, so a fraction is truncated.
                            this.UpdateSelectedTrial.LoadPercentageDetails =
                                this._loadPointsDetails.VesselTrialData.GroupBy(vtd => vtd.LoadPercentage).Select(
                                    keys => keys.Key).Select(
                                        vt =>
                                        new LoadPercentageDetail
                                            {
                                                LoadName = "Load " + (++counter),
                                                LoadPercentage = (int)vt
                                            }).ToList();

                            // Selecting the first month draws the graphs with that month
                            // highlighted.
                            this.SelectedMonthlyPerformance = this.SelectedMonthlyPerformanceDetails.FirstOrDefault();
                        }
                    });
        }
        /// <summary>
        /// Runs whenever a month row's tick changes and recomputes Select All from all rows. One
        /// unticked row out of three gives false, and an empty list gives true.
        /// </summary>
        private void OnMonthlyPerformanceSelectionChanged(object sender, EventArgs e)
        {
            // The backing field is set directly so the IsAllSelected setter does not run
            // SelectAllPerformance and overwrite the user's individual choices.
            this._isAllSelected = !this.MonthlyPerformanceDetails.Where(x => !x.IsSelected).Any();
            this.RaisePropertyChanged(() => this.IsAllSelected);
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Redraws for one highlighted month: charts first, then legends, then the dirty flags are
        /// cleared on this view model and on the navigation context.
        /// </summary>
        private void OnMonthlyPerformanceDetailSelected(string selectedMonthlyPerformanceId)
        {
            // Setting false then true forces a change notification even when the flag is already
            // true.
            this.IsGraphLoading = false;
            this.IsGraphLoading = true;
            // Graphs first, then legends, which take stroke colours from the newly built graphs.
            this.LoadGraphDetails(selectedMonthlyPerformanceId);
            // The legends index the brush map with the same id, so the id must belong to a
            // selected month.
            this.InitialiseLegends(selectedMonthlyPerformanceId);

            // Selecting a month only changes the view, so the screen is not marked as edited.
            this.ClearIsDirty();

            // The navigation context may be absent, and then only the local flag is cleared.
            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Ticks or unticks every month row to match IsAllSelected; with no rows it does nothing,
        /// not even rechecking Compare.
        /// </summary>
        private void SelectAllPerformance()
        {
            if (this.MonthlyPerformanceDetails != null && this.MonthlyPerformanceDetails.Any())
            {
                if (this.IsAllSelected)
                {
                    // A copy is iterated because setting IsSelected raises handlers that read this
                    // collection.
                    this.MonthlyPerformanceDetails.ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    // Each row change also runs OnMonthlyPerformanceSelectionChanged, which
                    // recomputes IsAllSelected from the rows; after the last row it matches the
                    // value set here.
                    this.MonthlyPerformanceDetails.ToList().ForEach(x => x.IsSelected = false);
                }

                // Compare is rechecked once after all rows change, as ticking or unticking
                // everything turns it on or off.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Builds the three per-month maps from SelectedMonthlyPerformanceDetails, giving each
        /// month a template or brush key by its position. It runs from that property's setter,
        /// before any chart code indexes the maps.
        /// </summary>
        private void UpdateTemplateAndColorDictionary()
        {
            int counter = -1, maxCount = -1;

            // Cycles through the template list so it wraps when more months are selected than
            // templates exist. With 3 templates the indices run 0, 1, 2, 0, 1 for five months; the
            // same colour then repeats.
            Func<int> getIndex = () =>
                {
                    // counter reaches maxCount only after an index equal to the list count would
                    // come next, so reset to -1 keeps the result within 0 to maxCount - 1.
                    if (counter == maxCount)
                    {
                        counter = -1;
                    }

                    return ++counter;
                };

            #region Line Point Map

            // counter is reset before each map so all three maps give the same month the same
            // position in their own lists.
            counter = -1;

            // Template keys come from the shared design key lists and are copied to a list so they
            // can be indexed by position.
            List<string> linePointTemplates = DesignTemplateKeys.LinePointTemplateMonthlyPerformanceKeys.ToList();

            // getIndex reads counter and maxCount when ToDictionary calls it, so both must be set
            // before each map is built; ToDictionary enumerates at once.
            maxCount = linePointTemplates.Count;

            // ToDictionary throws on a duplicate MonthlyPerformanceId, so the selected months must
            // be distinct.
            this._linePointTemplateByMonthlyPerformanceId =
                this.SelectedMonthlyPerformanceDetails.ToDictionary(
                    key => key.MonthlyPerformanceId,
                    value => linePointTemplates[getIndex()]);

            #endregion Line Point Map

            #region Brush Line Map

            counter = -1;

            // The brush keys give each month's line colour and its list entry foreground.
            List<string> foregroundBrushes = DesignTemplateKeys.CommonBrushKeys.ToList();

            maxCount = foregroundBrushes.Count;

            this._brushTemplateByMonthlyPerformanceId =
                this.SelectedMonthlyPerformanceDetails.ToDictionary(
                    key => key.MonthlyPerformanceId,
                    value => foregroundBrushes[getIndex()]);

            #endregion Brush Line Map

            #region Line Point Streched Map

            counter = -1;

            // The stretched templates give the larger point drawn for the highlighted month.
            List<string> linePointStrechTemplates = DesignTemplateKeys.LinePointStrechTemplateKeys.ToList();

            maxCount = linePointStrechTemplates.Count;

            this._linePointBiggerTemplateByMonthlyPerformanceId =
                this.SelectedMonthlyPerformanceDetails.ToDictionary(
                    key => key.MonthlyPerformanceId,
                    value => linePointStrechTemplates[getIndex()]);

            #endregion Line Point Streched Map
        }

        /// <summary>
        /// Points the shared header at the vessel and refreshes it, then hands the header to
        /// onCompleted. Busy is raised for the duration, and a cancelled refresh skips the
        /// callback.
        /// </summary>
        private async Task SetVesselHeaderDetailAsync(
            string vesselId,
            Action<VesselHeaderDetailViewModel> onCompleted)
        {
            // The header is created once and reused for later vessels; only its VesselId changes.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            this.VesselHeaderDetail.VesselId = vesselId;

            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy count is released even
            // when the refresh throws.
            this.AddIsBusy();

            try
            {
                await this.VesselHeaderDetail.RefreshDetail();

                if (onCompleted != null)
                {
                    // The callback runs inside the try, so a cancellation it raises synchronously
                    // is caught here as well.
                    onCompleted(this.VesselHeaderDetail);
                }
            }
            catch (OperationCanceledException)
            {
                // On cancellation the header callback is not invoked, so no engine load follows.
                onCompleted = null;
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs the position and engine loads together and calls the callback after both.
        /// </summary>
        private async Task SetVesselPositionAndEngineList(
            VesselHeaderDetailViewModel vesselPreview,
            System.Threading.CancellationToken token,
            Action OnCompletedCallback)
        {
            // Position and engine list are requested in parallel; the callback waits for both.
            await Task.WhenAll(
                GetVesselPositionAsync(vesselPreview, token),
                SetEngineListAsync(this._vesselId, token));

            // Both inner calls catch cancellation themselves, so the callback still runs after a
            // cancelled load and acts on whatever engine list is then present.
            if (OnCompletedCallback != null)
            {
                OnCompletedCallback();
            }
        }

        /// <summary>
        /// Requests trial and monthly data for the selected trial, engine and snapshot of months,
        /// and caches the response. The callback gets false after a non-null result and true after
        /// cancellation.
        /// </summary>
        private async Task GetSelectedTrialMonthlyLoadPointsAsync(
            System.Threading.CancellationToken token,
            Action<bool> onCompletedCallback)
        {
            try
            {
                // Trial and monthly reports use separate parameter enums, so each source is
                // requested with its own id list.
                List<string> engineParameterListForTrials = new List<string>
                                                                {
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter
                                                                    .CompressionPressure),
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter.EngineRPM),
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter
                                                                    .ExhaustGasTempAfterTurbines),
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter
                                                                    .ExhaustGasTempBeforeTurbines),
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter.FuelRackAvg),
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter.ScavAirPressure),
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter
                                                                    .SpecificFuelOilConsumptionKWH),
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter.TurboChargerRPM),
                                                                    EnumsHelper.GetKeyValue(
                                                                        EngineDetailsParameter.MaximumPressure),
                                                                    EnumsHelper.GetKeyValue(EngineDetailsParameter.MIP)
                                                                };

                List<string> engineParameterListForMonthly = new List<string>
                                                                 {
                                                                     EnumsHelper.GetKeyValue(
                                                                         MonthlyPerformanceEngineParameters
                                                                     .RPMEngine),
                                                                     EnumsHelper.GetKeyValue(
                                                                         MonthlyPerformanceEngineParameters
                                                                     .FuelRackAverage),
                                                                     EnumsHelper.GetKeyValue(
                                                                         MonthlyPerformanceEngineParameters.LoadIndicator),
                                                                     EnumsHelper.GetKeyValue(
                                                                         MonthlyPerformanceEngineParameters
                                                                     .ScavAirPressure),
                                                                     EnumsHelper.GetKeyValue(
                                                                         MonthlyPerformanceEngineParameters
                                                                     .SpecficCylOilConsumption)
                                                                 };

                // Reads SelectedTrialPerformanceDetail, SelectedMainEngine and the month snapshot.
                // Compare guarantees the first two are set, and a null would throw something other
                // than the caught cancellation.
                CompareVesPerformanceRequest request = new CompareVesPerformanceRequest
                                                           {
                                                               TrialId = this.SelectedTrialPerformanceDetail.TrialId,
                                                               EngineId =
                                                                   this.SelectedMainEngine
                                                               .VesselParticularId,
                                                               MonthlyPerformanceIds =
                                                                   this.SelectedMonthlyPerformanceDetails.Select(
                                                                       mp => mp.MonthlyPerformanceId).ToList(),
                                                               MonthlyPerfEngineParameters =
                                                                   engineParameterListForMonthly,
                                                               TrialEngineParameters = engineParameterListForTrials
                                                           };
                // Busy is added after the request is built; an exception while building it leaves
                // no busy count to release.
                this.AddIsBusy();

                // The service call is the only place here that can observe the token, and a
                // cancellation goes to the catch below.
                CompareVesPerformanceResponse result = await this.VMService.DataService.VesselServiceCoreAPI
                    .GetPerformanceDataForCompare(request, token);

                // A null result also clears any earlier cache, so a later month selection would
                // find no data.
                if (result != null)
                {
                    this._loadPointsDetails = result;
                }
                else
                {
                    this._loadPointsDetails = null;
                }

                // Busy is released before the callback, so the charts are built with the busy
                // state already lowered.
                this.RemoveIsBusy();

                // A null result does not call back, so the comparison stays unshown and no chart
                // code runs on missing data.
                if (onCompletedCallback != null && result != null) onCompletedCallback(false);
            }
            catch (OperationCanceledException)
            {
                // Busy is released on cancellation too, keeping AddIsBusy and RemoveIsBusy paired.
                this.RemoveIsBusy();

                if (onCompletedCallback != null) onCompletedCallback(true);
            }
        }

        #endregion CommandMethods

        #region Internal

        /// <summary>
        /// Fetches the selected engine's trials and monthly reports and rebuilds both lists. It
        /// preselects the first trial and subscribes each month row. Callers must have set
        /// SelectedMainEngine and the vessel id.
        /// </summary>
        private async Task LoadSideDetailOfTrialAndMonthlyAsync(System.Threading.CancellationToken token)
        {
            // Get Trial detail and monthly performance;
            VesselEnginePerformanceRequest request = new VesselEnginePerformanceRequest
                                                         {
                                                             VesselId = this._vesselId,
                                                             ComponentId = this.SelectedMainEngine.VesselParticularId,
                                                             SystemAreaId = VesselComponentKeys.Engine
                                                         };

            // Stays null when the request is cancelled, which skips every list update below.
            VesselEnginePerformanceResponse response = null;

            // The busy count is raised before the try and lowered after it, whether the request
            // finished or was cancelled.
            this.AddIsBusy();

            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselEnginePerformance(
                    request,
                    token);
            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled request leaves response null, so the lists below stay as they were.
            this.RemoveIsBusy();

            if (response != null)
            {
                // Building new row objects replaces the whole list, and with it any earlier trial
                // selection.
                this.TrialPerformanceDetails =
                    new SpecialisedObservableCollection<VesselPerformanceTrialDateViewModel>(
                        response.VesselTrials.Select(
                            vt => new VesselPerformanceTrialDateViewModel(vt, this.NavigationContext)));

                // The first trial is preselected so Compare can become available without a manual
                // pick.
                this.SelectedTrialPerformanceDetail = this.TrialPerformanceDetails.FirstOrDefault();

                // Handlers on the old month rows are detached before the list is replaced.
                this.CleanUpMonthlyDetails();

                // Built after CleanUpMonthlyDetails, so old rows are unsubscribed before new ones
                // are subscribed.
                this.MonthlyPerformanceDetails =
                    new SpecialisedObservableCollection<VesselMonthlyPerformanceDateViewModel>(
                        response.MonthlyPerformances.Select(
                            mp => new VesselMonthlyPerformanceDateViewModel(mp, this.NavigationContext)));

                // Each new row is subscribed once here; CleanUpMonthlyDetails detaches exactly
                // these handlers.
                foreach (VesselMonthlyPerformanceDateViewModel vmpdvm in this.MonthlyPerformanceDetails)
                {
                    // Each row reports its checkbox change so Select All and the Compare command
                    // stay in step.
                    vmpdvm.IsSelectedChanged += this.OnMonthlyPerformanceSelectionChanged;
                }
            }
        }

        /// <summary>
        /// Loads the vessel's engines and, when any come back, replaces MainEngineList with them
        /// sorted by name. The request is built from the _vesselId field.
        /// </summary>
        private async Task SetEngineListAsync(string vesselId, System.Threading.CancellationToken token)
        {
            // It starts as an empty list, so a cancelled request falls through the check below and
            // keeps the previous engines.
            List<VesselEngineDetail> engineList = new List<VesselEngineDetail>();
            ComponentParameterValueRequest request = new ComponentParameterValueRequest();
            request.VesselId = this._vesselId;
            request.SystemAreaId = VesselComponentKeys.Engine;
            this.AddIsBusy();
            try
            {
                engineList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSystemAreaParamDetl(
                    request,
                    token);
            }
            catch (OperationCanceledException)
            {
            }

            this.RemoveIsBusy();
            // A failed or empty lookup keeps the previous engine list.
            if (engineList != null && engineList.Any())
            {
                // A new collection is assigned before it is filled, and the filled contents appear
                // through AddRange on that same collection.
                this.MainEngineList = new SpecialisedObservableCollection<VesselEngineDetailViewModel>();

                // Engines are ordered by name so the first one chosen after loading is the first
                // alphabetically.
                this.MainEngineList.AddRange(
                    engineList.OrderBy(x => x.VesselParticularName).Select(
                        x => new VesselEngineDetailViewModel(x, this.NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Loads the side lists for the selected engine and reports completion. The callback gets
        /// true only if a cancellation escapes the inner load.
        /// </summary>
        private async Task OnMainEngineSelectedAsync(System.Threading.CancellationToken token, Action<bool> onCompletedCallback)
        {
            try
            {
                await this.LoadSideDetailOfTrialAndMonthlyAsync(token);

                if (onCompletedCallback != null) onCompletedCallback(false);
            }
            catch (OperationCanceledException)
            {
                if (onCompletedCallback != null) onCompletedCallback(true);
            }
        }

        /// <summary>
        /// Clears the old position, then asks for the vessel's current positions and keeps the one
        /// with the earliest DateOfArrival. If none is found, a placeholder built from the header's
        /// vessel id and name is used.
        /// </summary>
        private async Task GetVesselPositionAsync(VesselHeaderDetailViewModel vesselPreview, System.Threading.CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition nextPosition = null;

            // The old position is cleared first so a stale next port never shows for a new vessel.
            if (this.VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            try
            {
                // The position request runs only when the header has a vessel id; otherwise
                // nextPosition stays null and the placeholder below is used.
                if ((vesselPreview != null) && (vesselPreview.VesselDetail != null)
                    && !string.IsNullOrWhiteSpace(vesselPreview.VesselDetail.Id))
                {
                    // The request uses the header's VesselId, and OrderBy then FirstOrDefault
                    // picks the earliest arrival, or null for an empty result.
                    nextPosition =
                        (await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(
                            new[] { this.VesselHeaderDetail.VesselId },
                            token)).OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Without a known position a placeholder is built from the vessel's id and name.
            this.VesselNextPosition = nextPosition != null
                                          ? new VesselPostionViewModel(nextPosition, this.NavigationContext)
                                          : new VesselPostionViewModel(
                                              this.NavigationContext,
                                              vesselPreview.VesselDetail.Id,
                                              vesselPreview.VesselDetail.Name);
        }

        /// <summary>
        /// Releases everything this view model holds, then the base. After it runs, properties and
        /// maps are null and the compare command is rebuilt on its next read.
        /// </summary>
        public override void Cleanup()
        {
            // Graphs and selections go first, then the monthly rows with their handlers, then
            // header, position and lists.
            this.CleanUpGraphAndLegends();

            this.CleanUpSelection();

            this.CleanUpMonthlyDetails();

            // Header and position are cleaned through their own Cleanup before their references
            // are dropped.
            if (this.VesselHeaderDetail != null)
            {
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }

            if (this.VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            if (this.MainEngineList != null)
            {
                this.MainEngineList.Cleanup();
                this.MainEngineList = null;
            }

            if (this.TrialPerformanceDetails != null)
            {
                this.TrialPerformanceDetails.Cleanup();
                this.TrialPerformanceDetails = null;
            }

            // The three colour maps are cleared and nulled, so a month selection after Cleanup
            // would find no keys.
            if (this._brushTemplateByMonthlyPerformanceId != null)
            {
                this._brushTemplateByMonthlyPerformanceId.Clear();
                this._brushTemplateByMonthlyPerformanceId = null;
            }

            // The cached response is dropped; month selection has nothing to redraw until Compare
            // runs again.
            if (this._loadPointsDetails != null)
            {
                this._loadPointsDetails = null;
            }

            if (this._linePointTemplateByMonthlyPerformanceId != null)
            {
                this._linePointTemplateByMonthlyPerformanceId.Clear();
                this._linePointTemplateByMonthlyPerformanceId = null;
            }

            if (this._linePointBiggerTemplateByMonthlyPerformanceId != null)
            {
                this._linePointBiggerTemplateByMonthlyPerformanceId.Clear();
                this._linePointBiggerTemplateByMonthlyPerformanceId = null;
            }

            // Dropping the command means the next read of CompareCommand creates a new one.
            if (this._compareCommand != null)
            {
                this._compareCommand = null;
            }

            // The base cleanup runs last, after all state owned here is released.
            base.Cleanup();
        }

        /// <summary>
        /// Returns the screen to its initial state: details hidden, selection panel open, graphs,
        /// months and selections cleared.
        /// </summary>
        private void ResetDetails()
        {
            // The details flag goes false and the panel opens, putting the screen back into
            // selection mode.
            this.IsPerformanceDetailsExist = false;
            this.IsPerformanceDetailsOpen = true;

            // Clean up detail of graph and monthly performance details
            this.CleanUpGraphAndLegends();
            // Month rows are unsubscribed and removed before the selections that refer to them are
            // cleared.
            this.CleanUpMonthlyDetails();
            this.CleanUpSelection();

            // Written to the field directly so SelectAllPerformance does not run on an already
            // cleared list.
            if (this._isAllSelected)
            {
                this._isAllSelected = false;
                this.RaisePropertyChanged(() => this.IsAllSelected);
            }
        }

        /// <summary>
        /// Clears the month snapshot and the selected trial. Nulling through the properties raises
        /// their notifications, and the trial setter also rechecks Compare.
        /// </summary>
        private void CleanUpSelection()
        {
            if (this.SelectedMonthlyPerformanceDetails != null)
            {
                // Passing null to the snapshot setter skips rebuilding the colour maps, so the old
                // maps remain until the next Compare.
                this.SelectedMonthlyPerformanceDetails.Cleanup();
                this.SelectedMonthlyPerformanceDetails = null;
            }

            if (this.SelectedTrialPerformanceDetail != null)
            {
                // The selected trial is cleaned as well as unselected; it is the same object held
                // in TrialPerformanceDetails.
                this.SelectedTrialPerformanceDetail.Cleanup();
                this.SelectedTrialPerformanceDetail = null;
            }
        }

        /// <summary>
        /// Unsubscribes every month row and then empties and nulls the list, so no later tick
        /// reaches this view model.
        /// </summary>
        private void CleanUpMonthlyDetails()
        {
            if (this.MonthlyPerformanceDetails != null)
            {
                foreach (VesselMonthlyPerformanceDateViewModel vmpdvm in this.MonthlyPerformanceDetails)
                {
                    // Detaching before Clear ensures no removed row keeps a handler pointing back
                    // here.
                    vmpdvm.IsSelectedChanged -= this.OnMonthlyPerformanceSelectionChanged;
                }

                this.MonthlyPerformanceDetails.Clear();
                this.MonthlyPerformanceDetails = null;
            }
        }

        /// <summary>
        /// Legends are cleaned before graphs, the reverse of the build order, because the legends
        /// were made from the graphs' strokes.
        /// </summary>
        private void CleanUpGraphAndLegends()
        {
            this.CleanUpLegendDetails();
            this.CleanUpGraphDetails();
        }

        /// <summary>
        /// Each legend is cleaned and nulled, so the view shows no legend until InitialiseLegends
        /// runs again.
        /// </summary>
        private void CleanUpLegendDetails()
        {
            if (this.EngineRPMLegend != null)
            {
                this.EngineRPMLegend.Cleanup();
                this.EngineRPMLegend = null;
            }

            if (this.MaxAndCompPressureLegend != null)
            {
                this.MaxAndCompPressureLegend.Cleanup();
                this.MaxAndCompPressureLegend = null;
            }

            if (this.FuelPumpIndexLegend != null)
            {
                this.FuelPumpIndexLegend.Cleanup();
                this.FuelPumpIndexLegend = null;
            }

            if (this.MipLegend != null)
            {
                this.MipLegend.Cleanup();
                this.MipLegend = null;
            }

            if (this.ScavAirPressureLegend != null)
            {
                this.ScavAirPressureLegend.Cleanup();
                this.ScavAirPressureLegend = null;
            }

            if (this.SpecificFuelOilConsumptionLegend != null)
            {
                this.SpecificFuelOilConsumptionLegend.Cleanup();
                this.SpecificFuelOilConsumptionLegend = null;
            }

            if (this.TurboChargerInletAndOutletLegend != null)
            {
                this.TurboChargerInletAndOutletLegend.Cleanup();
                this.TurboChargerInletAndOutletLegend = null;
            }

            if (this.TurboChargerRPMLegend != null)
            {
                this.TurboChargerRPMLegend.Cleanup();
                this.TurboChargerRPMLegend = null;
            }
        }

        /// <summary>
        /// Every chart wrapper, including the four turbocharger charts and the inlet and outlet
        /// charts, is cleaned and nulled. A chart the next data does not produce therefore stays
        /// empty.
        /// </summary>
        private void CleanUpGraphDetails()
        {
            if (this.FuelPumpIndex != null)
            {
                this.FuelPumpIndex.Cleanup();
                this.FuelPumpIndex = null;
            }

            if (this.ScavAirPressure != null)
            {
                this.ScavAirPressure.Cleanup();
                this.ScavAirPressure = null;
            }

            if (this.EngineRPM != null)
            {
                this.EngineRPM.Cleanup();
                this.EngineRPM = null;
            }

            if (this.SpecificFuelOilConsumptionKWH != null)
            {
                this.SpecificFuelOilConsumptionKWH.Cleanup();
                this.SpecificFuelOilConsumptionKWH = null;
            }

            if (this.MaxAndCompPressure != null)
            {
                this.MaxAndCompPressure.Cleanup();
                this.MaxAndCompPressure = null;
            }

            if (this.TurboChargerInletAndOutlet != null)
            {
                this.TurboChargerInletAndOutlet.Cleanup();
                this.TurboChargerInletAndOutlet = null;
            }

            if (this.TcInlet != null)
            {
                this.TcInlet.Cleanup();
                this.TcInlet = null;
            }

            if (this.TcOutlet != null)
            {
                this.TcOutlet.Cleanup();
                this.TcOutlet = null;
            }

            if (this.Mip != null)
            {
                this.Mip.Cleanup();
                this.Mip = null;
            }

            if (this.TurboChargerFirst != null)
            {
                this.TurboChargerFirst.Cleanup();
                this.TurboChargerFirst = null;
            }

            if (this.TurboChargerSecond != null)
            {
                this.TurboChargerSecond.Cleanup();
                this.TurboChargerSecond = null;
            }

            if (this.TurboChargerThird != null)
            {
                this.TurboChargerThird.Cleanup();
                this.TurboChargerThird = null;
            }

            if (this.TurboChargerFourth != null)
            {
                this.TurboChargerFourth.Cleanup();
                this.TurboChargerFourth = null;
            }
        }

        #endregion Internal

        #endregion Methods:Private
    }
}
