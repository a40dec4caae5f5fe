/*
 * Filters hazardous-occurrence reports and builds per-category chart counts for a maximised
 * dashboard tile. Refresh turns the navigation parameter's tab and filter indices into eight
 * filter flags. GetData then calls the dashboard service, but only when the selected filter id has
 * changed or nothing has loaded yet. GetHazOcs filters the cached report list into HazOcsDetails
 * and builds chart rows into HazOcsVesselData. When a flag changes later, only the cached data is
 * filtered again. The _refreshing flag stops Refresh's own flag assignments from starting that
 * work early. A selected report row can be opened through NavigateIncidentReportingCommand.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;

using Contracts.Custom;
using Contracts.Enums;
using Contracts.Enums.HazOcs;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using SharedEnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc
{
    public class HazardousOccurrencesMaxViewModel : TileViewModel
    {
        /// <summary>
        /// Set on each GetHazOcs run: false only when the query parameter type is a single vessel.
        /// </summary>
        private bool _isAllVessels = true;

        /// <summary>
        /// Summary rows, one per chart label, loaded by GetData only when the navigation type is
        /// not a single vessel. PopulateChart reads them.
        /// </summary>
        private List<IncidentDashboardSummary> _incidents;
        /// <summary>
        /// All four type flags and the new, open and closed flags start true; the mobile
        /// observation flag starts false. Refresh overwrites all eight before any data is loaded.
        /// </summary>
        private bool _isNewChecked = true;
        private bool _isOpenChecked = true;
        private bool _isClosedChecked = true;
        private bool _isUnsafeActsChecked = true;
        private bool _isNearMissChecked = true;
        private bool _isAccidentChecked = true;
        private bool _isIncidentChecked = true;
        private DashboardContentParameters _navParameter;
        /// <summary>
        /// Together with _selectedVesselId, this decides whether GetData must call the service
        /// again or can reuse _hazOcsReport.
        /// </summary>
        public bool _isInitialised { get; set; }
        private string _selectedVesselId;
        /// <summary>
        /// True from the start of Refresh to its end, including across its awaits. While it is
        /// true, CheckChanged ignores changes to the filter flags.
        /// </summary>
        private bool _refreshing;

        private List<HazOcsCategoryDetail> _hazOcsVesselData;

        /// <summary>
        /// The full, unfiltered report list returned by the service. GetHazOcsReports filters a
        /// copy of it on every run and never changes the list itself.
        /// </summary>
        public List<HazOcsReport> _hazOcsReport { get; set; }

        private SpecialisedObservableCollection<HazOcsReport> _hazOcsDetails;
        private HazOcsReport _selectedReportItem;
        /// <summary>
        /// Chart axis step, computed from the busiest vessel's report count and never lower than 1.
        /// </summary>
        private int _chartInterval;
        private bool _isMobileObservationChecked;

        public bool IsAllVessels
        {
            get
            {
                return _isAllVessels;
            }
            set
            {
                Set(() => IsAllVessels, ref _isAllVessels, value);
            }
        }

        public List<HazOcsCategoryDetail> HazOcsVesselData
        {
            get
            {
                return _hazOcsVesselData;
            }
            set
            {
                Set(() => HazOcsVesselData, ref _hazOcsVesselData, value);
            }
        }

        public SpecialisedObservableCollection<HazOcsReport> HazOcsDetails
        {
            get { return _hazOcsDetails; }
            set { Set(() => HazOcsDetails, ref _hazOcsDetails, value); }
        }

        public HazOcsReport SelectedReportItem
        {
            get { return _selectedReportItem; }
            set { Set(() => SelectedReportItem, ref _selectedReportItem, value); }
        }

        public int ChartInterval
        {
            get { return _chartInterval; }
            set { Set(() => ChartInterval, ref _chartInterval, value); }
        }

        public bool IsNewChecked
        {
            get
            {
                return _isNewChecked;
            }
            set
            {
                Set(() => IsNewChecked, ref _isNewChecked, value);
            }
        }

        public bool IsOpenChecked
        {
            get
            {
                return _isOpenChecked;
            }
            set
            {
                Set(() => IsOpenChecked, ref _isOpenChecked, value);
            }
        }

        public bool IsClosedChecked
        {
            get
            {
                return _isClosedChecked;
            }
            set
            {
                Set(() => IsClosedChecked, ref _isClosedChecked, value);
            }
        }

        public bool IsMobileObservationChecked
        {
            get
            {
                return _isMobileObservationChecked;
            }
            set
            {
                Set(() => IsMobileObservationChecked, ref _isMobileObservationChecked, value);
            }
        }

        public bool IsUnsafeActsChecked
        {
            get
            {
                return _isUnsafeActsChecked;
            }
            set
            {
                Set(() => IsUnsafeActsChecked, ref _isUnsafeActsChecked, value);
            }
        }

        public bool IsNearMissChecked
        {
            get
            {
                return _isNearMissChecked;
            }
            set
            {
                Set(() => IsNearMissChecked, ref _isNearMissChecked, value);
            }
        }

        public bool IsAccidentChecked
        {
            get
            {
                return _isAccidentChecked;
            }
            set
            {
                Set(() => IsAccidentChecked, ref _isAccidentChecked, value);
            }
        }

        public bool IsIncidentChecked
        {
            get
            {
                return _isIncidentChecked;
            }
            set
            {
                Set(() => IsIncidentChecked, ref _isIncidentChecked, value);
            }
        }

        private RelayCommand _navigateIncidentReportingCommand;
        public RelayCommand NavigateIncidentReportingCommand
        {
            get
            {
                // Created lazily on first access. Cleanup sets the field to null, so a later
                // access builds a new command.
                return _navigateIncidentReportingCommand
                  ?? (_navigateIncidentReportingCommand = new RelayCommand(NavigateIncidentReport));
            }
        }

        /// <summary>
        /// The view key passed here must match the one Refresh checks, or Refresh loads nothing.
        /// The handler is attached only at run time, not in the designer.
        /// </summary>
        public HazardousOccurrencesMaxViewModel(IEventAggregator eventAggregator)
              : base(eventAggregator, "MarineSuperintendentHazardousOccurencesMaxView", true)
        {
            if (!IsInDesignMode)
            {
                PropertyChanged += HazardousOccurrencesMaxViewModel_PropertyChanged;
            }
        }

        private void HazardousOccurrencesMaxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each of the eight filter flags leads to the same reload. Other property names, such
            // as ChartInterval or HazOcsDetails, are ignored, so setting results here does not
            // start a loop.
            switch (e.PropertyName)
            {
                case "IsNewChecked":
                    CheckChanged();
                    break;

                case "IsOpenChecked":
                    CheckChanged();
                    break;

                case "IsClosedChecked":
                    CheckChanged();
                    break;

                case "IsMobileObservationChecked":
                    CheckChanged();
                    break;

                case "IsUnsafeActsChecked":
                    CheckChanged();
                    break;

                case "IsNearMissChecked":
                    CheckChanged();
                    break;

                case "IsAccidentChecked":
                    CheckChanged();
                    break;

                case "IsIncidentChecked":
                    CheckChanged();
                    break;
            }
        }

        private void CheckChanged()
        {
            // Refresh assigns all eight flags in a row. Without this guard, each assignment would
            // re-filter before GetData had loaded fresh data.
            if (!_refreshing)
            {
                // After a manual toggle, the flags no longer match the single tab or filter index
                // that Refresh mapped them from, so both indices are cleared.
                ResetTabFilter();
                GetHazOcs();
            }
        }

        private void ResetTabFilter()
        {
            TabIndex = null;
            FilterIndex = null;
        }

        /// <summary>
        /// Runs the report filtering and then the chart build, with the busy indicator on. Any
        /// exception from either step is caught, and the indicator is still removed in finally.
        /// Neither step calls the service; both work on the data GetData cached.
        /// </summary>
        private async Task GetHazOcs()
        {
            IsAllVessels = ParameterType != QueryParameterType.Vessel; //for All and Company is the same query
            AddIsBusy();
            try
            {
                await GetHazOcsReports();
                await PopulateChart();
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetHazOcsReports()
        {
            // Cleared first. If no reports have been cached, the method returns early and the grid
            // stays empty.
            HazOcsDetails = null;

            // These two lists are used only by the mobile-observation branch below.
            var status = new List<string>() { HazOccStatus.New.GetKeyValue(), HazOccStatus.Open.GetKeyValue() };
            var sourceTypes = new List<string>() { ApplicationType.Vessel.GetKeyValue(), ApplicationType.Vmanager.GetKeyValue(), ApplicationType.Client.GetKeyValue() };

            var result = _hazOcsReport;
            if (result == null) return;

            // Once closed reports are excluded, the date rules below act on the remaining new and
            // open reports.
            if (!IsClosedChecked) result = result.Where(x => x.CloseDate == null).ToList();

            // New-only view (TabIndex 0): keeps reports with an incident date within the last 30
            // days. Closed reports are already gone because IsClosedChecked is false.
            if (IsNewChecked && !IsOpenChecked) result = result.Where(x => x.IncidentDate > DateTime.Today.AddDays(-30)).ToList();

            // Closed-only view (TabIndex 2): keeps reports closed within the last 30 days. A null
            // CloseDate compares as false, so reports that are still open drop out as well.
            if (!IsNewChecked && !IsOpenChecked && !IsMobileObservationChecked) result = result.Where(x => x.CloseDate > DateTime.Today.AddDays(-30)).ToList();

            // Mobile-only view (TabIndex 3): keeps reports from the last 30 days whose
            // ApplicationId is one of the three source types and whose status is new or open.
            if (IsMobileObservationChecked && !IsNewChecked && !IsOpenChecked) result = result.Where(x => x.IncidentDate > DateTime.Today.AddDays(-30) && sourceTypes.Contains(x.ApplicationId) && x.ReportStatusId != null && status.Contains(x.ReportStatusId)).ToList();

            // Each unchecked type flag below removes its own set of report type ids. The flags are
            // independent, so any mix can be applied.
            if (!IsUnsafeActsChecked)
            {
                var observationTypes = new List<string>() { HazOccTypeCodes.UnsafeAct.GetKeyValue(), HazOccTypeCodes.SO.GetKeyValue() };
                result = result.Where(x => !observationTypes.Contains(x.ReportTypeId)).ToList();
            }

            if (!IsNearMissChecked)
            {
                var nearMissTypes = new List<string>() { HazOccTypeCodes.NM.GetKeyValue() };
                result = result.Where(x => !nearMissTypes.Contains(x.ReportTypeId)).ToList();
            }

            if (!IsAccidentChecked)
            {
                var accidentTypes = new List<string>() { HazOccTypeCodes.AC.GetKeyValue(), HazOccTypeCodes.LostTime.GetKeyValue(), HazOccTypeCodes.LostTimeAccident.GetKeyValue(), HazOccTypeCodes.OilSpill.GetKeyValue() };

                result = result.Where(x => !accidentTypes.Contains(x.ReportTypeId)).ToList();
            }

            if (!IsIncidentChecked)
            {
                var incidentTypes = new List<string>() { HazOccTypeCodes.Fire.GetKeyValue(), HazOccTypeCodes.Collision.GetKeyValue(), HazOccTypeCodes.Grounding.GetKeyValue(), HazOccTypeCodes.Pollution.GetKeyValue(), HazOccTypeCodes.Navigation.GetKeyValue(), HazOccTypeCodes.Violation.GetKeyValue(), HazOccTypeCodes.Weather.GetKeyValue(), "INCMAN000028" };
                result = result.Where(x => !incidentTypes.Contains(x.ReportTypeId)).ToList();
            }

            // This condition reduces to IsUnsafeActsChecked OR IsAccidentChecked OR
            // IsIncidentChecked. For example, FilterIndex 1 (near miss only) sets all three false,
            // so these six ids are kept. FilterIndex null sets all three true, so they are
            // removed.
            if (!(!IsUnsafeActsChecked && !IsAccidentChecked) || (IsIncidentChecked))
            {
                var nearMissReportTypes = new List<string>() { "INCMAN000064", "INCMAN000065", "INCMAN000066", "INCMAN000067", "INCMAN000068", "INCMAN000069" };
                result = result.Where(x => !nearMissReportTypes.Contains(x.ReportTypeId)).ToList();
            }

            // The newest incident comes first in the grid.
            HazOcsDetails = new SpecialisedObservableCollection<HazOcsReport>(result.OrderByDescending(x => x.IncidentDate));

            if ((HazOcsDetails != null) && (HazOcsDetails.Any()))
            {
                // Counts reports per vessel name; the largest count sets the axis step.
                var highest = HazOcsDetails.GroupBy(x => x.VesselName).Select(X => X.Count());
                // Largest count divided by 25 and rounded. For example, 37 gives 1.48, rounded to
                // 1; 38 gives 1.52, rounded to 2; 12 gives 0.48, rounded to 0, which the next line
                // raises to 1.
                ChartInterval = Convert.ToInt32(Math.Round(highest.OrderByDescending(x => x).First() / (double)25, MidpointRounding.AwayFromZero));
                if (ChartInterval < 1) ChartInterval = 1;
            }
        }

        private async Task GetData()
        {
            var isEnteringMgmt = false;
            var isLeftMgmt = false;
            var isLeavingMgmt = false;
            var type = 0;

            // The service is called only for a new selected filter id or on the first load.
            // Otherwise the cached _hazOcsReport and _incidents are reused, and toggling filters
            // costs no round trip.
            if ((_navParameter != null) && ((_selectedVesselId != _navParameter.SelectedFilterId) || (!_isInitialised)))
            {
                _selectedVesselId = _navParameter.SelectedFilterId;
                _isInitialised = true;
                if (_navParameter != null)
                {
                    isEnteringMgmt = _navParameter.IsEnteringMgmt;
                    isLeftMgmt = _navParameter.IsLeftMgmt;
                    isLeavingMgmt = _navParameter.IsLeavingMgmt;
                    // All four query arguments come from the navigation parameter; the defaults
                    // above apply only if it were missing.
                    type = _navParameter.TypeId;
                }

                _hazOcsReport = await VMService.DataService.SuperintendentDashboardService.GetHazOcsReportsForMaxView(type, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedVesselId);

                // The summary is needed only for the multi-row chart. The single-vessel chart
                // reads its counts from _navParameter.HazOccsData instead.
                if (_navParameter.TypeId != Convert.ToInt32(SharedEnumsHelper.GetKeyValue(VesselTreeType.Vessel)))
                {
                    _incidents = await VMService.DataService.SuperintendentDashboardService.GetHazOcsSummaryForMaxView(type, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedVesselId);
                }
            }
        }

        /// <summary>
        /// Depends on _navParameter having been set by Refresh, because both branches read it.
        /// </summary>
        private async Task PopulateChart()
        {
            var summaries = new List<HazOcsCategoryDetail>();
            HazOcsVesselData = null;

            // For a company or all-vessels view, the chart gets one row per summary label. For a
            // single vessel, it gets four fixed category rows.
            if (_navParameter.TypeId != Convert.ToInt32(SharedEnumsHelper.GetKeyValue(VesselTreeType.Vessel)))
            {
                if ((_incidents != null) && (_incidents.Any()))
                {
                    foreach (var result in _incidents)
                    {
                        // Closed columns show their count only when Closed and the category are
                        // both checked. Open columns fall through in order: the open count if Open
                        // is checked, else the new count if New is checked, else (for unsafe acts
                        // only) the mobile new count if Mobile is checked, else 0. For example,
                        // TabIndex 3 leaves only UnsafeActOpen non-zero.
                        var HazOcsCat = new HazOcsCategoryDetail()
                        {
                            Label = result.Label,
                            UnsafeActClosed = (IsClosedChecked) && (IsUnsafeActsChecked) ? result.ObservationClosed.Value : 0,
                            NearMissClosed = (IsClosedChecked) && (IsNearMissChecked) ? result.NearMissClosed.Value : 0,
                            AccidentClosed = (IsClosedChecked) && (IsAccidentChecked) ? result.AccidentClosed.Value : 0,
                            IncidentClosed = (IsClosedChecked) && (IsIncidentChecked) ? result.IncidentClosed.Value : 0,
                            UnsafeActOpen = (IsOpenChecked) && (IsUnsafeActsChecked) ? result.ObservationOpen.Value : (!IsOpenChecked && IsNewChecked) && (IsUnsafeActsChecked) ? result.ObservationNew.Value : (!IsOpenChecked && !IsNewChecked) && IsUnsafeActsChecked && IsMobileObservationChecked ? result.MobileObservationNew.Value : 0,
                            NearMissOpen = (IsOpenChecked) && (IsNearMissChecked) ? result.NearMissOpen.Value : (!IsOpenChecked && IsNewChecked) && (IsNearMissChecked) ? result.NearMissNew.Value : 0,
                            AccidentOpen = (IsOpenChecked) && (IsAccidentChecked) ? result.AccidentOpen.Value : (!IsOpenChecked && IsNewChecked) && (IsAccidentChecked) ? result.AccidentNew.Value : 0,
                            IncidentOpen = (IsOpenChecked) && (IsIncidentChecked) ? result.IncidentOpen.Value : (!IsOpenChecked && IsNewChecked) && (IsIncidentChecked) ? result.IncidentNew.Value : 0
                        };

                        summaries.Add(HazOcsCat);
                    }

                    // Rows whose eight values are all zero are dropped, so filtered-out vessels do
                    // not appear. The remaining rows are sorted by label.
                    HazOcsVesselData = summaries.Where(x => (x.UnsafeActClosed > 0) || (x.NearMissClosed > 0) || (x.AccidentClosed > 0) || (x.IncidentClosed > 0) || (x.UnsafeActOpen > 0) || (x.NearMissOpen > 0) || (x.AccidentOpen > 0) || (x.IncidentOpen > 0)).OrderBy(x => x.Label).ToList();
                }
                else if ((HazOcsVesselData != null) && (HazOcsVesselData.Any()))
                {
                    HazOcsVesselData.Clear();
                }
            }
            else
            {
                // If HazOccsData is not an IncidentDashboardSummary, the method returns and the
                // chart stays null.
                var result = _navParameter.HazOccsData as IncidentDashboardSummary;
                if (result == null) return;

                // Each of the four rows fills only its own category's pair of values. Rows are
                // kept even when both values are zero, and missing counts are read as 0.
                summaries.Add(new HazOcsCategoryDetail()
                {
                    Label = "Incident",
                    IncidentClosed = (IsClosedChecked) && (IsIncidentChecked) ? result.IncidentClosed.GetValueOrDefault() : 0,
                    IncidentOpen = (IsOpenChecked) && (IsIncidentChecked) ? result.IncidentOpen.GetValueOrDefault() : (!IsOpenChecked && IsNewChecked) && (IsIncidentChecked) ? result.IncidentNew.GetValueOrDefault() : 0
                });
                summaries.Add(new HazOcsCategoryDetail()
                {
                    Label = "Accident",
                    AccidentClosed = (IsClosedChecked) && (IsAccidentChecked) ? result.AccidentClosed.GetValueOrDefault() : 0,
                    AccidentOpen = (IsOpenChecked) && (IsAccidentChecked) ? result.AccidentOpen.GetValueOrDefault() : (!IsOpenChecked && IsNewChecked) && (IsAccidentChecked) ? result.AccidentNew.GetValueOrDefault() : 0
                });
                summaries.Add(new HazOcsCategoryDetail()
                {
                    Label = "Near Miss",
                    NearMissClosed = (IsClosedChecked) && (IsNearMissChecked) ? result.NearMissClosed.GetValueOrDefault() : 0,
                    NearMissOpen = (IsOpenChecked) && (IsNearMissChecked) ? result.NearMissOpen.GetValueOrDefault() : (!IsOpenChecked && IsNewChecked) && (IsNearMissChecked) ? result.NearMissNew.GetValueOrDefault() : 0
                });
                summaries.Add(new HazOcsCategoryDetail()
                {
                    Label = "Unsafe Act",
                    UnsafeActClosed = (IsClosedChecked) && (IsUnsafeActsChecked) ? result.ObservationClosed.GetValueOrDefault() : 0,
                    UnsafeActOpen = (IsOpenChecked) && (IsUnsafeActsChecked) ? result.ObservationOpen.GetValueOrDefault() : (!IsOpenChecked && IsNewChecked) && (IsUnsafeActsChecked) ? result.ObservationNew.GetValueOrDefault() : (!IsOpenChecked && !IsNewChecked) && (IsMobileObservationChecked) && IsUnsafeActsChecked ? result.MobileObservationNew.GetValueOrDefault() : 0
                });
                HazOcsVesselData = summaries;
            }
        }

        private void NavigateIncidentReport()
        {
            // Does nothing when no row is selected. Otherwise it passes the row's ids, the date
            // part of its incident date and the current time.
            if (SelectedReportItem != null)
            {
                VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateIncidentReport(SelectedReportItem.ImrId, SelectedReportItem.VesId, SelectedReportItem.IncidentDate.Date, DateTime.Now);
            }
        }

        public override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// The order matters: flags are set while _refreshing suppresses reloads, then data is
        /// fetched, then filtered. _refreshing is cleared only at the end, so user toggles take
        /// effect only after the first full load. For other view keys nothing is loaded, but
        /// base.Refresh still runs.
        /// </summary>
        public async override void Refresh(DashboardContentParameters parameter)
        {
            _navParameter = parameter;
            _refreshing = true;

            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("MarineSuperintendentHazardousOccurencesMaxView"))
            {
                // A null TabIndex checks every status, including mobile observations. A value from
                // 0 to 3 checks just one. For example, TabIndex 1 leaves only Open checked.
                IsNewChecked = parameter.TabIndex == null || parameter.TabIndex == 0;
                IsOpenChecked = parameter.TabIndex == null || parameter.TabIndex == 1;
                IsClosedChecked = parameter.TabIndex == null || parameter.TabIndex == 2;
                IsMobileObservationChecked = (parameter != null && (parameter.TabIndex == null || parameter.TabIndex == 3));
                // FilterIndex works the same way for the four type flags: null checks all of them,
                // and 0 to 3 picks one.
                IsUnsafeActsChecked = parameter.FilterIndex == null || parameter.FilterIndex == 0;
                IsNearMissChecked = parameter.FilterIndex == null || parameter.FilterIndex == 1;
                IsAccidentChecked = parameter.FilterIndex == null || parameter.FilterIndex == 2;
                IsIncidentChecked = parameter.FilterIndex == null || parameter.FilterIndex == 3;

                await GetData();

                await GetHazOcs();
            }

            base.Refresh(parameter);

            _refreshing = false;
        }

        public override void Cleanup()
        {
            // Detaches the handler that the constructor attached. The remaining resets then cannot
            // trigger a reload, and the view model releases its cached data.
            PropertyChanged -= HazardousOccurrencesMaxViewModel_PropertyChanged;

            _navParameter = null;
            SelectedReportItem = null;
            _navigateIncidentReportingCommand = null;

            if (HazOcsVesselData != null)
            {
                HazOcsVesselData.Clear();
                HazOcsVesselData = null;
            }
            if (HazOcsDetails != null)
            {
                // The collection's own Cleanup runs before the reference is dropped.
                HazOcsDetails.Cleanup();
                HazOcsDetails = null;
            }
            base.Cleanup();
        }
    }
}
