/*
 * Backs the maximised hazardous-occurrence dashboard tile. Refresh takes the navigation
 * parameters, turns their tab and filter indexes into eight checkbox flags, and fetches the raw
 * report list through the dashboard service, plus per-row summaries above vessel level. GetData
 * keeps the fetched lists until the selected identifier changes, so later checkbox changes only
 * re-run the in-memory filtering in GetHazOcsReports and the chart building in PopulateChart. A
 * _refreshing flag stops the PropertyChanged handler from reloading while Refresh sets the
 * checkboxes itself. NavigateIncidentReport opens the selected report row, and Cleanup detaches
 * the handler and releases the collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Contracts.Custom;
using Contracts.Enums;
using Contracts.Enums.HazOcs;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc
{
    public class HazardousOccurrencesMaxViewModel : TileViewModel
    {
        #region fields

        /// <summary>
        /// Per-row summary counts fetched by GetData; they are filled only when the navigation type
        /// is not a single vessel, and PopulateChart turns each one into a chart row.
        /// </summary>
        private List<IncidentDashboardSummary> _incidents;

        /// <summary>
        /// Parameters from the last Refresh call; GetData and PopulateChart read them, so Refresh
        /// must run before either one.
        /// </summary>
        private DashboardContentParameters _navParameter;

        /// <summary>
        /// Set true for the whole of Refresh so that the checkbox assignments made there do not
        /// each start a reload through CheckChanged.
        /// </summary>
        private bool _refreshing;

        #endregion

        #region Constructor

        /// <summary>
        /// The view key passed to the base must match the string Refresh checks for, or Refresh
        /// skips loading. The handler is not attached in the designer.
        /// </summary>
        public HazardousOccurrencesMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator,
            "HSEQManagerHazardousOccurencesMaxView", false)
        {
            if (!IsInDesignMode)
                PropertyChanged += HazardousOccurrencesMaxViewModel_PropertyChanged;
        }

        /// <summary>
        /// Sends a change to any of the eight checkbox properties to CheckChanged and ignores every
        /// other property. The Set calls in the setters raise PropertyChanged only when the value
        /// actually changes.
        /// </summary>
        private void HazardousOccurrencesMaxViewModel_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IsNewChecked):
                    CheckChanged();
                    break;
                case nameof(IsOpenChecked):
                    CheckChanged();
                    break;
                case nameof(IsClosedChecked):
                    CheckChanged();
                    break;
                case nameof(IsMobileObservationChecked):
                    CheckChanged();
                    break;
                case nameof(IsUnsafeActsChecked):
                    CheckChanged();
                    break;
                case nameof(IsNearMissChecked):
                    CheckChanged();
                    break;
                case nameof(IsAccidentChecked):
                    CheckChanged();
                    break;
                case nameof(IsIncidentChecked):
                    CheckChanged();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Members/Properties
        /// <summary>
        /// The identifier last loaded by GetData; a different SelectedIdenetifier in a later
        /// Refresh forces a new fetch.
        /// </summary>
        private string _selectedVesselId = string.Empty;

        /// <summary>
        /// Becomes true after the first fetch in GetData, so that the first Refresh loads data even
        /// when the identifier equals the initial empty string.
        /// </summary>
        public bool _isInitialised { get; set; }
        /// <summary>
        /// The unfiltered report list from the service. GetHazOcsReports filters a fresh copy of it
        /// on every checkbox change, so nothing is fetched again.
        /// </summary>
        public List<HazOcsReport> _hazOcsReport { get; set; }
        #region IsAllVessels

        private bool _isAllVessels = true;

        public bool IsAllVessels
        {
            get => _isAllVessels;
            set { Set(() => IsAllVessels, ref _isAllVessels, value); }
        }

        #endregion

        #region HazOcs_Vessel
        /// <summary>
        /// Chart rows built by PopulateChart, either one per summary row or four fixed category
        /// rows at vessel level.
        /// </summary>
        private List<HazOcsCategoryDetail> _hazOcsVesselData;

        public List<HazOcsCategoryDetail> HazOcsVesselData
        {
            get => _hazOcsVesselData;

            set
            {
                Set(() => HazOcsVesselData, ref _hazOcsVesselData, value);
            }
        }

        #endregion

        #region HazOcsDetails

        /// <summary>
        /// The filtered report table, newest incident first; it is set to null while
        /// GetHazOcsReports recomputes it.
        /// </summary>
        private SpecialisedObservableCollection<HazOcsReport> _hazOcsDetails;

        public SpecialisedObservableCollection<HazOcsReport> HazOcsDetails
        {
            get => _hazOcsDetails;

            set
            {
                Set(() => HazOcsDetails, ref _hazOcsDetails, value);
            }
        }

        #endregion

        #region SelectedReportItem

        private HazOcsReport _selectedReportItem;

        public HazOcsReport SelectedReportItem
        {
            get => _selectedReportItem;

            set
            {
                Set(() => SelectedReportItem, ref _selectedReportItem, value);
            }
        }

        #endregion

        #region ChartInterval

        /// <summary>
        /// Axis step for the chart, derived in GetHazOcsReports from the busiest vessel's report
        /// count and never below 1.
        /// </summary>
        private int _chartInterval;
        public int ChartInterval
        {
            get => _chartInterval;
            set { Set(() => ChartInterval, ref _chartInterval, value); }
        }

        #endregion

        #region Check Boxes

        #region IsNewChecked

        /// <summary>
        /// The status checkboxes (New, Open, Closed, mobile observation) start checked except the
        /// mobile one, but Refresh overwrites all eight from the navigation indexes.
        /// </summary>
        private bool _isNewChecked = true;

        public bool IsNewChecked
        {
            get => _isNewChecked;
            set { Set(() => IsNewChecked, ref _isNewChecked, value); }
        }

        #endregion

        #region IsOpenChecked

        private bool _isOpenChecked = true;

        public bool IsOpenChecked
        {
            get => _isOpenChecked;
            set { Set(() => IsOpenChecked, ref _isOpenChecked, value); }
        }

        #endregion

        #region IsClosedChecked

        private bool _isClosedChecked = true;

        public bool IsClosedChecked
        {
            get => _isClosedChecked;
            set { Set(() => IsClosedChecked, ref _isClosedChecked, value); }
        }

        #endregion

        #region IsMobileObservationChecked

        private bool _isMobileObservationChecked = false;

        public bool IsMobileObservationChecked
        {
            get => _isMobileObservationChecked;
            set { Set(() => IsMobileObservationChecked, ref _isMobileObservationChecked, value); }
        }

        #endregion

        #region IsUnsafeActsChecked

        /// <summary>
        /// The category checkboxes (unsafe acts, near miss, accident, incident) each remove their
        /// report type codes from the table and zero their chart columns when unchecked.
        /// </summary>
        private bool _isUnsafeActsChecked = true;

        public bool IsUnsafeActsChecked
        {
            get => _isUnsafeActsChecked;
            set { Set(() => IsUnsafeActsChecked, ref _isUnsafeActsChecked, value); }
        }

        #endregion

        #region IsNearMissChecked

        private bool _isNearMissChecked = true;

        public bool IsNearMissChecked
        {
            get => _isNearMissChecked;
            set { Set(() => IsNearMissChecked, ref _isNearMissChecked, value); }
        }

        #endregion

        #region IsAccidentChecked

        private bool _isAccidentChecked = true;

        public bool IsAccidentChecked
        {
            get => _isAccidentChecked;
            set { Set(() => IsAccidentChecked, ref _isAccidentChecked, value); }
        }

        #endregion

        #region IsIncidentChecked

        private bool _isIncidentChecked = true;

        public bool IsIncidentChecked
        {
            get => _isIncidentChecked;
            set { Set(() => IsIncidentChecked, ref _isIncidentChecked, value); }
        }

        #endregion

        #endregion

        #endregion

        #region Command

        private RelayCommand _navigateIncidentReportingCommand;
        /// <summary>
        /// Created lazily on first access and reused; Cleanup drops it.
        /// </summary>
        public RelayCommand NavigateIncidentReportingCommand
        {
            get { return _navigateIncidentReportingCommand ?? (_navigateIncidentReportingCommand = new RelayCommand(NavigateIncidentReport)); }
        }
        #endregion

        #region Method

        /// <summary>
        /// When the user changes a checkbox outside Refresh, the incoming tab and filter indexes
        /// are cleared and the reload starts without being awaited.
        /// </summary>
        private void CheckChanged()
        {
            if (!_refreshing)
            {
                ResetTabFilter();
                GetHazOcs();
            }
        }

        /// <summary>
        /// Clears the tab and filter indexes held by the base view model, since a manual checkbox
        /// edit no longer matches the selection they described.
        /// </summary>
        private void ResetTabFilter()
        {
            TabIndex = null;
            FilterIndex = null;
        }

        /// <summary>
        /// Filters the table first and then builds the chart, showing the busy indicator
        /// throughout. The finally block removes the indicator even if either step throws.
        /// </summary>
        private async Task GetHazOcs()
        {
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

        private void FilterHazOcsChart(List<HazOcsReport> result, List<string> types, bool ischecked, ref int highest)
        {
            if (!ischecked)
            {
                result = result.Where(x => !types.Contains(x.ReportTypeId)).ToList();
            }
            else
            {
                var count = result.Where(x => types.Contains(x.ReportTypeId)).Count();
                if (count > highest) highest = count;
            }
        }

        /// <summary>
        /// Rebuilds HazOcsDetails from the cached list by applying the status checkboxes, then the
        /// category checkboxes, then sets ChartInterval. If nothing has been fetched, it returns
        /// and leaves the table null.
        /// </summary>
        private async Task GetHazOcsReports()
        {
            HazOcsDetails = null;
            // Status keys and application source keys used only by the mobile-observation branch
            // below.
            var status = new List<string>
             {
            EnumsHelper.GetKeyValue(HazOccStatus.Open),
            EnumsHelper.GetKeyValue(HazOccStatus.Draft)
            };

            var sourceTypes = new List<string>
            {
            EnumsHelper.GetKeyValue(ApplicationType.Mobile),
            EnumsHelper.GetKeyValue(ApplicationType.Crew),
            EnumsHelper.GetKeyValue(ApplicationType.CBT)
            };

            var result = _hazOcsReport;
            if (result == null)
                return;

            var closed = EnumsHelper.GetKeyValue(HasOczStatusEnum.Closed);
            // Without Closed, any report that has a close date is dropped, whatever its status.
            if (!IsClosedChecked)
                result = result.Where(x => !x.CloseDate.HasValue)
                    .ToList();

            // New without Open keeps only incidents dated after midnight 30 days ago; an incident
            // at exactly that midnight is excluded because the comparison is strict.
            if (IsNewChecked && !IsOpenChecked)
                result = result.Where(x => x.IncidentDate > DateTime.Today.AddDays(-30)).ToList();

            // With New, Open and mobile observation all unchecked, only reports with the closed
            // status key and a close date within the last 30 days remain.
            if (!IsNewChecked && !IsOpenChecked && !IsMobileObservationChecked)
                result = result.Where(x => x.ReportStatusId == closed && x.CloseDate > DateTime.Today.AddDays(-30)).ToList();

            // Mobile observation without New or Open keeps reports from the last 30 days that came
            // from one of the listed application sources and carry an open or draft status.
            if (IsMobileObservationChecked && !IsNewChecked && !IsOpenChecked)
                result = result.Where(x => x.IncidentDate > DateTime.Today.AddDays(-30) && sourceTypes.Contains(x.ApplicationId) && x.ReportStatusId != null && status.Contains(x.ReportStatusId)).ToList();

            // Each unchecked category removes its set of report type codes; the checked categories
            // leave the list untouched.
            if (!IsUnsafeActsChecked)
            {
                var observationTypes = new List<string>
                {
                    EnumsHelper.GetKeyValue(HazOccTypeCodes.SO),
                    EnumsHelper.GetKeyValue(HazOccTypeCodes.PolicyProcedureAndStandards)
                };

                result = result.Where(x => !observationTypes.Contains(x.ReportTypeId)).ToList();
            }

            if (!IsNearMissChecked)
            {
                var nearMissTypes = new List<string>
                {
                    EnumsHelper.GetKeyValue(HazOccTypeCodes.NM)
                };

                result = result.Where(x => !nearMissTypes.Contains(x.ReportTypeId)).ToList();
            }

            if (!IsAccidentChecked)
            {
                var accidentTypes = new List<string>
                {
                    EnumsHelper.GetKeyValue(HazOccTypeCodes.SevereAccident),
                    EnumsHelper.GetKeyValue(HazOccTypeCodes.MinorAccident),
                    EnumsHelper.GetKeyValue(HazOccTypeCodes.MinorInjury),
                    EnumsHelper.GetKeyValue(HazOccTypeCodes.AC)
                };

                result = result.Where(x => !accidentTypes.Contains(x.ReportTypeId)).ToList();
            }

            // This set mixes enum keys with one literal type code, and all of them are removed
            // together.
            if (!IsIncidentChecked)
            {
                var incidentTypes = new List<string>
                {
                     EnumsHelper.GetKeyValue(HazOccTypeCodes.HumanInjury),
                     EnumsHelper.GetKeyValue(HazOccTypeCodes.Medivac),
                     EnumsHelper.GetKeyValue(HazOccTypeCodes.VesselCollision),
                     EnumsHelper.GetKeyValue(HazOccTypeCodes.GroundingStranding),
                     EnumsHelper.GetKeyValue(HazOccTypeCodes.MachineryFailure),
                     EnumsHelper.GetKeyValue(HazOccTypeCodes.ENVPollutionOilContanmination),
                     EnumsHelper.GetKeyValue(HazOccTypeCodes.PropertyDamage),
                     "INCMAN000028"
                };

                result = result.Where(x => !incidentTypes.Contains(x.ReportTypeId)).ToList();
            }

            // These six literal codes are removed whenever at least one of unsafe acts, accident
            // or incident is checked. They stay only when all three are unchecked, and the
            // near-miss checkbox plays no part in this.
            if ((IsUnsafeActsChecked || IsAccidentChecked) || IsIncidentChecked)
            {
                var nearMissReportTypes = new List<string>
                {
                    "INCMAN000064",
                    "INCMAN000065",
                    "INCMAN000066",
                    "INCMAN000067",
                    "INCMAN000068",
                    "INCMAN000069"
                };

                result = result.Where(x => !nearMissReportTypes.Contains(x.ReportTypeId)).ToList();
            }

            // Newest incident first, so the table's top row is the most recent report.
            HazOcsDetails = new SpecialisedObservableCollection<HazOcsReport>(result.OrderByDescending(x => x.IncidentDate));

            if (HazOcsDetails != null && HazOcsDetails.Any())
            {
                // Counts reports per vessel name, and the largest count divided by 25 and rounded
                // gives the chart step. For example, 60 reports on the busiest vessel gives 2.4,
                // rounded to 2, while 12 gives 0.48, rounded to 0 and then raised to 1.
                var highest = HazOcsDetails.GroupBy(x => x.VesselName).Select(X => X.Count());
                ChartInterval = Convert.ToInt32(Math.Round((double)highest.OrderByDescending(x => x).First() / 25, MidpointRounding.AwayFromZero));
                if (ChartInterval < 1) ChartInterval = 1;
            }
        }

        /// <summary>
        /// Builds the chart rows from the same checkboxes. Above vessel level it makes one row per
        /// summary. For a single vessel it makes four category rows from the summary carried in the
        /// navigation parameter.
        /// </summary>
        private async Task PopulateChart()
        {
            var summaries = new List<HazOcsCategoryDetail>();
            HazOcsVesselData = null;

            // Any navigation type other than a single vessel uses the summary rows that GetData
            // fetched.
            if (_navParameter.TypeId != Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselTreeType.Vessel)))
            {
                if (_incidents != null && _incidents.Any())
                {
                    foreach (var result in _incidents)
                    {
                        // Each closed column needs Closed plus its category. Each open column
                        // falls back in turn: the Open count if Open is checked, otherwise the New
                        // count if New is checked, otherwise (for unsafe acts only) the
                        // mobile-observation count if that box is checked, otherwise 0.
                        var HazOccsCat = new HazOcsCategoryDetail()
                        {
                            Label = result.Label,
                            UnsafeActClosed = IsClosedChecked && IsUnsafeActsChecked ? result.ObservationClosed.Value : 0,
                            NearMissClosed = IsClosedChecked && IsNearMissChecked ? result.NearMissClosed.Value : 0,
                            AccidentClosed = IsClosedChecked && IsAccidentChecked ? result.AccidentClosed.Value : 0,
                            IncidentClosed = IsClosedChecked && IsIncidentChecked ? result.IncidentClosed.Value : 0,
                            UnsafeActOpen = IsOpenChecked && IsUnsafeActsChecked ? result.ObservationOpen.Value : !IsOpenChecked && IsNewChecked && IsUnsafeActsChecked ? result.ObservationNew.Value : !IsOpenChecked && !IsNewChecked && IsUnsafeActsChecked && IsMobileObservationChecked ? result.MobileObservationNew.Value : 0,
                            NearMissOpen = IsOpenChecked && IsNearMissChecked ? result.NearMissOpen.Value : !IsOpenChecked && IsNewChecked && IsNearMissChecked ? result.NearMissNew.Value : 0,
                            AccidentOpen = IsOpenChecked && IsAccidentChecked ? result.AccidentOpen.Value : !IsOpenChecked && IsNewChecked && IsAccidentChecked ? result.AccidentNew.Value : 0,
                            IncidentOpen = IsOpenChecked && IsIncidentChecked ? result.IncidentOpen.Value : !IsOpenChecked && IsNewChecked && IsIncidentChecked ? result.IncidentNew.Value : 0,
                        };

                        summaries.Add(HazOccsCat);
                    }

                    // Rows whose eight columns are all zero are dropped, and the rest are sorted
                    // by label.
                    HazOcsVesselData = summaries.Where(x => x.UnsafeActClosed > 0 ||
                    x.NearMissClosed > 0 ||
                    x.AccidentClosed > 0 ||
                    x.IncidentClosed > 0 ||
                    x.UnsafeActOpen > 0 ||
                    x.NearMissOpen > 0 ||
                    x.AccidentOpen > 0 ||
                    x.IncidentOpen > 0).OrderBy(x => x.Label).ToList();
                }
                else if (HazOcsVesselData != null && HazOcsVesselData.Any())
                {
                    HazOcsVesselData.Clear();
                }
            }
            else
            {
                // At vessel level the summary comes from the navigation parameter; if it is
                // missing or of another type, the chart stays null.
                var result = _navParameter.HazOccsData as IncidentDashboardSummary;
                if (result == null)
                    return;

                // The four rows always appear in the order Incident, Accident, Near Miss, Unsafe
                // Act, and each row fills only its own category's columns, using the same fallback
                // rules as the per-row branch.
                summaries.Add(new HazOcsCategoryDetail()
                {
                    Label = "Incident",
                    IncidentClosed = IsClosedChecked && IsIncidentChecked ? result.IncidentClosed.GetValueOrDefault() : 0,
                    IncidentOpen = IsOpenChecked && IsIncidentChecked ? result.IncidentOpen.GetValueOrDefault() : !IsOpenChecked && IsNewChecked && IsIncidentChecked ? result.IncidentNew.GetValueOrDefault() : 0
                });

                summaries.Add(new HazOcsCategoryDetail()
                {
                    Label = "Accident",
                    AccidentClosed = IsClosedChecked && IsAccidentChecked ? result.AccidentClosed.GetValueOrDefault() : 0,
                    AccidentOpen = IsOpenChecked && IsAccidentChecked ? result.AccidentOpen.GetValueOrDefault() : !IsOpenChecked && IsNewChecked && IsAccidentChecked ? result.AccidentNew.GetValueOrDefault() : 0
                });

                summaries.Add(new HazOcsCategoryDetail()
                {
                    Label = "Near Miss",
                    NearMissClosed = IsClosedChecked && IsNearMissChecked ? result.NearMissClosed.GetValueOrDefault() : 0,
                    NearMissOpen = IsOpenChecked && IsNearMissChecked ? result.NearMissOpen.GetValueOrDefault() : !IsOpenChecked && IsNewChecked && IsNearMissChecked ? result.NearMissNew.GetValueOrDefault() : 0
                });

                // Here too Open and New use GetValueOrDefault, so a null total counts as zero.
                summaries.Add(new HazOcsCategoryDetail()
                {
                    Label = "Unsafe Act",
                    UnsafeActClosed = IsClosedChecked && IsUnsafeActsChecked ? result.ObservationClosed.GetValueOrDefault() : 0,
                    UnsafeActOpen = IsOpenChecked && IsUnsafeActsChecked ? result.ObservationOpen.GetValueOrDefault() : !IsOpenChecked && IsNewChecked && IsUnsafeActsChecked ? result.ObservationNew.GetValueOrDefault() : !IsOpenChecked && !IsNewChecked && IsMobileObservationChecked && IsUnsafeActsChecked ? result.MobileObservationNew.GetValueOrDefault() : 0
                });

                HazOcsVesselData = summaries;
            }
        }

        /// <summary>
        /// Does nothing without a selected row; otherwise it passes the report and vessel ids, the
        /// incident date cut to midnight, and the current time to the navigation service.
        /// </summary>
        private void NavigateIncidentReport()
        {
            if (SelectedReportItem != null)
            {
                VMService.ModuleNavigationService.SuperintendentDashboardNavigation
                    .NavigateIncidentReport(SelectedReportItem.ImrId, SelectedReportItem.VesId,
                        SelectedReportItem.IncidentDate.Date, DateTime.Now);
            }
        }

        /// <summary>
        /// Fetches from the service only on the first load or when the selected identifier differs
        /// from the one last loaded, so repeated Refresh calls for the same selection reuse the
        /// cached lists.
        /// </summary>
        private async Task GetData()
        {
            var isEnteringMgmt = false;
            var isLeftMgmt = false;
            var isLeavingMgmt = false;
            var type = 0;
            //To Load data only for the first time (when users clicks on max view for the first time)
            if (_navParameter != null && ((_selectedVesselId != _navParameter.SelectedIdenetifier) || !_isInitialised))
            {
                _selectedVesselId = _navParameter.SelectedIdenetifier;
                _isInitialised = true;
                if (_navParameter != null)
                {
                    isEnteringMgmt = _navParameter.IsEnteringMgmt;
                    isLeftMgmt = _navParameter.IsLeftMgmt;
                    isLeavingMgmt = _navParameter.IsLeavingMgmt;
                    type = _navParameter.TypeId;
                }

                // The report list is fetched for every navigation type, with the management flags
                // and type passed through unchanged.
                _hazOcsReport = await VMService.DataService.SuperintendentDashboardService.GetHazOcsReportsForMaxView(type,
                    isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedVesselId);

                // The summaries are fetched only above vessel level, because PopulateChart builds
                // the single-vessel chart from the navigation parameter instead.
                if (_navParameter.TypeId != Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselTreeType.Vessel)))
                {
                    _incidents = await VMService.DataService.SuperintendentDashboardService
                        .GetHazOcsSummaryForMaxView(type, isEnteringMgmt, isLeftMgmt, isLeavingMgmt,
                            _selectedVesselId);
                }
            }
        }
        #endregion

        #region View refresh

        public override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Only a parameter carrying this view's key loads data, but the parameter is stored and
        /// base.Refresh runs either way. A null index checks every box in its group, and an index
        /// checks only the matching box: TabIndex 0 to 3 selects New, Open, Closed or mobile
        /// observation, and FilterIndex 0 to 3 selects unsafe acts, near miss, accident or
        /// incident. For example, TabIndex 1 with FilterIndex null shows open reports of all four
        /// categories.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            _navParameter = parameter;
            _refreshing = true;
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) &&
                parameter.ViewKey.Equals("HSEQManagerHazardousOccurencesMaxView"))
            {
                IsNewChecked = parameter.TabIndex == null || parameter.TabIndex == 0;
                IsOpenChecked = parameter.TabIndex == null || parameter.TabIndex == 1;
                IsClosedChecked = parameter.TabIndex == null || parameter.TabIndex == 2;
                IsMobileObservationChecked = parameter != null && (parameter.TabIndex == null || parameter.TabIndex == 3);
                IsUnsafeActsChecked = parameter.FilterIndex == null || parameter.FilterIndex == 0;
                IsNearMissChecked = parameter.FilterIndex == null || parameter.FilterIndex == 1;
                IsAccidentChecked = parameter.FilterIndex == null || parameter.FilterIndex == 2;
                IsIncidentChecked = parameter.FilterIndex == null || parameter.FilterIndex == 3;
                // Loading is awaited here instead of going through CheckChanged, so it runs once
                // after all eight flags are set. _refreshing stays true until both awaits finish.
                await GetData();
                await GetHazOcs();
            }

            base.Refresh(parameter);

            _refreshing = false;
        }

        /// <summary>
        /// Detaches the checkbox handler before clearing state, so nulling the properties here
        /// cannot start a reload. It then releases the chart rows, the table and the selection
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            PropertyChanged -= HazardousOccurrencesMaxViewModel_PropertyChanged;
            _navParameter = null;
            _navigateIncidentReportingCommand = null;
            if (HazOcsVesselData != null)
            {
                HazOcsVesselData.Clear();
                HazOcsVesselData = null;
            }
            if (HazOcsDetails != null)
            {
                HazOcsDetails.Cleanup();
                HazOcsDetails = null;
            }
            if (SelectedReportItem != null)
            {
                SelectedReportItem = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
