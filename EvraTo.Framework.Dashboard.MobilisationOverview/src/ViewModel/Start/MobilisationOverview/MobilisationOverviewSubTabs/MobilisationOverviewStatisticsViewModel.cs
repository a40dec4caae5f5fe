/*
 * Loads and holds the statistics shown for one selected mobilisation cell, whose Identifier is
 * sent to the service as the crew pool id: manning factor ratios, rank category counts for a pie
 * chart, crew pool plan bars, digital presence figures and a sign-on, sign-off and planned graph.
 * Refresh sets SelectedMobilisationCell, and that setter replaces the cancellation token and
 * starts five loads together without awaiting them. Each load calls the crewing data service,
 * wraps the rows in view models and assigns bindable properties, adding to the shared busy count
 * and then removing from it. Refresh then rebuilds the year filter, and choosing a filter entry
 * reloads only the graph. A relay command expands or collapses planning-summary rows, and for the
 * two mobile-app rows it loads a crew list and builds an export file name, while Cleanup releases
 * the child view models and collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using static EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
	/// <summary>
	/// Tab view model whose data all depends on SelectedMobilisationCell. Every load builds its
	/// service request from that cell's Identifier, so a cell must be set before any load runs.
	/// </summary>
	public class MobilisationOverviewStatisticsViewModel: Common.Module.Patterns.Tabs.TabItemViewModel<MobilisationTabRefreshParameter>
    {
        #region Field

        /// <summary>
        /// Built from the cell description, the detail title and a millisecond timestamp. In this
        /// class it is set only when a mobile-app detail row is opened.
        /// </summary>
        private string _exportFileName;
        /// <summary>
        /// Working counter for the year filter. It is set to the current year and decremented once
        /// for each of the six year entries, so after GetActualPlannedYear it holds the current
        /// year minus six.
        /// </summary>
        private int _currentYear;
        private Lookup _currentMobilisationCell;
        private Lookup _selectedMobilisationCell;
        private MOManningFactorSummaryViewModel _seniorOfficerManningFactorSummary;
        private MOManningFactorSummaryViewModel _officerManningFactorSummary;
        /// <summary>
        /// Onshore count divided by onboard count for that rank category. It is 0 when the onboard
        /// count is 0 or the category is missing from the response.
        /// </summary>
        private decimal _seniorOfficerManningFactorRatio;
        private decimal _officerManningFactorRatio;
        private decimal _ratingManningFactorRatio;
        private bool _isMobilisationSectionSelected;
        private SpecialisedObservableCollection<MODigitalPresenceDetailViewModel> _digitalPresenceMobileDetails;
        private string _planningDetailHeader;
        private SpecialisedObservableCollection<MORankCategorySummaryViewModel> _moRanksCategorySummary;
        private MOManningFactorSummaryViewModel _ratingManningFactorSummary;
        /// <summary>
        /// Six slice values in a fixed order, or null when all six rank category counts are 0.
        /// </summary>
        private SpecialisedObservableCollection<int> _mobilisationRanksCategoryPieChart;
        private int _rankCategoryCadetsCount;
        private int _rankCategoryOfficersCount;
        private int _rankCategoryPettyOfficersCount;
        private int _rankCategorySeniorOfficersCount;
        private int _rankCategoryOtherCount;
        private int _rankCategoryRatingsCount;
        /// <summary>
        /// Height for the crew pool plan bar chart, 30 for each plan row.
        /// </summary>
        private int _actualBarHeight;
        /// <summary>
        /// Axis step for the same chart, a quarter of the largest crew pool count.
        /// </summary>
        private decimal _planPoolMajorStep;
        private SpecialisedObservableCollection<MOCrewPoolPlanSummaryViewModel> _moCrewPoolPlansSummary;
        private MODigitalPresenceSummary _digitalPresenceSummaryCount;
        private List<CrewSignOnOffCount> _crewSignOnOffCountList;
        private List<Lookup> _actualPlannedGraphYearList;
        private Lookup _actualPlannedGraphSelectedYear;
        /// <summary>
        /// Upper bound of the actual/planned graph: the largest of the three series maxima plus 10.
        /// </summary>
        private int _maxValueActualPlannedGraph;
        /// <summary>
        /// Nullable so that the state where no row is expanded can be stored; the command switches
        /// it between null and the chosen row.
        /// </summary>
        private Common.Module.ViewModel.Data.Enumerations.MobilisationOverview? _selectedMobilisationOverviewPlanningDetailFlags;
        /// <summary>
        /// Between 0 and 100, rounded to two decimals.
        /// </summary>
        private double _digitalPresencePercent;
        private bool _isDigitalPresenceSectionSelected;
        /// <summary>
        /// Either "Mobile App" or "Missing Mobile App"; it is also part of ExportFileName.
        /// </summary>
        private string _digitalPresentDetailsTitle;
        /// <summary>
        /// Backs IsMissingMobileAppSelected; true while the loaded detail list is the crew without
        /// the app.
        /// </summary>
        private bool _isMissingMobileApp;
        /// <summary>
        /// Created on first access by its property getter and dropped in Cleanup.
        /// </summary>
        private RelayCommand<Common.Module.ViewModel.Data.Enumerations.MobilisationOverview> _showPlanningSummaryRowDetailsCommand;

        #endregion Field

        #region Property

        public string ExportFileName
        {
            get { return this._exportFileName; }
            set { Set(() =>ExportFileName, ref this._exportFileName, value); }
        }
		/// <summary>
		/// Setting a non-null cell restarts all tab data: both section flags collapse, the previous
		/// token is released and a new token is shared by the five loads. Set runs before the loads
		/// because each of them reads SelectedMobilisationCell.Identifier. Setting null only stores
		/// the value and starts nothing.
		/// </summary>
		public Lookup SelectedMobilisationCell
        {
            get
            {
                return this._selectedMobilisationCell;
            }
            set
            {
                Set(() => this.SelectedMobilisationCell, ref this._selectedMobilisationCell, value);
                if (this.SelectedMobilisationCell != null)
                {
					this.IsMobilisationSectionSelected = false;
					this.IsDigitalPresenceSectionSelected = false;
					this._currentMobilisationCell = SelectedMobilisationCell;
                    // The old token is released before the new one is created, so these loads
                    // never share a token with loads started for the previous cell.
                    ReleaseCurrentCancelationToken();
                    var _tryToken = this.CreateCurrentCancelationToken();
                    // The task from Task.WhenAll is not awaited, so the setter returns at once.
                    // The five requests run concurrently, and each one assigns its own properties
                    // when it completes, in whatever order they finish.
                    Task.WhenAll(this.GetDigitalPresenceSummaryCount(_tryToken),
                        this.GetMoManningFactorDetail(_tryToken),
                        this.GetMORankCategorySummaryGraphCount(_tryToken),
                        this.GetMOCrewPoolPlanSummaryGraphCount(_tryToken),
                        this.GetActualPlannedGraph(_tryToken));
                }
            }
        }
        public MOManningFactorSummaryViewModel SeniorOfficerManningFactorSummary
        {
            get
            {
                return this._seniorOfficerManningFactorSummary;
            }
            set
            {
                Set(() => this.SeniorOfficerManningFactorSummary, ref this._seniorOfficerManningFactorSummary, value);
            }
        }
        public MOManningFactorSummaryViewModel OfficerManningFactorSummary
        {
            get
            {
                return this._officerManningFactorSummary;
            }
            set
            {
                Set(() => this.OfficerManningFactorSummary, ref this._officerManningFactorSummary, value);
            }
        }
        public decimal SeniorOfficerManningFactorRatio
        {
            get
            {
                return this._seniorOfficerManningFactorRatio;
            }
            set
            {
                Set(() => this.SeniorOfficerManningFactorRatio, ref this._seniorOfficerManningFactorRatio, value);
            }
        }
        public decimal OfficerManningFactorRatio
        {
            get
            {
                return this._officerManningFactorRatio;
            }
            set
            {
                Set(() => this.OfficerManningFactorRatio, ref this._officerManningFactorRatio, value);
            }
        }
        public decimal RatingManningFactorRatio
        {
            get
            {
                return this._ratingManningFactorRatio;
            }
            set
            {
                Set(() => this.RatingManningFactorRatio, ref this._ratingManningFactorRatio, value);
            }
        }
		/// <summary>
		/// Set by the command for mobilisation, shore/onboard and mobile-app rows. It is reset
		/// whenever the cell changes or the row is collapsed.
		/// </summary>
		public bool IsMobilisationSectionSelected
        {
            get { return this._isMobilisationSectionSelected; }
            set
            {
                Set(() => this.IsMobilisationSectionSelected, ref this._isMobilisationSectionSelected, value);
            }
        }
        public SpecialisedObservableCollection<MODigitalPresenceDetailViewModel> DigitalPresenceMobileDetails
        {
            get { return this._digitalPresenceMobileDetails; }
            set
            {
                Set(() => this.DigitalPresenceMobileDetails, ref this._digitalPresenceMobileDetails, value);
            }
        }
        public string PlanningDetailHeader
        {
            get { return this._planningDetailHeader; }
            set
            {
                Set(() => this.PlanningDetailHeader, ref this._planningDetailHeader, value);
            }
        }
        /// <summary>
        /// Replaced with an empty collection at the start of each rank category load, then filled
        /// in place.
        /// </summary>
        public SpecialisedObservableCollection<MORankCategorySummaryViewModel> MORanksCategorySummary
        {
            get
            {
                return this._moRanksCategorySummary;
            }
            set
            {
                Set(() => this.MORanksCategorySummary, ref this._moRanksCategorySummary, value);
            }
        }
        public MOManningFactorSummaryViewModel RatingManningFactorSummary
        {
            get
            {
                return this._ratingManningFactorSummary;
            }
            set
            {
                Set(() => this.RatingManningFactorSummary, ref this._ratingManningFactorSummary, value);
            }
        }
        public SpecialisedObservableCollection<int> MobilisationRanksCategoryPieChart
        {
            get
            {
                return this._mobilisationRanksCategoryPieChart;
            }
            set
            {
                Set(() => this.MobilisationRanksCategoryPieChart, ref this._mobilisationRanksCategoryPieChart, value);
            }
        }
        public int RankCategoryCadetsCount
        {
            get
            {
                return this._rankCategoryCadetsCount;
            }
            set
            {
                Set(() => this.RankCategoryCadetsCount, ref this._rankCategoryCadetsCount, value);
            }
        }
        public int RankCategoryOfficersCount
        {
            get
            {
                return this._rankCategoryOfficersCount;
            }
            set
            {
                Set(() => this.RankCategoryOfficersCount, ref this._rankCategoryOfficersCount, value);
            }
        }
        public int RankCategoryPettyOfficersCount
        {
            get
            {
                return this._rankCategoryPettyOfficersCount;
            }
            set
            {
                Set(() => this.RankCategoryPettyOfficersCount, ref this._rankCategoryPettyOfficersCount, value);
            }
        }
        public int RankCategorySeniorOfficersCount
        {
            get
            {
                return this._rankCategorySeniorOfficersCount;
            }
            set
            {
                Set(() => this.RankCategorySeniorOfficersCount, ref this._rankCategorySeniorOfficersCount, value);
            }
        }
        public int RankCategoryOtherCount
        {
            get
            {
                return this._rankCategoryOtherCount;
            }
            set
            {
                Set(() => this.RankCategoryOtherCount, ref this._rankCategoryOtherCount, value);
            }
        }
        public int RankCategoryRatingsCount
        {
            get
            {
                return this._rankCategoryRatingsCount;
            }
            set
            {
                Set(() => this.RankCategoryRatingsCount, ref this._rankCategoryRatingsCount, value);
            }
        }
        public int ActualBarHeight
        {
            get
            {
                return this._actualBarHeight;
            }
            set
            {
                Set(() => ActualBarHeight, ref this._actualBarHeight, value);
            }
        }
        public decimal PlanPoolMajorStep
        {
            get
            {
                return this._planPoolMajorStep;
            }
            set
            {
                Set(() => this.PlanPoolMajorStep, ref this._planPoolMajorStep, value);
            }
        }
        /// <summary>
        /// Holds the plan rows in the reverse of the order the service returned them.
        /// </summary>
        public SpecialisedObservableCollection<MOCrewPoolPlanSummaryViewModel> MOCrewPoolPlansSummary
        {
            get
            {
                return this._moCrewPoolPlansSummary;
            }
            set
            {
                Set(() => this.MOCrewPoolPlansSummary, ref this._moCrewPoolPlansSummary, value);
            }
        }
        /// <summary>
        /// Kept from the last non-null digital presence response; a null or cancelled load does not
        /// replace it.
        /// </summary>
        public MODigitalPresenceSummary DigitalPresenceSummaryCount
        {
            get
            {
                return this._digitalPresenceSummaryCount;
            }
            set { Set(() => this.DigitalPresenceSummaryCount, ref this._digitalPresenceSummaryCount, value); }
        }
        /// <summary>
        /// Replaced only by GetActualPlannedGraph, and only when the result is non-empty and still
        /// matches the selected filter entry.
        /// </summary>
        public List<CrewSignOnOffCount> CrewSignOnOffCountList
        {
            get
            {
                return _crewSignOnOffCountList;
            }
            set
            {
                Set(() => this.CrewSignOnOffCountList, ref this._crewSignOnOffCountList, value);
            }
        }
        /// <summary>
        /// Rebuilt by GetActualPlannedYear on every refresh that carries a cell.
        /// </summary>
        public List<Lookup> ActualPlannedGraphYearList
        {
            get
            {
                return _actualPlannedGraphYearList;
            }
            set
            {
                Set(() => this.ActualPlannedGraphYearList, ref this._actualPlannedGraphYearList, value);
            }
        }
        /// <summary>
        /// Choosing an entry reloads only the graph, using the token from
        /// GetCurrentCancellationToken instead of creating a new one. Assigning null, as Cleanup
        /// does, still starts the load, but the load then makes no request.
        /// </summary>
        public Lookup ActualPlannedGraphSelectedYear
        {
            get
            {
                return _actualPlannedGraphSelectedYear;
            }
            set
            {
                Set(() => this.ActualPlannedGraphSelectedYear, ref this._actualPlannedGraphSelectedYear, value);
                var _tryToken = GetCurrentCancellationToken();
                // This single-task WhenAll is not awaited, so the setter returns before the graph
                // data arrives.
                Task.WhenAll(this.GetActualPlannedGraph(_tryToken));
            }
        }
        public int MaxValueActualPlannedGraph
        {
            get
            {
                return _maxValueActualPlannedGraph;
            }
            set
            {
                Set(() => this.MaxValueActualPlannedGraph, ref this._maxValueActualPlannedGraph, value);
            }
        }
        public double DigitalPresencePercent
        {
            get { return this._digitalPresencePercent; }
            set { Set(() => this.DigitalPresencePercent, ref this._digitalPresencePercent, value); }
        }
        public Common.Module.ViewModel.Data.Enumerations.MobilisationOverview? SelectedMobilisationOverviewPlanningDetailFlags
        {
            get { return _selectedMobilisationOverviewPlanningDetailFlags; }
            set { Set(() => this.SelectedMobilisationOverviewPlanningDetailFlags, ref this._selectedMobilisationOverviewPlanningDetailFlags, value); }
        }
        public bool IsDigitalPresenceSectionSelected
        {
            get { return _isDigitalPresenceSectionSelected; }
            set
            {
                Set(() => this.IsDigitalPresenceSectionSelected, ref this._isDigitalPresenceSectionSelected, value);
            }
        }
        public string DigitalPresentDetailsTitle
        {
            get { return this._digitalPresentDetailsTitle; }
            set { Set(() => DigitalPresentDetailsTitle, ref this._digitalPresentDetailsTitle, value); }
        }
        public bool IsMissingMobileAppSelected
        {
            get { return this._isMissingMobileApp; }
            set { Set(() => IsMissingMobileAppSelected, ref this._isMissingMobileApp, value); }
        }
        /// <summary>
        /// Created once and then reused. The row kind given as the command parameter is passed on
        /// to ShowPlanningSummaryRowDetails.
        /// </summary>
        public RelayCommand<Common.Module.ViewModel.Data.Enumerations.MobilisationOverview> ShowPlanningSummaryRowDetailsCommand
        {
            get { return this._showPlanningSummaryRowDetailsCommand ?? (this._showPlanningSummaryRowDetailsCommand = new RelayCommand<Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(this.ShowPlanningSummaryRowDetails)); }
        }

        #endregion Property

        #region Ctor

        /// <summary>
        /// Parameterless constructor for the designer, using the design-time navigation context
        /// from Common.Services.Default.
        /// </summary>
        public MobilisationOverviewStatisticsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "STATISTICS")
        {
            if (this.IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Runtime constructor. No data is loaded here; loading starts from Refresh.
        /// </summary>
        public MobilisationOverviewStatisticsViewModel(Common.Services.INavigationContext navigationContext) : base(navigationContext, "STATISTICS")
        {

        }
        #endregion Ctor

        #region Function

        /// <summary>
        /// Builds the year filter: two rolling windows, then six calendar years counting down from
        /// the current year, with identifiers "0" to "5". Assigning the first entry through the
        /// property setter also starts a graph load for the last 12 months.
        /// </summary>
        private void GetActualPlannedYear()
        {
            ActualPlannedGraphYearList = new List<Lookup>();
            var lstYearFilter = new List<Lookup>();
            _currentYear = DateTime.Today.Year;
            lstYearFilter.Add(new Lookup { Identifier = EnumsHelper.GetKeyValue<CrewChangeYear>(CrewChangeYear.Last12Months), Description = EnumsHelper.GetDescription<CrewChangeYear>(CrewChangeYear.Last12Months) });
            lstYearFilter.Add(new Lookup { Identifier = EnumsHelper.GetKeyValue<CrewChangeYear>(CrewChangeYear.Last9AndNext3Months), Description = EnumsHelper.GetDescription<CrewChangeYear>(CrewChangeYear.Last9AndNext3Months) });

            // The post-decrement puts the current year in the first year entry's description and
            // the year five back in the last one. GetActualPlannedGraph later parses the
            // description, not the identifier, as the year.
            for (var j = 0; j <= 5; j++)
                lstYearFilter.Add(new Lookup { Identifier = j.ToString(), Description = (_currentYear--).ToString() });

            ActualPlannedGraphYearList = lstYearFilter;
            // FirstOrDefault picks the Last12Months entry because it was added first. Assigning it
            // through the property raises a change notification and reloads the graph.
            ActualPlannedGraphSelectedYear = ActualPlannedGraphYearList.FirstOrDefault();
        }
        /// <summary>
        /// Loads the crew pool plan rows for the selected cell and derives the bar chart sizing. A
        /// cancelled request leaves the result null, and a null or empty result keeps the
        /// collection and sizing from the previous load.
        /// </summary>
        private async Task GetMOCrewPoolPlanSummaryGraphCount(CancellationToken token)
        {
            List<MOCrewPoolPlanSummary> tempMOCrewPoolPlanSummary = null;

            // AddIsBusy and RemoveIsBusy are paired through try/finally, so the busy count is
            // restored whether the request completes, is cancelled or throws. Only
            // OperationCanceledException is swallowed; any other exception passes on after the
            // count is restored.
            AddIsBusy();
            try
            {
                tempMOCrewPoolPlanSummary =
                   await VMService.DataService.CrewingDataserviceAPI.GetMOCrewPoolPlanSummary(SelectedMobilisationCell.Identifier, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempMOCrewPoolPlanSummary != null && tempMOCrewPoolPlanSummary.Any())
            {
                // Reversed in place before wrapping, so the rows appear in the opposite order to
                // the service's.
                tempMOCrewPoolPlanSummary.Reverse();
                MOCrewPoolPlansSummary = new SpecialisedObservableCollection<MOCrewPoolPlanSummaryViewModel>(tempMOCrewPoolPlanSummary.Select(x => new MOCrewPoolPlanSummaryViewModel(x, NavigationContext)).ToList());
                var maxCount = 0;
                maxCount = this.MOCrewPoolPlansSummary.Count;
                // Example: 5 plan rows give a bar height of 5 × 30 = 150.
                ActualBarHeight = maxCount > 0 ? (maxCount * 30) : 100;
                decimal highestValue = this.MOCrewPoolPlansSummary.Select(x => x.Entity.CrewPoolCount).Max(x => x);
                // Decimal division keeps fractions: a largest crew pool count of 10 gives a step
                // of 2.5, so four steps span from zero to that count.
                this.PlanPoolMajorStep = highestValue / 4;
            }
        }
        /// <summary>
        /// Clears the rank category list before the request, so the previous cell's rows are
        /// dropped at once. The pie chart counts are recomputed only when rows come back, so a
        /// null, empty or cancelled result leaves the counts and the pie chart with their previous
        /// values.
        /// </summary>
        private async Task GetMORankCategorySummaryGraphCount(CancellationToken token)
        {
            List<MORankCategorySummary> tempMORankCategorySummary = null;
            MORanksCategorySummary = new SpecialisedObservableCollection<MORankCategorySummaryViewModel>();
            AddIsBusy();
            try
            {
                tempMORankCategorySummary =
                   await VMService.DataService.CrewingDataserviceAPI.GetMORankCategorySummary(SelectedMobilisationCell.Identifier, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempMORankCategorySummary != null && tempMORankCategorySummary.Any())
            {
                // AddRange fills the collection created at the start of this method rather than
                // replacing it.
                MORanksCategorySummary.AddRange(tempMORankCategorySummary.Select(x => new MORankCategorySummaryViewModel(x, NavigationContext)).ToList());
                AddRankCategoryPieChartData();
            }
        }

        /// <summary>
        /// For evaluating the counts of ranks under retrieved rank category list for chart display
        /// </summary>
        private void AddRankCategoryPieChartData()
        {
            // Each category is matched by comparing the row's description text with the enum's
            // description. A category with no matching row gives 0, because FirstOrDefault over an
            // int sequence returns 0. If several rows match a category, only the first count is
            // used, and a null collection also gives 0.
            RankCategoryCadetsCount = MORanksCategorySummary != null ? MORanksCategorySummary.Where(y => y.CategoryDescription == EnumsHelper.GetDescription(RankCategoryType.Cadet)).Select(x => x.RankCategoryCount).FirstOrDefault() : 0;
            RankCategoryOfficersCount = MORanksCategorySummary != null ? MORanksCategorySummary.Where(y => y.CategoryDescription == EnumsHelper.GetDescription(RankCategoryType.Officer)).Select(x => x.RankCategoryCount).FirstOrDefault() : 0;
            RankCategoryOtherCount = MORanksCategorySummary != null ? MORanksCategorySummary.Where(y => y.CategoryDescription == EnumsHelper.GetDescription(RankCategoryType.Others)).Select(x => x.RankCategoryCount).FirstOrDefault() : 0;
            RankCategoryPettyOfficersCount = MORanksCategorySummary != null ? MORanksCategorySummary.Where(y => y.CategoryDescription == EnumsHelper.GetDescription(RankCategoryType.PettyOfficer)).Select(x => x.RankCategoryCount).FirstOrDefault() : 0;
            RankCategorySeniorOfficersCount = MORanksCategorySummary != null ? MORanksCategorySummary.Where(y => y.CategoryDescription == EnumsHelper.GetDescription(RankCategoryType.SeniorOfficers)).Select(x => x.RankCategoryCount).FirstOrDefault() : 0;
            RankCategoryRatingsCount = MORanksCategorySummary != null ? MORanksCategorySummary.Where(y => y.CategoryDescription == EnumsHelper.GetDescription(RankCategoryType.Ratings)).Select(x => x.RankCategoryCount).FirstOrDefault() : 0;

            // When all six counts are zero there is nothing to draw, so the chart source becomes
            // null instead of six zero slices.
            if (RankCategoryCadetsCount == 0 &&
                RankCategoryOfficersCount == 0 &&
                RankCategoryOtherCount == 0 &&
                RankCategoryPettyOfficersCount == 0 &&
                RankCategorySeniorOfficersCount == 0 &&
                RankCategoryRatingsCount == 0)
            {
                this.MobilisationRanksCategoryPieChart = null;
            }
            else
            {
                // The slice order is senior officers, officers, petty officers, cadets, ratings
                // and others, which is not the order the counts are computed above. Example:
                // counts of 4, 10, 0, 2, 20 and 1 in that order produce {4, 10, 0, 2, 20, 1}, so
                // changing the order here moves values to other slice positions.
                this.MobilisationRanksCategoryPieChart = new SpecialisedObservableCollection<int> { RankCategorySeniorOfficersCount, RankCategoryOfficersCount, RankCategoryPettyOfficersCount, RankCategoryCadetsCount, RankCategoryRatingsCount, RankCategoryOtherCount };
            }
        }
        /// <summary>
        /// Loads onshore and onboard counts per rank category for the pool and fills three
        /// summaries and ratios: senior officers, officers and ratings. A missing category, or an
        /// empty, null or cancelled response, gets an empty summary view model and a ratio of 0. So
        /// whenever the method finishes without an exception, none of the three summaries is left
        /// null.
        /// </summary>
        private async Task GetMoManningFactorDetail(CancellationToken token)
        {
            List<MOManningFactorSummary> moManningFactorDetail = null;

            AddIsBusy();
            try
            {
                moManningFactorDetail =
                    await VMService.DataService.CrewingDataserviceAPI.GetMOManFactorSummaryByPoolId(SelectedMobilisationCell.Identifier, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (moManningFactorDetail != null && moManningFactorDetail.Any())
            {
                // for senior officers count
                if (moManningFactorDetail.Any(x => x.RankCategoryId == EnumsHelper.GetKeyValue(RankCategoryType.SeniorOfficers)))
                {
                    SeniorOfficerManningFactorSummary = 
                        new MOManningFactorSummaryViewModel(moManningFactorDetail.Where(x => x.RankCategoryId == EnumsHelper.GetKeyValue(RankCategoryType.SeniorOfficers)).FirstOrDefault(), NavigationContext);
                    // The OnboardCount check prevents division by zero. Example: 30 onshore and 20
                    // onboard give a ratio of 1.5, and 0 onboard gives 0 instead of an exception.
                    if (SeniorOfficerManningFactorSummary.OnboardCount != 0)
                    {
                        SeniorOfficerManningFactorRatio =
                            Convert.ToDecimal(SeniorOfficerManningFactorSummary.OnshoreCount) /
                            Convert.ToDecimal(SeniorOfficerManningFactorSummary.OnboardCount);
                    }
                    else
                    {
                        SeniorOfficerManningFactorRatio = 0;
                    }
                }
                else
                {
                    SeniorOfficerManningFactorSummary = new MOManningFactorSummaryViewModel(NavigationContext);
                    SeniorOfficerManningFactorRatio = 0;
                }

                // for officers count
                if (moManningFactorDetail.Any(x => x.RankCategoryId == EnumsHelper.GetKeyValue(RankCategoryType.Officers)))
                {
                    OfficerManningFactorSummary = 
                    new MOManningFactorSummaryViewModel(moManningFactorDetail.Where(x => x.RankCategoryId == EnumsHelper.GetKeyValue(RankCategoryType.Officers)).FirstOrDefault(), NavigationContext);
                    if (OfficerManningFactorSummary.OnboardCount != 0)
                    {
                        OfficerManningFactorRatio =
                            Convert.ToDecimal(OfficerManningFactorSummary.OnshoreCount) /
                            Convert.ToDecimal(OfficerManningFactorSummary.OnboardCount);
                    }
                    else
                    {
                        OfficerManningFactorRatio = 0;
                    }
                }
                else
                {
                    OfficerManningFactorSummary = new MOManningFactorSummaryViewModel(NavigationContext);
                    OfficerManningFactorRatio = 0;
                }

                // for ratings count
                if (moManningFactorDetail.Any(x => x.RankCategoryId == EnumsHelper.GetKeyValue(RankCategoryType.Ratings)))
                {
                    RatingManningFactorSummary = new MOManningFactorSummaryViewModel(moManningFactorDetail.Where(x => x.RankCategoryId == EnumsHelper.GetKeyValue(RankCategoryType.Ratings)).FirstOrDefault(), NavigationContext);
                    if (RatingManningFactorSummary.OnboardCount != 0)
                    {
                        RatingManningFactorRatio =
                            Convert.ToDecimal(RatingManningFactorSummary.OnshoreCount) /
                            Convert.ToDecimal(RatingManningFactorSummary.OnboardCount);
                    }
                    else
                    {
                        RatingManningFactorRatio = 0;
                    }
                }
                else
                {
                    RatingManningFactorSummary = new MOManningFactorSummaryViewModel(NavigationContext);
                    RatingManningFactorRatio = 0;
                }
            }
            else
            {
                // An empty, null or cancelled response resets all three categories to empty
                // summaries and zero ratios, so figures from the previous cell are not shown.
                SeniorOfficerManningFactorSummary = new MOManningFactorSummaryViewModel(NavigationContext);
                SeniorOfficerManningFactorRatio = 0;

                OfficerManningFactorSummary = new MOManningFactorSummaryViewModel(NavigationContext);
                OfficerManningFactorRatio = 0;

                RatingManningFactorSummary = new MOManningFactorSummaryViewModel(NavigationContext);
                RatingManningFactorRatio = 0;
            }
        }
        /// <summary>
        /// Loads the mobile-app crew count and the total crew count for the pool and derives a
        /// percentage. A null or cancelled result leaves both DigitalPresenceSummaryCount and
        /// DigitalPresencePercent with their previous values.
        /// </summary>
        private async Task GetDigitalPresenceSummaryCount(CancellationToken token)
        {
            MODigitalPresenceSummary digitalPresenceSummary = null;
            AddIsBusy();
            try
            {
                digitalPresenceSummary =
                   await VMService.DataService.CrewingDataserviceAPI.GetMODigitalPresenceSummary(SelectedMobilisationCell.Identifier, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if ((digitalPresenceSummary != null))
            {
                DigitalPresenceSummaryCount = digitalPresenceSummary;
                // The percentage is computed only when the mobile count is above 0 and no larger
                // than a positive total. Any other combination gives 0, which keeps the value
                // within 0 to 100.
                if (DigitalPresenceSummaryCount.MobileCrewCount > 0 &&
                    DigitalPresenceSummaryCount.TotalCrewCount > 0 &&
                    DigitalPresenceSummaryCount.MobileCrewCount <= DigitalPresenceSummaryCount.TotalCrewCount)
                {
                    // Computed in double and rounded to two decimals: 45 of 60 crew gives 75, and
                    // 1 of 3 gives 33.33.
                    DigitalPresencePercent = Math.Round((Convert.ToDouble(DigitalPresenceSummaryCount.MobileCrewCount) / Convert.ToDouble(DigitalPresenceSummaryCount.TotalCrewCount) * 100), 2);
                }
                else
                {
                    DigitalPresencePercent = 0;
                }
            }
        }
        /// <summary>
        /// Choosing the row that is already selected collapses it and clears both section flags;
        /// choosing any other row selects it. For a selected row, the method sets which section is
        /// shown, and for the two mobile-app rows it also loads the matching crew list. Because it
        /// is async void, the command returns at the first await while the list loads.
        /// </summary>
        private async void ShowPlanningSummaryRowDetails(Common.Module.ViewModel.Data.Enumerations.MobilisationOverview planningDetail)
        {
            if (SelectedMobilisationOverviewPlanningDetailFlags == planningDetail)
            {
                SelectedMobilisationOverviewPlanningDetailFlags = null;
                this.IsMobilisationSectionSelected = false;
                this.IsDigitalPresenceSectionSelected = false;
            }
            else
            {
                SelectedMobilisationOverviewPlanningDetailFlags = planningDetail;
            }

            // Null here only after a row was collapsed, and in that case nothing further changes.
            if (SelectedMobilisationOverviewPlanningDetailFlags != null)
            {
                // Every new selection first hides the digital presence section; only the
                // mobile-app cases below turn it back on.
                this.IsDigitalPresenceSectionSelected = false;
                // Mobilisation and shore/onboard rows show the mobilisation section. Any other row
                // hides it unless the switch below sets it again.
                if (SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.Ratings ||
                    SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.Officers ||
                    SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.SeniorOfficers ||
                    SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.ShoreOnboardAll ||
                    SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.ShoreOnboardFullyOnboard ||
                    SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.ShoreOnboardFullyShore ||
                    SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.ShoreOnboardOnboard ||
                    SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.ShoreOnboardShore ||
                    SelectedMobilisationOverviewPlanningDetailFlags.Value == Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.ShoreOnboardTotal)
                {
                    IsMobilisationSectionSelected = true;
                }
                else
                {
                    this.IsMobilisationSectionSelected = false;
                }
                //For Dynamic name creation
                var _mobilisationCellName = SelectedMobilisationCell != null ? SelectedMobilisationCell.Description + "_" : null;

                // The switch tests the parameter, which equals the selected row at this point, and
                // the other row kinds load no details. With no cell selected, the name prefix
                // above is null; string concatenation treats it as empty, so the export name
                // starts with the title.
                switch (planningDetail)
                {
                    case Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.HasMobileAppOwners:
                        this.IsMobilisationSectionSelected = true;
                        this.IsDigitalPresenceSectionSelected = true;
                        DigitalPresentDetailsTitle = "Mobile App";
                        IsMissingMobileAppSelected = false;
                        // Example: a cell described as North gives "North_Mobile App" followed by
                        // a 17-digit stamp running from year to millisecond. The stamp makes names
                        // differ between exports taken at different milliseconds.
                        ExportFileName = _mobilisationCellName + DigitalPresentDetailsTitle + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        // true requests the crew that have the app. The flags are set before the
                        // await, so the section opens while the list is still loading.
                        await this.GetDigitalPresenceDetails(true);
                        break;
                    case Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.DoNotHaveMobileAppOwners:
                        this.IsMobilisationSectionSelected = true;
                        this.IsDigitalPresenceSectionSelected = true;
                        DigitalPresentDetailsTitle = "Missing Mobile App";
                        IsMissingMobileAppSelected = true;
                        ExportFileName = _mobilisationCellName + DigitalPresentDetailsTitle + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        // false requests the crew without the app. IsMissingMobileAppSelected
                        // records which of the two lists is loaded.
                        await this.GetDigitalPresenceDetails(false);
                        break;
                }
            }
        }
        /// <summary>
        /// Replaces the detail list with an empty collection, then fetches crew rows filtered by
        /// app ownership. It takes no token parameter and uses GetCurrentCancellationToken instead.
        /// A null, empty or cancelled result leaves the list empty.
        /// </summary>
        private async Task GetDigitalPresenceDetails(bool fetchCrewWithMobileApp)
        {
            List<MODigitalPresenceDetail> digitalPresenceMobileDetailList = null;
            DigitalPresenceMobileDetails = new SpecialisedObservableCollection<MODigitalPresenceDetailViewModel>();

            AddIsBusy();
            try
            {
                digitalPresenceMobileDetailList =
                    await
                        VMService.DataService.CrewingDataserviceAPI.GetMODigitalPresenceDetails(
                            SelectedMobilisationCell.Identifier,
                            fetchCrewWithMobileApp,
                            GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (digitalPresenceMobileDetailList != null && digitalPresenceMobileDetailList.Any())
            {
                // Assigned as a new collection, which raises one property change for the whole
                // list.
                DigitalPresenceMobileDetails =
                    new SpecialisedObservableCollection<MODigitalPresenceDetailViewModel>(
                        digitalPresenceMobileDetailList.Select(
                            x => new MODigitalPresenceDetailViewModel(x, NavigationContext)).ToList());
            }
        }
        /// <summary>
        /// Turns the selected filter entry into a date range, fetches sign-on, sign-off and planned
        /// counts for that range and sets the graph maximum. The selection is captured first, so a
        /// result that arrives after a different entry has been chosen is discarded. With no entry
        /// selected, no request is made.
        /// </summary>
        private async Task GetActualPlannedGraph(CancellationToken token)
        {
            DateTime? startDate = null;
            DateTime? endDate = null;
            var requestedYear = ActualPlannedGraphSelectedYear;

            if (ActualPlannedGraphSelectedYear != null)
            {
                // The two rolling windows are recognised by identifier. Every other entry is
                // treated as a calendar year whose description holds the year number.
                if (ActualPlannedGraphSelectedYear.Identifier == EnumsHelper.GetKeyValue(CrewChangeYear.Last12Months)
                    || ActualPlannedGraphSelectedYear.Identifier == EnumsHelper.GetKeyValue(CrewChangeYear.Last9AndNext3Months))
                {
                    if (ActualPlannedGraphSelectedYear.Identifier == EnumsHelper.GetKeyValue(CrewChangeYear.Last12Months))
                    {
                        // Last 12 months: from the same day a year ago up to today, both dates at
                        // midnight.
                        startDate = DateTime.Now.Date.AddMonths(-12);
                        endDate = DateTime.Now.Date;
                    }
                    else if (ActualPlannedGraphSelectedYear.Identifier == EnumsHelper.GetKeyValue(CrewChangeYear.Last9AndNext3Months))
                    {
                        // Last 9 and next 3 months: from nine months before today to three months
                        // after today.
                        startDate = DateTime.Now.Date.AddMonths(-9);
                        endDate = DateTime.Now.Date.AddMonths(3);
                    }
                }
                else
                {
                    // The whole calendar year, 1 January to 31 December, of the year in
                    // Description; Convert.ToInt32 needs that description to be a plain integer.
                    startDate = new DateTime(Convert.ToInt32(ActualPlannedGraphSelectedYear.Description), 1, 1);
                    endDate = new DateTime(Convert.ToInt32(ActualPlannedGraphSelectedYear.Description), 12, 31); ;
                }
            }

            List<CrewSignOnOffCount> tempCrewSignOnOffCountList = null;

            // Both dates are set only when an entry was selected, so a cleared selection skips the
            // request and the busy count.
            if (startDate != null && endDate != null)
            {
                AddIsBusy();
                try
                {
                    tempCrewSignOnOffCountList =
                        await VMService.DataService.CrewingDataserviceAPI.GetMOCrewSignOnOffCountByCplId(new GetMOCrewSignOnOffCountByCplIdRequest { CrewPoolId = SelectedMobilisationCell.Identifier, StartDate = startDate.Value, EndDate = endDate.Value }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // The requestedYear check compares references: if the selection changed while the
            // request was running, this older result is dropped and the newer load sets the graph.
            // A null, empty or cancelled result keeps the previous list and maximum.
            if (tempCrewSignOnOffCountList != null && tempCrewSignOnOffCountList.Any() && requestedYear == ActualPlannedGraphSelectedYear)
            {
                CrewSignOnOffCountList = tempCrewSignOnOffCountList;
                int _maxValueSignOn = CrewSignOnOffCountList.Max(x => x.SignOnCount);
                int _maxValueSignOff = CrewSignOnOffCountList.Max(x => x.SignOffCount);
                int _maxValuePlanned = CrewSignOnOffCountList.Max(x => x.PlannedCount);
                // Picks the largest of the three series maxima and adds 10; ties fall through to
                // the later branches, which give the same value. Example: sign-on 12, sign-off 15
                // and planned 9 give 25.
                if (_maxValueSignOn > _maxValueSignOff && _maxValueSignOn > _maxValuePlanned)
                {
                    MaxValueActualPlannedGraph = _maxValueSignOn + 10;
                }
                else if (_maxValueSignOff > _maxValuePlanned)
                {
                    MaxValueActualPlannedGraph = _maxValueSignOff + 10;
                }
                else
                {
                    MaxValueActualPlannedGraph = _maxValuePlanned + 10;
                }
            }
        }
        private void RefreshPage()
        {
            Refresh(this);
        }

        /// <summary>
        /// Only a parameter that carries a cell starts loading; otherwise just the base refresh
        /// runs. Setting the cell first creates the new token and starts the five loads, then
        /// GetActualPlannedYear resets the filter and starts a second graph load. The first graph
        /// load, made with the previous entry, is discarded by the reference check in
        /// GetActualPlannedGraph, because the rebuilt entries are new objects.
        /// </summary>
        public override void Refresh(MobilisationTabRefreshParameter parameter)
        {
            if (parameter != null)
            {
                if(parameter.MobilisationCell != null)
                {
                    SelectedMobilisationCell = parameter.MobilisationCell;
                    GetActualPlannedYear();
                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleans up the child view models and collections and nulls each property through its
        /// setter, so bindings see the cleared values. Clearing ActualPlannedGraphSelectedYear runs
        /// its setter, which starts a graph load that makes no request. base.Cleanup runs last,
        /// after this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (SeniorOfficerManningFactorSummary != null)
            {
                SeniorOfficerManningFactorSummary.Cleanup();
                SeniorOfficerManningFactorSummary = null;
            }

            if (OfficerManningFactorSummary != null)
            {
                OfficerManningFactorSummary.Cleanup();
                OfficerManningFactorSummary = null;
            }

            if (RatingManningFactorSummary != null)
            {
                RatingManningFactorSummary.Cleanup();
                RatingManningFactorSummary = null;
            }

            if (DigitalPresenceSummaryCount != null)
            {
                DigitalPresenceSummaryCount = null;
            }

            if (CrewSignOnOffCountList != null)
            {
                // The list is cleared before the reference is dropped, so any other holder of the
                // same instance also sees it empty.
                CrewSignOnOffCountList.Clear();
                CrewSignOnOffCountList = null;
            }

            if (ActualPlannedGraphYearList != null)
            {
                ActualPlannedGraphYearList.Clear();
                ActualPlannedGraphYearList = null;
            }

            if (MOCrewPoolPlansSummary != null)
            {
                MOCrewPoolPlansSummary.Cleanup();
                MOCrewPoolPlansSummary = null;
            }

            if (MobilisationRanksCategoryPieChart != null)
            {
                MobilisationRanksCategoryPieChart.CleanupItems();
                MobilisationRanksCategoryPieChart.Cleanup();
                MobilisationRanksCategoryPieChart.Clear();
                MobilisationRanksCategoryPieChart = null;
            }

            if (MORanksCategorySummary != null)
            {
                MORanksCategorySummary.Cleanup();
                MORanksCategorySummary = null;
            }
            // With the field null, the property getter creates a new command on its next access.
            this._showPlanningSummaryRowDetailsCommand = null;
            ActualPlannedGraphSelectedYear = null;
            base.Cleanup();
        }

        #endregion Function
    }
}
