/*
 * Builds the chart series and legend rows for a performance-curve tab, one per engine parameter of
 * a performance trial. The rows in TrialGraphDetails are filtered by parameter key into
 * TrialGraphWrapper objects. Maximum and compression pressure are also merged into one combined
 * graph, and the exhaust temperatures before and after the turbines into another. Picking a
 * different main engine triggers Refresh. Refresh releases every current wrapper and the detail
 * list, then rebuilds the parameter list and the graphs only when the engine carries an entity.
 * The legend collections are created once in the constructor and refilled in place by each
 * rebuild.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.Report
{
    public class PerformanceCurveTabViewModel : TabItemViewModel
    {
        #region field

        /// <summary>
        /// Single-parameter graphs. SetPreviousPerformanceGraphDetails assigns each one only when
        /// rows for its parameter exist, and CleanUpGraphDetails cleans each up and sets it back to
        /// null.
        /// </summary>
        private TrialGraphWrapper _fuelPumpIndex;
        private TrialGraphWrapper _scavAirPressure;
        private TrialGraphWrapper _engineRpm;
        private TrialGraphWrapper _specificFuelOilConsumption;
        private TrialGraphWrapper _turboChargerRPM;
        private TrialGraphWrapper _maxPressure;
        private TrialGraphWrapper _compPressure;
        /// <summary>
        /// Holds the rows of both MaxPressure and CompPressure in one wrapper. It is built even
        /// when neither parameter has rows, and then it wraps an empty list.
        /// </summary>
        private TrialGraphWrapper _maxAndCompPressure;
        /// <summary>
        /// Holds the rows of both TcInlet and TcOutlet in one wrapper, built on the same terms as
        /// MaxAndCompPressure.
        /// </summary>
        private TrialGraphWrapper _turboChargerInletAndOutlet;
        private TrialGraphWrapper _tcInlet;
        private TrialGraphWrapper _tcOutlet;
        private TrialGraphWrapper _mip;

        /// <summary>
        /// Trial key copied from the entity in the constructor. It stays null when the constructor
        /// receives no entity.
        /// </summary>
        private string _trialId;
        private VesselPerformanceTrialDetail _entity;

        /// <summary>
        /// Released by Cleanup, which cleans its items, empties it and cleans the collection itself
        /// before dropping it.
        /// </summary>
        private EngineDetailsLoadPointWrapperCollection _enginePerformanceDetail;

        private List<MainEngineListWrapper> _mainEngineList;

        private MainEngineListWrapper _selectedMainEngine;

        /// <summary>
        /// Rows for every parameter of the trial. The builder picks rows by ParameterId, and
        /// CleanUpGraphDetails empties the list and sets it to null.
        /// </summary>
        private List<TrialGraphDetailViewModel> _trialGraphDetails;

        /// <summary>
        /// The ten parameters this tab charts. The list is recreated on each Refresh that has a
        /// selected engine, and released in Cleanup.
        /// </summary>
        private List<EngineDetailsParameter> _engineParameterEnumList;

        /// <summary>
        /// Legend rows, one collection per displayed graph. They are created only by
        /// InitializeLegedsData, so a collection set to null is not recreated for the life of this
        /// view model.
        /// </summary>
        private SpecialisedObservableCollection<LegendDetailsViewModel> _engineRpmLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _maxAndCompPressureLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _fuelPumpIndexLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _mipLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _scavAirPressureLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _specificFuelOilConsumptionLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _turboChargerInletAndOutletLegend;

        private SpecialisedObservableCollection<LegendDetailsViewModel> _turboChargerRPMLegend;

        #endregion

        #region property

        public TrialGraphWrapper FuelPumpIndex
        {
            get { return _fuelPumpIndex; }
            set { Set(() => FuelPumpIndex, ref _fuelPumpIndex, value); }
        }

        public TrialGraphWrapper ScavAirPressure
        {
            get { return _scavAirPressure; }
            set { Set(() => ScavAirPressure, ref _scavAirPressure, value); }
        }

        public TrialGraphWrapper EngineRpm
        {
            get { return _engineRpm; }
            set { Set(() => EngineRpm, ref _engineRpm, value); }
        }

        public TrialGraphWrapper SpecificFuelOilConsumption
        {
            get { return _specificFuelOilConsumption; }
            set { Set(() => SpecificFuelOilConsumption, ref _specificFuelOilConsumption, value); }
        }

        public TrialGraphWrapper TurboChargerRPM
        {
            get { return _turboChargerRPM; }
            set { Set(() => TurboChargerRPM, ref _turboChargerRPM, value); }
        }

        public TrialGraphWrapper MaxPressure
        {
            get { return _maxPressure; }
            set { Set(() => MaxPressure, ref _maxPressure, value); }
        }

        public TrialGraphWrapper CompPressure
        {
            get { return _compPressure; }
            set { Set(() => CompPressure, ref _compPressure, value); }
        }

        public TrialGraphWrapper MaxAndCompPressure
        {
            get { return _maxAndCompPressure; }
            set { Set(() => MaxAndCompPressure, ref _maxAndCompPressure, value); }
        }

        public TrialGraphWrapper TurboChargerInletAndOutlet
        {
            get { return _turboChargerInletAndOutlet; }
            set { Set(() => TurboChargerInletAndOutlet, ref _turboChargerInletAndOutlet, value); }
        }

        public TrialGraphWrapper TcInlet
        {
            get { return _tcInlet; }
            set { Set(() => TcInlet, ref _tcInlet, value); }
        }

        public TrialGraphWrapper TcOutlet
        {
            get { return _tcOutlet; }
            set { Set(() => TcOutlet, ref _tcOutlet, value); }
        }

        public TrialGraphWrapper Mip
        {
            get { return _mip; }
            set { Set(() => Mip, ref _mip, value); }
        }

        public VesselPerformanceTrialDetail Entity
        {
            get { return _entity; }
            set { Set(() => Entity, ref _entity, value); }
        }

        public EngineDetailsLoadPointWrapperCollection EnginePerformanceDetail
        {
            get { return _enginePerformanceDetail; }
            set { Set(() => EnginePerformanceDetail, ref _enginePerformanceDetail, value); }
        }

        public List<MainEngineListWrapper> MainEngineList
        {
            get { return _mainEngineList; }
            set { Set(() => MainEngineList, ref _mainEngineList, value); }
        }

        public MainEngineListWrapper SelectedMainEngine
        {
            get { return _selectedMainEngine; }
            set
            {
                // Refresh runs only when Set reports that the value changed, so assigning the same
                // engine again does not rebuild anything. Assigning null, as Cleanup does, still
                // counts as a change and runs Refresh.
                if (Set(() => SelectedMainEngine, ref _selectedMainEngine, value))
                {
                    Refresh(Parameter);
                }
            }
        }

        public List<TrialGraphDetailViewModel> TrialGraphDetails
        {
            get { return _trialGraphDetails; }
            set { Set(() => TrialGraphDetails, ref _trialGraphDetails, value); }
        }

        public List<EngineDetailsParameter> EngineParameterEnumList
        {
            get { return _engineParameterEnumList; }
            set { Set(() => EngineParameterEnumList, ref _engineParameterEnumList, value); }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> EngineRpmLegend
        {
            get { return _engineRpmLegend; }
            set { Set(() => EngineRpmLegend, ref _engineRpmLegend, value); }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> MaxAndCompPressureLegend
        {
            get { return _maxAndCompPressureLegend; }
            set { Set(() => MaxAndCompPressureLegend, ref _maxAndCompPressureLegend, value); }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> FuelPumpIndexLegend
        {
            get { return _fuelPumpIndexLegend; }
            set { Set(() => FuelPumpIndexLegend, ref _fuelPumpIndexLegend, value); }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> MipLegend
        {
            get { return _mipLegend; }
            set { Set(() => MipLegend, ref _mipLegend, value); }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> ScavAirPressureLegend
        {
            get { return _scavAirPressureLegend; }
            set { Set(() => ScavAirPressureLegend, ref _scavAirPressureLegend, value); }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> SpecificFuelOilConsumptionLegend
        {
            get { return _specificFuelOilConsumptionLegend; }
            set { Set(() => SpecificFuelOilConsumptionLegend, ref _specificFuelOilConsumptionLegend, value); }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> TurboChargerInletAndOutletLegend
        {
            get { return _turboChargerInletAndOutletLegend; }
            set { Set(() => TurboChargerInletAndOutletLegend, ref _turboChargerInletAndOutletLegend, value); }
        }

        public SpecialisedObservableCollection<LegendDetailsViewModel> TurboChargerRPMLegend
        {
            get { return _turboChargerRPMLegend; }
            set { Set(() => TurboChargerRPMLegend, ref _turboChargerRPMLegend, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The legends are created first so the builder's null checks on them pass. With a null
        /// entity, Entity and _trialId stay unset, and the rest of the tab still works from the
        /// engine selection.
        /// </summary>
        public PerformanceCurveTabViewModel(VesselPerformanceTrialDetail entity, INavigationContext context)
            : base(context, "Performance Curve", true)
        {
            InitializeLegedsData();
            if (entity != null)
            {                
                Entity = entity;
                _trialId = Entity.VesselPerformanceTrialId;
            }
        }

        #endregion

        #region ViewInitilization

        /// <summary>
        /// Only the constructor calls this, which is why TurboChargerRPMLegend stays null once the
        /// builder has set it to null.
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
        /// Does nothing when TrialGraphDetails is null or empty. Otherwise each parameter's rows
        /// are picked by comparing ParameterId with the enum's key value. A wrapper and its legend
        /// are created only for parameters that have rows. A parameter without rows leaves its
        /// property as it was, which is null right after CleanUpGraphDetails.
        /// </summary>
        private void SetPreviousPerformanceGraphDetails()
        {
            if (TrialGraphDetails != null && TrialGraphDetails.Any())
            {
                // Single-series graphs are built with the flags (false, true). Each legend is
                // cleared and given one yellow entry titled with the parameter's description.
                var graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.FuelRackAvg.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    FuelPumpIndex = new TrialGraphWrapper(graphdetailList, false, true);
                    if (FuelPumpIndex != null && FuelPumpIndexLegend != null)
                    {
                        FuelPumpIndexLegend.Clear();
                        FuelPumpIndexLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.FuelRackAvg.GetDescription(), BrushColorName = KPI.Yellow });
                    }
                }
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.ScavAirPressure.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    ScavAirPressure = new TrialGraphWrapper(graphdetailList, false, true);
                    if (ScavAirPressure != null && ScavAirPressureLegend != null)
                    {
                        ScavAirPressureLegend.Clear();
                        ScavAirPressureLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.ScavAirPressure.GetDescription(), BrushColorName = KPI.Yellow });
                    }
                }
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.EngineRPM.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    EngineRpm = new TrialGraphWrapper(graphdetailList, false, true);
                    if (EngineRpmLegend != null)
                    {
                        EngineRpmLegend.Clear();
                        EngineRpmLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.EngineRPM.GetDescription(), BrushColorName = KPI.Yellow });
                    }
                }
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.SpecificFuelOilConsumptionKWH.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    SpecificFuelOilConsumption = new TrialGraphWrapper(graphdetailList, false, true);
                    if (SpecificFuelOilConsumption != null && SpecificFuelOilConsumptionLegend != null)
                    {
                        SpecificFuelOilConsumptionLegend.Clear();
                        SpecificFuelOilConsumptionLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.SpecificFuelOilConsumptionKWH.GetDescription(), BrushColorName = KPI.Yellow });
                    }
                }
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.TurboChargerRPM.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    // Turbocharger RPM is the only graph built with the flags (true, false). Its
                    // legend is sized from the wrapper's GraphPlotDetailsList, not from the number
                    // of rows.
                    TurboChargerRPM = new TrialGraphWrapper(graphdetailList, true, false);
                    if (TurboChargerRPM != null)
                    {
                        // Fixed entries, each turbocharger with its own colour, listed in the
                        // order they are handed out.
                        var turboChargerRPMLegendData = new List<LegendDetailsViewModel>();
                        turboChargerRPMLegendData.Add(new LegendDetailsViewModel { LegendItemTitle = "TC 1", BrushColorName = KPI.Yellow });
                        turboChargerRPMLegendData.Add(new LegendDetailsViewModel { LegendItemTitle = "TC 2", BrushColorName = KPI.Orange });
                        turboChargerRPMLegendData.Add(new LegendDetailsViewModel { LegendItemTitle = "TC 3", BrushColorName = KPI.Magenta });
                        turboChargerRPMLegendData.Add(new LegendDetailsViewModel { LegendItemTitle = "TC 4", BrushColorName = KPI.Brown });
                        if (TurboChargerRPM != null && TurboChargerRPMLegend != null)
                        {
                            TurboChargerRPMLegend.Clear();
                            if (TurboChargerRPM != null && TurboChargerRPM.GraphPlotDetailsList != null && TurboChargerRPM.GraphPlotDetailsList.Any())
                            {
                                // Adds one legend entry per plotted series, capped at the four
                                // prepared entries. For example, three series give TC 1 to TC 3 in
                                // yellow, orange and magenta, and six series still give only TC 1
                                // to TC 4.
                                for (int i = 0; i < TurboChargerRPM.GraphPlotDetailsList.Count(); i++)
                                {
                                    if (i < turboChargerRPMLegendData.Count())
                                    {
                                        TurboChargerRPMLegend.Add(turboChargerRPMLegendData[i]);
                                    }
                                }
                            }
                            else
                            {
                                // With no plotted series, the legend is set to null rather than
                                // left empty. Later rebuilds then skip this legend through the
                                // null check above, because nothing but the constructor creates
                                // it.
                                if (TurboChargerRPMLegend != null)
                                {
                                    TurboChargerRPMLegend.Clear();
                                    TurboChargerRPMLegend = null;
                                }
                            }
                        }
                    }
                }
                // Collects the maximum-pressure rows first and then the compression-pressure rows,
                // so the combined graph holds both series.
                var graphDetail = new List<TrialGraphDetailViewModel>();
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.MaximumPressure.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    MaxPressure = new TrialGraphWrapper(graphdetailList);
                    graphDetail.AddRange(graphdetailList);
                }
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.CompressionPressure.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    CompPressure = new TrialGraphWrapper(graphdetailList);
                    graphDetail.AddRange(graphdetailList);
                }
                // Created whenever TrialGraphDetails has rows, even if neither pressure parameter
                // matched. The legend lists maximum pressure in yellow and compression pressure in
                // orange, the same order in which the rows were appended.
                MaxAndCompPressure = new TrialGraphWrapper(graphDetail, false, true) { LegendTitle = "Max. & Compression Pressure" };
                if (MaxAndCompPressureLegend != null)
                {
                    MaxAndCompPressureLegend.Clear();
                    MaxAndCompPressureLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.MaximumPressure.GetDescription(), BrushColorName = KPI.Yellow });
                    MaxAndCompPressureLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.CompressionPressure.GetDescription(), BrushColorName = KPI.Orange });
                }
                // Same merge as the pressures: rows before the turbines (TcInlet) first, then rows
                // after them (TcOutlet).
                var tempDetail = new List<TrialGraphDetailViewModel>();
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.ExhaustGasTempBeforeTurbines.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    TcInlet = new TrialGraphWrapper(graphdetailList);
                    tempDetail.AddRange(graphdetailList);
                }
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.ExhaustGasTempAfterTurbines.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    TcOutlet = new TrialGraphWrapper(graphdetailList);
                    tempDetail.AddRange(graphdetailList);
                }
                // Built unconditionally, like MaxAndCompPressure. Its two legend entries are
                // always added, yellow for before the turbines and orange for after, whether or
                // not both sets of rows exist.
                TurboChargerInletAndOutlet = new TrialGraphWrapper(tempDetail, false, true) { LegendTitle = "Turbo Charger Inlet & Outlet" };
                if (TurboChargerInletAndOutlet != null && TurboChargerInletAndOutletLegend != null)
                {
                    TurboChargerInletAndOutletLegend.Clear();
                    TurboChargerInletAndOutletLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.ExhaustGasTempBeforeTurbines.GetDescription(), BrushColorName = KPI.Yellow });
                    TurboChargerInletAndOutletLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.ExhaustGasTempAfterTurbines.GetDescription(), BrushColorName = KPI.Orange });
                }
                // Mean indicated pressure is handled like the other single-series graphs: flags
                // (false, true) and one yellow legend entry.
                graphdetailList = TrialGraphDetails.Where(x => x.ParameterId == EngineDetailsParameter.MIP.GetKeyValue()).ToList();
                if (graphdetailList != null && graphdetailList.Any())
                {
                    Mip = new TrialGraphWrapper(graphdetailList, false, true);
                    if (Mip != null && MipLegend != null)
                    {
                        MipLegend.Clear();
                        MipLegend.Add(new LegendDetailsViewModel { LegendItemTitle = EngineDetailsParameter.MIP.GetDescription(), BrushColorName = KPI.Yellow });
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the list with a new instance on every call, so repeated refreshes never
        /// accumulate duplicates. In this list the after-turbines temperature comes before the
        /// before-turbines one, while the builder processes them the other way round.
        /// </summary>
        private void GetEngineParameterList()
        {
            EngineParameterEnumList = new List<EngineDetailsParameter>();
            EngineParameterEnumList.Add(EngineDetailsParameter.FuelRackAvg);
            EngineParameterEnumList.Add(EngineDetailsParameter.ScavAirPressure);
            EngineParameterEnumList.Add(EngineDetailsParameter.EngineRPM);
            EngineParameterEnumList.Add(EngineDetailsParameter.SpecificFuelOilConsumptionKWH);
            EngineParameterEnumList.Add(EngineDetailsParameter.TurboChargerRPM);
            EngineParameterEnumList.Add(EngineDetailsParameter.MaximumPressure);
            EngineParameterEnumList.Add(EngineDetailsParameter.CompressionPressure);
            EngineParameterEnumList.Add(EngineDetailsParameter.ExhaustGasTempAfterTurbines);
            EngineParameterEnumList.Add(EngineDetailsParameter.ExhaustGasTempBeforeTurbines);
            EngineParameterEnumList.Add(EngineDetailsParameter.MIP);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clearing first ensures that graphs from the previously selected engine never survive a
        /// change of engine. The rebuild runs only when an engine with an entity is selected, and
        /// the builder then acts only on rows present in TrialGraphDetails.
        /// </summary>
        public override void Refresh(object parameter)
        {
            CleanUpGraphDetails();
            if (SelectedMainEngine != null && SelectedMainEngine.Entity != null)
            {
                GetEngineParameterList();
                SetPreviousPerformanceGraphDetails();
            }
        }

        /// <summary>
        /// Graph wrappers are released first, then the lists and the engine selection, and the base
        /// class last.
        /// </summary>
        public override void Cleanup()
        {
            CleanUpGraphDetails();
            if (EngineParameterEnumList != null)
            {
                EngineParameterEnumList.Clear();
                EngineParameterEnumList = null;
            }
            if (Entity != null)
            {
                Entity = null;
            }
            if (MainEngineList != null)
            {
                MainEngineList.Clear();
                MainEngineList = null;
            }
            // The engine cleans itself up before the reference is dropped. Assigning null goes
            // through the setter and calls Refresh again, and with no engine selected that Refresh
            // only reruns CleanUpGraphDetails, which finds nothing left to release.
            if (SelectedMainEngine != null)
            {
                SelectedMainEngine.Cleanup();
                SelectedMainEngine = null;
            }
            // Items are cleaned up before the collection is emptied, because after Clear they
            // would no longer be reachable. The collection's own Cleanup follows.
            if (EnginePerformanceDetail != null)
            {
                EnginePerformanceDetail.CleanupItems();
                EnginePerformanceDetail.Clear();
                EnginePerformanceDetail.Cleanup();
                EnginePerformanceDetail = null;
            }
            // Runs after every member of this class has been released.
            base.Cleanup();
        }

        /// <summary>
        /// Each wrapper cleans itself up before its property is set to null, while it is still
        /// reachable. Assigning through the properties, not the fields, routes every change through
        /// Set. Legend collections are not touched here and keep their entries until the builder
        /// refills them.
        /// </summary>
        private void CleanUpGraphDetails()
        {
            if (FuelPumpIndex != null)
            {
                FuelPumpIndex.Cleanup();
                FuelPumpIndex = null;
            }

            // The list is emptied in place before the reference is dropped, so any other holder of
            // the same list instance sees it empty too.
            if (TrialGraphDetails != null)
            {
                TrialGraphDetails.Clear();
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
