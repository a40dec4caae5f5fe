/*
 * Backs the report summary tab of one vessel inspection. Refresh copies the ids from the
 * navigation parameter, then GetTabData loads four things together: history, template detail, role
 * rights and the inspection record. After that it loads the total and average summary rows, the
 * section rating tree and, when the tree names a scale, the agreed standard scale. Counters
 * derived from the tree drive quick filters, which act on two grids held in static fields that the
 * view sets through attached properties. History must be read before the summary, because the
 * summary request carries the previous and second-last inspection ids that ExtractHistoricalData
 * picks out. Commands print, export, send, copy and download report data, and their enabled state
 * is re-evaluated by RaiseCommandChanges.
 */
#region Namespace
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Inspection.ViewModel.Data;
using System.Windows.Media.Effects;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows.Media.TextFormatting;
using Telerik.Windows.Controls.GridView.Rendering;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.Contracts.DtoClasses;
#endregion

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.SubTabs
{
    /// <summary>
    /// Tab view model typed on VesselInspectionItemViewModel. Its loaded state lives in the fields
    /// below and is rebuilt by Refresh, RefreshTab or the RefreshDetails message handler.
    /// </summary>
    public class ReportsSummaryTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel<VesselInspectionItemViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Id of the newest historical inspection, taken from the first row after
        /// ExtractHistoricalData sorts newest first. The summary request and the copy-from-previous
        /// command both need it.
        /// </summary>
        private string _previousInspectionId;
        /// <summary>
        /// Id of the second newest historical inspection. It stays null when fewer than two
        /// historical rows exist.
        /// </summary>
        private string _secondLastInspectionId;
        private string _vesselId;
        private string _inspectionId;
        /// <summary>
        /// Inspection date of the current entity, sent as FromDate in the historical report
        /// request.
        /// </summary>
        private DateTime? _fromDate;
        private string _templateId;
        private string _inspectionTypeId;
        /// <summary>
        /// Raw summary rows from the service. GetSummaryData splits them by their Header value into
        /// the total and average lists.
        /// </summary>
        private List<InspectionReportSummaryDetail> _reportSummaryData;
        /// <summary>
        /// First distinct IssId among the hierarchy rows, or null when the hierarchy is empty.
        /// GetTabData fetches the agreed standard scale only when this is set.
        /// </summary>
        private string _issId;
        /// <summary>
        /// Section id received through the RefreshDetails message. It limits the hierarchy reload
        /// to that section.
        /// </summary>
        private string _topParentSectionId;
        /// <summary>
        /// Report action rights, fetched only in vessel view. CanSend looks for the STQC key in
        /// this list.
        /// </summary>
        private List<string> _availableRoleRights;
        /// <summary>
        /// Inspection passed to the constructor. It supplies the report status, template id,
        /// version number and ids used for validation.
        /// </summary>
        private Contracts.DtoClasses.Inspection _inspectionSummary;
        /// <summary>
        /// Six filter flags follow. Each filter command calls ClearFilters before setting its own
        /// flag, so at most one is true after a command runs.
        /// </summary>
        private bool _isRequiredFindingsFilterApplied;
        private bool _isPendingRatingsFilterApplied;
        private bool _isRequiredRatingsFilterApplied;
        private bool _isSectionBelowAvgStandardScaleFilterApplied;
        /// <summary>
        /// Set before a partial refresh. GetInspection then sends the overview refresh message once
        /// and clears the flag.
        /// </summary>
        private bool _isOverviewTabRefresh;
        private bool _isRequiredPhotographFilterApplied;
        private bool _isPendingQuestionFilterApplied;
        /// <summary>
        /// Report dates of the previous and current inspection, formatted into the copy
        /// confirmation message.
        /// </summary>
        private DateTime _previousInspectionReportDate;
        private DateTime _currentInspectionReportDate;
        private string _vesselName;
        /// <summary>
        /// Computed by SetButtonsAccessibility. It is combined with IsVesselInManagement into the
        /// AreAccessible flag handed to rating rows.
        /// </summary>
        private bool _areButtonsAccessible;
        private string _alertMessage;
        private string _previousInspectionDate;
        private string _secondLastInspectionDate;
        /// <summary>
        /// These two flags are only ever set to true, by ExtractHistoricalData. Because history is
        /// fetched once per instance, they describe the first history load.
        /// </summary>
        private bool _hasPreviousInspection;
        private bool _hasSecondLastInspection;
        private List<HistoricalInspectionReportResponse> _historicalDataList;
        private SpecialisedObservableCollection<InspectionRatingDetailViewModel> _ratingHierarchy;
        private SpecialisedObservableCollection<InspectionReportSummaryDetailViewModel> _totalSummaryList;
        private SpecialisedObservableCollection<InspectionReportSummaryDetailViewModel> _averageSummaryList;
        /// <summary>
        /// Comparison results and counters below have getter-only properties. The code writes the
        /// fields directly and raises PropertyChanged by hand.
        /// </summary>
        private bool _isCurrentReportTotalAbovePreviousReportTotal;
        private bool _isCurrentReportTotalBelowPreviousReportTotal;
        private bool _isCurrentReportAverageAbovePreviousReportAverage;
        private bool _isCurrentReportAverageBelowPreviousReportAverage;
        private decimal? _currentReportTotal;
        private decimal? _currentReportAverage;
        private int _totalSectionBelowAgreedStdScale;
        private int _totalPendingRatings;
        private int _totalRequiredRatings;
        private int _totalRequiredFindings;
        private InspectionTemplateDetailViewModel _templateDetail;
        private VesselInspectionTemplateDetailViewModel _agreedStandardScaleTemplateDetail;
        private InspectionRatingDetailViewModel _selectedSectionRating;
        private bool _isSendToOfficeVisible;
        private bool _isPrintButtonVisible;
        private int _totalRequiredPhotograph;
        private bool _showAgreedStandardScaleColumn;
        private bool _showGradingScaleColumn;
        private bool _showPerformanceIndexColumn;
        private bool _showPreviousRatingColumn;
        private bool _showSecondLastRatingColumn;
        private bool _showQuestions;
        private int _totalPendingQuestions;
        /// <summary>
        /// Progress reporter for blank template exports. CreateProgess creates it and
        /// CleanupProgess detaches and clears it.
        /// </summary>
        private ProgressIndicator _progress;
        private bool _isDropdownOpen;
        private InspectionLiteViewModel _inspection;
        private bool _isVesselInManagement;
        /// <summary>
        /// Permission flag read once in the constructor from a fixed security key.
        /// </summary>
        private bool _hasQAReportPrintAccess;

        #endregion Private Fields

        #region Dependency Property

        /// <summary>
        /// Attached property that the view places on its grading-scale VTreeListView. The change
        /// callback stores that element in the static treeListView so filter commands can reach the
        /// grid's columns.
        /// </summary>
        public static readonly DependencyProperty VTreeListViewProperty = DependencyProperty.RegisterAttached("TreeList",
            typeof(VTreeListView),
            typeof(ReportsSummaryTabViewModel),
            new FrameworkPropertyMetadata(OnTreeListChanged));

        /// <summary>
        /// Static, so every instance of this view model shares the last grid attached. Cleanup sets
        /// it back to null.
        /// </summary>
        static VTreeListView treeListView = null;
        /// <summary>
        /// Same mechanism for the grid shown when the template has no grading scale. SetFilter and
        /// ClearFilters use it in that case.
        /// </summary>
        public static readonly DependencyProperty VTreeListViewNoGradingScaleProperty = DependencyProperty.RegisterAttached("TreeListNoGradingScale",
           typeof(VTreeListView),
           typeof(ReportsSummaryTabViewModel),
           new FrameworkPropertyMetadata(OnTreeListNoGradingScaleChanged));

        static VTreeListView treeListViewNoGradingScale = null;
        #endregion

        #region Getter & Setters

        /// <summary>
        /// Decides whether rating rows are editable here. AlertMessage explains why when editing is
        /// blocked.
        /// </summary>
        public bool AreButtonsAccessible
        {
            get { return _areButtonsAccessible; }
            set
            {
                Set(() => AreButtonsAccessible, ref _areButtonsAccessible, value);
            }
        }

        public string AlertMessage
        {
            get { return _alertMessage; }
            set
            {
                Set(() => AlertMessage, ref _alertMessage, value);
            }
        }

        /// <summary>
        /// Month-and-year text of the newest historical inspection, for column headers. It is null
        /// when that row has no date.
        /// </summary>
        public string PreviousInspectionDate
        {
            get { return _previousInspectionDate; }
            set
            {
                Set(() => PreviousInspectionDate, ref _previousInspectionDate, value);
            }
        }

        public string SecondLastInspectionDate
        {
            get { return _secondLastInspectionDate; }
            set
            {
                Set(() => SecondLastInspectionDate, ref _secondLastInspectionDate, value);
            }
        }

        public bool HasPreviousInspection
        {
            get { return _hasPreviousInspection; }
            set { Set(() => HasPreviousInspection, ref _hasPreviousInspection, value); }
        }

        public bool HasSecondLastInspection
        {
            get { return _hasSecondLastInspection; }
            set { Set(() => HasSecondLastInspection, ref _hasSecondLastInspection, value); }
        }

        /// <summary>
        /// Fetched only while null, so RefreshTab reuses the first result. The same list is passed
        /// to hierarchy requests and to rating rows as historical details.
        /// </summary>
        public List<HistoricalInspectionReportResponse> HistoricalDataList
        {
            get { return _historicalDataList; }
            set { Set(() => HistoricalDataList, ref _historicalDataList, value); }
        }

        /// <summary>
        /// Top-level section ratings. Children hang off ChildSectionRatings and are reached through
        /// GetFlatList.
        /// </summary>
        public SpecialisedObservableCollection<InspectionRatingDetailViewModel> RatingHierarchy
        {
            get { return _ratingHierarchy; }
            set { Set(() => RatingHierarchy, ref _ratingHierarchy, value); }
        }

        /// <summary>
        /// Rows whose Header is TOTAL. Refresh replaces this with an empty list before loading, so
        /// the view clears while data arrives.
        /// </summary>
        public SpecialisedObservableCollection<InspectionReportSummaryDetailViewModel> TotalSummaryList
        {
            get { return _totalSummaryList; }
            set { Set(() => TotalSummaryList, ref _totalSummaryList, value); }
        }

        public SpecialisedObservableCollection<InspectionReportSummaryDetailViewModel> AverageSummaryList
        {
            get { return _averageSummaryList; }
            set { Set(() => AverageSummaryList, ref _averageSummaryList, value); }
        }

        /// <summary>
        /// Set in GetSummaryData only when the previous total is not null. Otherwise it keeps its
        /// earlier value.
        /// </summary>
        public bool IsCurrentReportTotalAbovePreviousReportTotal
        {
            get { return _isCurrentReportTotalAbovePreviousReportTotal; }
        }

        public bool IsCurrentReportTotalBelowPreviousReportTotal
        {
            get { return _isCurrentReportTotalBelowPreviousReportTotal; }
        }

        public bool IsCurrentReportAverageAbovePreviousReportAverage
        {
            get { return _isCurrentReportAverageAbovePreviousReportAverage; }
        }

        public bool IsCurrentReportAverageBelowPreviousReportAverage
        {
            get { return _isCurrentReportAverageBelowPreviousReportAverage; }
        }

        /// <summary>
        /// GeneralConditionCurrentReport of the first TOTAL row.
        /// </summary>
        public decimal? CurrentReportTotal
        {
            get { return _currentReportTotal; }
        }

        public decimal? CurrentReportAverage
        {
            get { return _currentReportAverage; }
        }

        /// <summary>
        /// The counters below are accumulated by GetFilterCounts and zeroed by
        /// ResetSummaryStatsCount. Any reload must reset them before counting again.
        /// </summary>
        public int TotalSectionBelowAgreedStdScale
        {
            get { return _totalSectionBelowAgreedStdScale; }
        }

        public int TotalPendingRatings
        {
            get { return _totalPendingRatings; }
        }

        public int TotalRequiredRatings
        {
            get { return _totalRequiredRatings; }
        }

        public int TotalRequiredFindings
        {
            get { return _totalRequiredFindings; }
        }

        /// <summary>
        /// Loaded once by GetInspectionTemplateDetail. When the fetch returns nothing, an empty
        /// view model is stored, so after the first load it is not null until Cleanup.
        /// </summary>
        public InspectionTemplateDetailViewModel TemplateDetail
        {
            get { return _templateDetail; }
            set { Set(() => TemplateDetail, ref _templateDetail, value); }
        }

        public VesselInspectionTemplateDetailViewModel AgreedStandardScaleTemplateDetail
        {
            get { return _agreedStandardScaleTemplateDetail; }
            set { Set(() => AgreedStandardScaleTemplateDetail, ref _agreedStandardScaleTemplateDetail, value); }
        }

        /// <summary>
        /// A real change re-evaluates command states. The previous-inspection photograph report is
        /// enabled only while a section with a SecId is selected here.
        /// </summary>
        public InspectionRatingDetailViewModel SelectedSectionRating
        {
            get { return _selectedSectionRating; }
            set
            {
                if (Set(() => SelectedSectionRating, ref _selectedSectionRating, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsSendToOfficeVisible
        {
            get { return _isSendToOfficeVisible; }
            set
            {
                Set(() => IsSendToOfficeVisible, ref _isSendToOfficeVisible, value);
            }
        }

        /// <summary>
        /// Written as a side effect of CanPrintDetailReport each time that command is queried.
        /// </summary>
        public bool IsPrintButtonVisible
        {
            get { return _isPrintButtonVisible; }
            set
            {
                Set(() => IsPrintButtonVisible, ref _isPrintButtonVisible, value);
            }
        }

        public int TotalRequiredPhotograph
        {
            get { return _totalRequiredPhotograph; }
        }

        /// <summary>
        /// The column flags below are recomputed by SetColumnVisibility from TemplateDetail and the
        /// history flags.
        /// </summary>
        public bool ShowAgreedStandardScaleColumn
        {
            get { return _showAgreedStandardScaleColumn; }
        }

        public bool ShowGradingScaleColumn
        {
            get { return _showGradingScaleColumn; }
        }

        public bool ShowPerformanceIndexColumn
        {
            get { return _showPerformanceIndexColumn; }
        }

        /// <summary>
        /// Its setter raises change only. SetColumnVisibility writes the field itself.
        /// </summary>
        public bool ShowPreviousRatingColumn
        {
            get { return _showPreviousRatingColumn; }
            set { Set(() => ShowPreviousRatingColumn, ref _showPreviousRatingColumn, value); }
        }

        public bool ShowSecondLastRatingColumn
        {
            get { return _showSecondLastRatingColumn; }
        }

        /// <summary>
        /// A real change recomputes columns and reloads the whole tab, so questions are fetched or
        /// dropped. GetInspectionTemplateDetail writes _showQuestions directly to avoid starting
        /// that reload from inside a load.
        /// </summary>
        public bool ShowQuestions
        {
            get { return _showQuestions; }
            set
            {
                if (Set(() => ShowQuestions, ref _showQuestions, value))
                {
                    SetColumnVisibility();
                    RefreshTab();
                }
            }
        }

        public int TotalPendingQuestions
        {
            get { return _totalPendingQuestions; }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        /// <summary>
        /// Print commands set this to false before opening their dialog.
        /// </summary>
        public bool IsDropdownOpen
        {
            get { return _isDropdownOpen; }
            set
            {
                Set(() => IsDropdownOpen, ref _isDropdownOpen, value);
            }
        }

        /// <summary>
        /// Latest inspection record from GetInspection. CanCopyFromPreviousReportDetail reads its
        /// report status and editable-by code.
        /// </summary>
        public Data.InspectionLiteViewModel Inspection
        {
            get { return _inspection; }
            set { Set(() => Inspection, ref _inspection, value); }
        }

        /// <summary>
        /// Combined with AreButtonsAccessible into AreAccessible for rows. It is also required by
        /// the send and copy commands.
        /// </summary>
        public bool IsVesselInManagement
        {
            get { return _isVesselInManagement; }
            set
            {
                Set(() => IsVesselInManagement, ref _isVesselInManagement, value);
            }
        }

        public bool HasQAReportPrintAccess
        {
            get { return _hasQAReportPrintAccess; }
            set { Set(() => HasQAReportPrintAccess, ref _hasQAReportPrintAccess, value); }
        }

        # endregion

        #region Dependency Property
        /// <summary>
        /// Attached property setter used from view markup.
        /// </summary>
        public static void SetTreeList(DependencyObject element, VTreeListView value)
        {
            element.SetValue(VTreeListViewProperty, value);
        }

        public static VTreeListView GetTreeList(DependencyObject element)
        {
            return (VTreeListView)element.GetValue(VTreeListViewProperty);
        }

        /// <summary>
        /// Keeps the element only if it is a VTreeListView; otherwise it stores null. The last
        /// element to change the property replaces the static reference for all instances.
        /// </summary>
        public static void OnTreeListChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            treeListView = obj as VTreeListView;
        }

        public static void SetTreeListNoGradingScale(DependencyObject element, VTreeListView value)
        {
            element.SetValue(VTreeListViewNoGradingScaleProperty, value);
        }

        public static VTreeListView GetTreeListNoGradingScale(DependencyObject element)
        {
            return (VTreeListView)element.GetValue(VTreeListViewNoGradingScaleProperty);
        }

        /// <summary>
        /// Counterpart of OnTreeListChanged for the no-grading-scale grid.
        /// </summary>
        public static void OnTreeListNoGradingScaleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            treeListViewNoGradingScale = obj as VTreeListView;
        }
        #endregion

        #region Commands

        /// <summary>
        /// Commands below are created lazily on first access and reused. Their CanExecute delegates
        /// are re-read when RaiseCommandChanges runs.
        /// </summary>
        private RelayCommand _refreshCommand;
        /// <summary>
        /// Runs a full reload: history and template detail are kept once loaded, while summary,
        /// hierarchy, inspection and role rights are fetched again.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshTab));
            }
        }

        private RelayCommand _printReportDetailCommand;
        public RelayCommand PrintReportDetailCommand
        {
            get
            {
                return _printReportDetailCommand ?? (_printReportDetailCommand = new RelayCommand(PrintDetailReport, CanPrintDetailReport));
            }
        }

        private RelayCommand _sendReportCommand;
        public RelayCommand SendReportCommand
        {
            get
            {
                return _sendReportCommand ?? (_sendReportCommand = new RelayCommand(SendReport, CanSend));
            }
        }

        /// <summary>
        /// Enabled only while one of the filter flags is set.
        /// </summary>
        private RelayCommand _clearFilterCommand;
        public RelayCommand ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand(ClearFilters, CanClearFilters));

            }
        }

        /// <summary>
        /// Each filter command clears any grid filter and applies one distinct-value filter to a
        /// fixed column position.
        /// </summary>
        private RelayCommand _requiredFindingsFilterCommand;
        public RelayCommand RequiredFindingsFilterCommand
        {
            get
            {
                return _requiredFindingsFilterCommand ?? (_requiredFindingsFilterCommand = new RelayCommand(FilterListByRequiredFindings));
            }
        }

        private RelayCommand _pendingRatingsFilterCommand;
        public RelayCommand PendingRatingsFilterCommand
        {
            get
            {
                return _pendingRatingsFilterCommand ?? (_pendingRatingsFilterCommand = new RelayCommand(FilterListByPendingRatings));
            }
        }

        private RelayCommand _requiredRatingsFilterCommand;
        public RelayCommand RequiredRatingsFilterCommand
        {
            get
            {
                return _requiredRatingsFilterCommand ?? (_requiredRatingsFilterCommand = new RelayCommand(FilterListByRequiredRatings));
            }
        }

        private RelayCommand _sectionBelowAvgStdScaleFilterCommand;
        public RelayCommand SectionBelowAvgStdScaleFilterCommand
        {
            get
            {
                return _sectionBelowAvgStdScaleFilterCommand ?? (_sectionBelowAvgStdScaleFilterCommand = new RelayCommand(FilterListBySectionBelowAvgStandardScale));
            }
        }

        private RelayCommand _printReportSummaryCommand;
        public RelayCommand PrintReportSummaryCommand
        {
            get
            {
                return _printReportSummaryCommand ?? (_printReportSummaryCommand = new RelayCommand(PrintReportSummary, CanPrintSummaryReport));
            }
        }

        private RelayCommand _requiredPhotographFilterCommand;
        public RelayCommand RequiredPhotographFilterCommand
        {
            get
            {
                return _requiredPhotographFilterCommand ?? (_requiredPhotographFilterCommand = new RelayCommand(FilterListByRequiredPhotograph));
            }
        }

        private RelayCommand _pendingQuestionFilterCommand;
        public RelayCommand PendingQuestionFilterCommand
        {
            get
            {
                return _pendingQuestionFilterCommand ?? (_pendingQuestionFilterCommand = new RelayCommand(FilterListByPendingRequiredQuestions));
            }
        }

        private RelayCommand _printInspectionQACommand;
        public RelayCommand PrintInspectionQACommand
        {
            get
            {
                return _printInspectionQACommand ?? (_printInspectionQACommand = new RelayCommand(PrintInspectionQAReport, CanPrintInspectionQAReport));
            }
        }

        /// <summary>
        /// Takes the grid's distinct-values event so the section-name filter lists names from the
        /// whole tree.
        /// </summary>
        private RelayCommand<GridViewDistinctValuesLoadingEventArgs> _setSectionNameFilterCommand;
        public RelayCommand<GridViewDistinctValuesLoadingEventArgs> SetSectionNameFilterCommand
        {
            get
            {
                return _setSectionNameFilterCommand ?? (_setSectionNameFilterCommand = new RelayCommand<GridViewDistinctValuesLoadingEventArgs>(SetSectionNameFilter));
            }
        }

        private RelayCommand _downloadAllPhotographsCommand;
        public RelayCommand DownloadAllPhotographsCommand
        {
            get
            {
                return _downloadAllPhotographsCommand ?? (_downloadAllPhotographsCommand = new RelayCommand(DownloadAllPhotographs, CanDownloadAllPhotographs));
            }
        }

        /// <summary>
        /// Enabled per view and report status by CanCopyFromPreviousReportDetail. It first checks
        /// whether a copy was already made.
        /// </summary>
        private RelayCommand _copyPreviousReportDetailCommand;
        public RelayCommand CopyPreviousReportDetailCommand
        {
            get
            {
                return _copyPreviousReportDetailCommand ?? (_copyPreviousReportDetailCommand = new RelayCommand(CopyFromPreviousReportDetail, CanCopyFromPreviousReportDetail));
            }
        }

        private RelayCommand _printBlankTemplateReportCommand;
        public RelayCommand PrintBlankTemplateReportCommand
        {
            get
            {
                return _printBlankTemplateReportCommand ?? (_printBlankTemplateReportCommand = new RelayCommand(PrintBlankTemplateReport, CanPrintBlankTemplateReport));
            }
        }
        private RelayCommand _printPhotographReportCommand;
        public RelayCommand PrintPhotographReportCommand
        {
            get
            {
                return _printPhotographReportCommand ?? (_printPhotographReportCommand = new RelayCommand(PrintPhotographReport, CanPrintPhotographReport));
            }
        }

        private RelayCommand _printQABlankTemplateReportCommand;
        public RelayCommand PrintQABlankTemplateReportCommand
        {
            get
            {
                return _printQABlankTemplateReportCommand ?? (_printQABlankTemplateReportCommand = new RelayCommand(PrintQABlankTemplateReport, CanPrintQABlankTemplateReport));
            }
        }

        private RelayCommand _printPreviousInspectionPhotographReportCommand;
        public RelayCommand PrintPreviousInspectionPhotographReportCommand
        {
            get
            {
                return _printPreviousInspectionPhotographReportCommand ?? (_printPreviousInspectionPhotographReportCommand = new RelayCommand(PrintPreviousInspectionPhotographReport, CanPrintPreviousInspectionPhotographReport));
            }
        }
        #endregion Commands

        #region Constructors
        /// <summary>
        /// Registers for refresh messages, works out button access and send-to-office visibility
        /// from the given inspection, and reads the QA print permission.
        /// </summary>
        public ReportsSummaryTabViewModel(INavigationContext context,
                                        Contracts.DtoClasses.Inspection inspectionSummary) : base(context, "OVERVIEW")
        {
            // String messages sent under this tab's ID token reach RefreshDetails with a top
            // section id. Rating rows receive the same ID as ParentId, and Cleanup unregisters it.
            Messenger.Default.Register<string>(this, this.ID, RefreshDetails);
            SetButtonsAccessibility(inspectionSummary);
            _inspectionSummary = inspectionSummary;
            if (_inspectionSummary != null)
            {
                // Send to office shows only in vessel view and only when the inspection has both a
                // template id and a report status.
                IsSendToOfficeVisible = IsVesselView &&
                                        !string.IsNullOrWhiteSpace(_inspectionSummary.TplId) &&
                                        !string.IsNullOrWhiteSpace(_inspectionSummary.IalIdReportStatus);
            }
            else
            {
                IsSendToOfficeVisible = false;
            }

            HasQAReportPrintAccess = VMService.ModuleService.GetSecurityKey("Inspection", "95D58428-5AA8-476D-92F8-3456CB30C16B").Permission;
        }

        /// <summary>
        /// Parameterless constructor that builds on the design-time navigation context.
        /// </summary>
        public ReportsSummaryTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "OVERVIEW")
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Reads ids from the Parameter property rather than from the argument, resets the summary
        /// lists to empty, and starts GetTabData without awaiting it, so Refresh returns before any
        /// data arrives.
        /// </summary>
        public override void Refresh(VesselInspectionItemViewModel parameter)
        {
            ExtractParameters();
            TotalSummaryList = new SpecialisedObservableCollection<InspectionReportSummaryDetailViewModel>(NavigationContext);
            AverageSummaryList = new SpecialisedObservableCollection<InspectionReportSummaryDetailViewModel>(NavigationContext);
            var t = GetTabData();

        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Decides editability from report status and who may edit. With no template id or status
        /// everything stays editable and AlertMessage is unchanged. A Complete status locks
        /// editing. Otherwise editing follows VstReportEditableBy: "V" allows it in vessel view and
        /// "O" in office view. For example, status not Complete, "O", vessel view gives false and a
        /// message naming office.
        /// </summary>
        private void SetButtonsAccessibility(Contracts.DtoClasses.Inspection inspection)
        {
            AreButtonsAccessible = false;

            if (inspection != null && !string.IsNullOrWhiteSpace(inspection.TplId) && !string.IsNullOrWhiteSpace(inspection.IalIdReportStatus))
            {
                if (inspection.IalIdReportStatus == EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Complete))
                {
                    AreButtonsAccessible = false;
                    AlertMessage = "As the review is complete, report details cannot be modified.";
                }
                else
                {
                    AreButtonsAccessible = (inspection.VstReportEditableBy == "V" && IsVesselView) || ((inspection.VstReportEditableBy == "O" && !IsVesselView));
                    AlertMessage = "Currently report details and findings can only be modified by " +
                                    (inspection.VstReportEditableBy == "V" ? "vessel." : "office.");
                }
            }
            else
            {
                AreButtonsAccessible = true;
            }
        }

        /// <summary>
        /// If Parameter or its Entity is null, the id fields keep their previous values and later
        /// requests go out with them.
        /// </summary>
        private void ExtractParameters()
        {
            if (Parameter != null && Parameter.Entity != null)
            {
                _vesselId = Parameter.Entity.VesselId;
                _vesselName = Parameter.Entity.VesselName;
                _inspectionId = Parameter.Entity.InspectionId;
                _fromDate = Parameter.Entity.InspectionDate;
                _templateId = Parameter.Entity.TplId;
                _inspectionTypeId = Parameter.Entity.InspectionTypeId;
                // InspectionDate feeds both the historical request's FromDate and the current
                // report date in the copy message.
                _currentInspectionReportDate = Parameter.Entity.InspectionDate;
            }
        }

        /// <summary>
        /// Full load. Counters are zeroed first because GetFilterCounts only increments. History,
        /// template detail, role rights and the inspection record load together on one token. The
        /// summary waits for them because its request needs the previous ids set from history.
        /// </summary>
        private async Task GetTabData()
        {
            ResetSummaryStatsCount();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Task.WhenAll waits for all four; each call catches its own cancellation.
                await Task.WhenAll(GetHistoricalData(cancelToken), GetInspectionTemplateDetail(cancelToken), GetReportActionRoleRights(cancelToken), GetInspection(_inspectionId, cancelToken));
                await GetSummaryData(cancelToken);
            }
            finally
            {
                RemoveIsBusy();
            }


            // Runs after the busy indicator is released. It needs TemplateDetail for
            // FetchQuestions, and it replaces the shared token with a new one.
            await GetHierarchyInspectionRating();

            // _issId is set by the hierarchy load just above, so the agreed scale is fetched only
            // when some hierarchy row carries one.
            if (!string.IsNullOrWhiteSpace(_issId))
            {
                await GetAgreedStandardScaleDetail();
            }

            // Columns depend on TemplateDetail and on history flags, both final by this point.
            SetColumnVisibility();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Does nothing while TemplateDetail is null. Grading-scale templates show all grading
        /// columns and show the previous columns whenever that history exists. Non-grading
        /// templates hide the grading columns and show previous columns only when questions are
        /// shown. Example: non-grading, ShowQuestions false, previous history present gives
        /// ShowPreviousRatingColumn false.
        /// </summary>
        private void SetColumnVisibility()
        {
            if (TemplateDetail != null)
            {
                _showAgreedStandardScaleColumn = TemplateDetail.IsGradingScaleApplicable;
                RaisePropertyChanged(() => ShowAgreedStandardScaleColumn);

                _showGradingScaleColumn = TemplateDetail.IsGradingScaleApplicable;
                RaisePropertyChanged(() => ShowGradingScaleColumn);

                // Performance index needs both template switches; grading off hides it even if the
                // index is applicable.
                _showPerformanceIndexColumn = TemplateDetail.IsGradingScaleApplicable && TemplateDetail.IsPerformanceIndexApplicable;
                RaisePropertyChanged(() => ShowPerformanceIndexColumn);

                if (TemplateDetail.IsGradingScaleApplicable)
                {
                    _showPreviousRatingColumn = _hasPreviousInspection;
                    RaisePropertyChanged(() => ShowPreviousRatingColumn);

                    _showSecondLastRatingColumn = _hasSecondLastInspection;
                    RaisePropertyChanged(() => ShowSecondLastRatingColumn);
                }
                else
                {
                    _showPreviousRatingColumn = ShowQuestions && _hasPreviousInspection;
                    RaisePropertyChanged(() => ShowPreviousRatingColumn);

                    _showSecondLastRatingColumn = ShowQuestions && _hasSecondLastInspection;
                    RaisePropertyChanged(() => ShowSecondLastRatingColumn);
                }
            }
        }

        /// <summary>
        /// Request keyed by vessel, current inspection, date, template and inspection type.
        /// </summary>
        private HistoricalInspectionReportRequest GetHistoricalInspectionRequest()
        {
            return new HistoricalInspectionReportRequest()
            {
                VesselId = _vesselId,
                VstId = _inspectionId,
                FromDate = _fromDate,
                TplId = _templateId,
                VrpId = _inspectionTypeId
            };
        }

        /// <summary>
        /// Skips the fetch once a list exists. If the call is cancelled the list stays null, so the
        /// next refresh tries again. ExtractHistoricalData runs in both cases and ignores a null
        /// list.
        /// </summary>
        private async Task GetHistoricalData(CancellationToken cancellationToken)
        {
            if (HistoricalDataList == null)
            {
                AddIsBusy();
                var request = GetHistoricalInspectionRequest();
                try
                {
                    HistoricalDataList = await VMService.DataService.VesselServiceCoreAPI.GetHistoricalInspectionReport(request, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                ExtractHistoricalData();
            }
        }

        /// <summary>
        /// Sorts rows newest first and stores the sorted copy back in the field, so later readers
        /// of HistoricalDataList see that order. The first row becomes the previous inspection and
        /// the second the second-last one. Example: three rows dated in some order yield the newest
        /// as previous, the next as second-last, and the oldest unused.
        /// </summary>
        private void ExtractHistoricalData()
        {
            if (_historicalDataList != null && _historicalDataList.Any())
            {
                _historicalDataList = _historicalDataList.OrderByDescending(data => data.FromDate).ToList();
                foreach (var data in _historicalDataList)
                {
                    // Once a flag is true it stays true, so a later call with the same flags
                    // assigns nothing.
                    if (!_hasPreviousInspection)
                    {
                        HasPreviousInspection = true;
                        _previousInspectionId = data.VstId;
                        _previousInspectionReportDate = data.FromDate.Value;
                        PreviousInspectionDate = data.FromDate.HasValue ? data.FromDate.Value.ToString("MMM yyyy") : null;
                    }
                    else if (!_hasSecondLastInspection)
                    {
                        HasSecondLastInspection = true;
                        _secondLastInspectionId = data.VstId;
                        SecondLastInspectionDate = data.FromDate.HasValue ? data.FromDate.Value.ToString("MMM yyyy") : null;
                    }
                }
            }
        }

        /// <summary>
        /// Current inspection id first, followed by every historical id in list order.
        /// </summary>
        private List<string> GetInspectionIds()
        {
            List<string> inspectionIds = new List<string> { _inspectionId };

            if (_historicalDataList != null && _historicalDataList.Any())
            {
                inspectionIds.AddRange(_historicalDataList.Select(data => data.VstId));
            }

            return inspectionIds;
        }

        /// <summary>
        /// Starts a full reload without awaiting it; used by the refresh command, the ShowQuestions
        /// setter and a successful copy.
        /// </summary>
        private void RefreshTab()
        {
            var t = GetTabData();
        }

        /// <summary>
        /// Handed to rating rows as OnSaveAction. After a row saves, counters are zeroed and only
        /// the hierarchy is reloaded; summary data stays as it was.
        /// </summary>
        private void RefreshCollection()
        {
            ResetSummaryStatsCount();
            var t = GetHierarchyInspectionRating();
        }

        /// <summary>
        /// Reloads the whole section tree, rebuilds RatingHierarchy, records _issId and gives every
        /// top-level row the shared navigation parameter. Ends by recounting filters. The call is
        /// skipped when the inspection or vessel id is blank, which leaves an empty tree.
        /// </summary>
        private async Task GetHierarchyInspectionRating()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<InspectionRatingDetail> hierarchyRatings = null;
            InspectionReportRatingRequest request = new InspectionReportRatingRequest
            {
                VstId = _inspectionId,
                VesselId = _vesselId,
                HistoricalReports = HistoricalDataList
            };

            // FetchQuestions is sent only for templates without a grading scale; for grading
            // templates it keeps its default.
            if (request != null && TemplateDetail != null && !TemplateDetail.IsGradingScaleApplicable)
            {
                request.FetchQuestions = ShowQuestions;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    hierarchyRatings = await VMService.DataService.SSVesselInspectionManagerAPI.GetInspectionRatingHierarchy(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Each row is wrapped with the current _showQuestions value and the parameter's
            // deleted flag.
            if (hierarchyRatings != null && hierarchyRatings.Any())
            {
                RatingHierarchy = new SpecialisedObservableCollection<InspectionRatingDetailViewModel>(NavigationContext,
                    hierarchyRatings.Select(x => new InspectionRatingDetailViewModel(NavigationContext, x, _showQuestions, fromParentSummary: true)
                    {
                        IsInspectionDeleted = Parameter != null && Parameter.IsDeleted
                    }));
                _issId = hierarchyRatings.Select(x => x.IssId).Distinct().FirstOrDefault();
            }
            else
            {
                RatingHierarchy = new SpecialisedObservableCollection<InspectionRatingDetailViewModel>(NavigationContext);
                _issId = null;
            }

            // Reads Parameter.Entity without a null check, so Parameter must already be set when
            // this runs. OnSaveAction ties row saves back to RefreshCollection.
            var parameters = new InspectionNavigationParameter
            {
                InspectionTypeId = Parameter.Entity.InspectionTypeId,
                InspectionType = Parameter.Entity.InspectionTypeName,
                InspectionStartDate = Parameter.Entity.InspectionDate,
                InspectionClosedDate = Parameter.Entity.DateClosed,
                VesselId = _vesselId,
                InspectionId = _inspectionId,
                TplId = _templateId,
                AreAccessible = AreButtonsAccessible && IsVesselInManagement,
                InspectionReportStatusId = _inspectionSummary != null && !string.IsNullOrWhiteSpace(_inspectionSummary.IalIdReportStatus) ? _inspectionSummary.IalIdReportStatus : null,
                HistoricalRatingDetails = _historicalDataList,
                InspectionDetail = Parameter,
                ParentId = ID,
                ShowQuestions = ShowQuestions,
                IsInspectionDeleted = Parameter != null && Parameter.IsDeleted,
                IsTemplateGradingScaleApplicable = TemplateDetail != null ? TemplateDetail.IsGradingScaleApplicable : false,
                VstVersionNo = _inspectionSummary?.VstVersionNo,
                IsRootAndDirectCauseMandatory = Parameter.Entity.IsRootAndDirectClauseMandatory,
                OnSaveAction = RefreshCollection
            };

            // Only top-level rows receive the parameter in this loop.
            RatingHierarchy.ToList().ForEach(rating => { rating.SetOtherDetails(parameters); });

            SetFiterAndList(RatingHierarchy.ToList());
        }

        /// <summary>
        /// Recounts from the given sections, then drops the active filter if its count fell to
        /// zero. Example: the required findings filter is on and the last missing finding gets
        /// added, so _totalRequiredFindings is 0 and ClearFilters runs rather than leaving an empty
        /// grid.
        /// </summary>
        private void SetFiterAndList(List<InspectionRatingDetailViewModel> sections)
        {
            GetFilterCounts(sections);

            if ((_isRequiredFindingsFilterApplied && _totalRequiredFindings == 0) ||
                (_isPendingRatingsFilterApplied && _totalPendingRatings == 0) ||
                (_isSectionBelowAvgStandardScaleFilterApplied && _totalSectionBelowAgreedStdScale == 0) ||
                (_isRequiredPhotographFilterApplied && _totalRequiredPhotograph == 0) ||
                (_isPendingQuestionFilterApplied && _totalPendingQuestions == 0))
            {
                ClearFilters();
            }
        }

        /// <summary>
        /// Walks the tree recursively and adds to the counters, so they must be zeroed beforehand.
        /// Section statistics count leaf rows and parent rows whose name is clickable. Nullable
        /// flags count only when explicitly false; null is skipped.
        /// </summary>
        private void GetFilterCounts(List<InspectionRatingDetailViewModel> sections)
        {
            if (sections != null && sections.Any())
            {
                sections.ForEach(x =>
                {
                    if (!x.IsParent || x.IsSectionNameClickable)
                    {
                        if (x.IsCurrentRatingBelowGeneralStandardScale)
                        {
                            _totalSectionBelowAgreedStdScale++;
                            RaisePropertyChanged(() => TotalSectionBelowAgreedStdScale);
                        }

                        if (x.IsSectionRatingRequired)
                        {
                            _totalRequiredRatings++;
                            RaisePropertyChanged(() => TotalRequiredRatings);
                        }

                        if (x.IsRequiredRatingIncomplete)
                        {
                            _totalPendingRatings++;
                            RaisePropertyChanged(() => TotalPendingRatings);
                        }

                        // Example: RequiredFindingsAdded false adds one, while null or true adds
                        // nothing.
                        if (x.RequiredFindingsAdded != null && x.RequiredFindingsAdded == false)
                        {
                            _totalRequiredFindings++;
                            RaisePropertyChanged(() => TotalRequiredFindings);
                        }

                        if (x.RequiredPhotographAttached != null && x.RequiredPhotographAttached == false)
                        {
                            _totalRequiredPhotograph++;
                            RaisePropertyChanged(() => TotalRequiredPhotograph);
                        }

                        // With questions hidden, pending questions are counted on section rows.
                        // With questions shown, the IsQuestion branch below counts them on the
                        // question rows instead.
                        if (!ShowQuestions && x.IsRequiredQuestionAnswered != null && x.IsRequiredQuestionAnswered == false)
                        {
                            _totalPendingQuestions++;
                            RaisePropertyChanged(() => TotalPendingQuestions);
                        }
                    }
                    if (x.IsQuestion)
                    {
                        if (x.IsRequiredQuestionAnswered != null && x.IsRequiredQuestionAnswered == false)
                        {
                            _totalPendingQuestions++;
                            RaisePropertyChanged(() => TotalPendingQuestions);
                        }
                    }

                    // Children are counted by the same rules at every depth.
                    if (x.ChildSectionRatings != null && x.ChildSectionRatings.Any())
                    {
                        GetFilterCounts(x.ChildSectionRatings.ToList());
                    }
                });
            }
        }

        /// <summary>
        /// Previous and second-last ids are null when history had no rows.
        /// </summary>
        private InspectionReportSummaryRequest GetSummaryRequest()
        {
            return new InspectionReportSummaryRequest
            {
                InspectionId = _inspectionId,
                VesselId = _vesselId,
                PreviousInspectionId = _previousInspectionId,
                SecondLastInspectionId = _secondLastInspectionId
            };
        }

        /// <summary>
        /// Fetches summary rows, builds the TOTAL and AVERAGE lists, and compares the first row's
        /// current reading with its previous reading. If the fetch is cancelled, _reportSummaryData
        /// keeps the earlier result and the lists are rebuilt from it. When a header is absent, its
        /// list keeps whatever it held before.
        /// </summary>
        private async Task GetSummaryData(CancellationToken cancellationToken)
        {
            AddIsBusy();
            var request = GetSummaryRequest();

            try
            {
                if (request != null)
                {
                    _reportSummaryData = await VMService.DataService.VesselServiceCoreAPI.GetReportSummaryList(request, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_reportSummaryData != null && _reportSummaryData.Any())
            {
                if (_reportSummaryData.Any(x => x.Header == "TOTAL"))
                {
                    TotalSummaryList = new SpecialisedObservableCollection<InspectionReportSummaryDetailViewModel>(NavigationContext,
                        _reportSummaryData.Where(x => x.Header == "TOTAL").Select(y => new InspectionReportSummaryDetailViewModel(y, NavigationContext)));

                    // Only the first TOTAL row feeds the headline comparison.
                    var _previousTotal = TotalSummaryList.FirstOrDefault().GeneralConditionPreviousReading;
                    _currentReportTotal = TotalSummaryList.FirstOrDefault().GeneralConditionCurrentReport;
                    RaisePropertyChanged(() => CurrentReportTotal);

                    // Example: current 7.5 and previous 8.0 give below true and above false; equal
                    // values give both false.
                    if (_previousTotal != null)
                    {
                        _isCurrentReportTotalAbovePreviousReportTotal = _currentReportTotal > _previousTotal && _currentReportTotal != null && _previousTotal != null;
                        RaisePropertyChanged(() => IsCurrentReportTotalAbovePreviousReportTotal);

                        _isCurrentReportTotalBelowPreviousReportTotal = _currentReportTotal < _previousTotal && _currentReportTotal != null && _previousTotal != null;
                        RaisePropertyChanged(() => IsCurrentReportTotalBelowPreviousReportTotal);
                    }
                }

                if (_reportSummaryData.Any(x => x.Header == "AVERAGE"))
                {
                    AverageSummaryList = new SpecialisedObservableCollection<InspectionReportSummaryDetailViewModel>(NavigationContext,
                        _reportSummaryData.Where(x => x.Header == "AVERAGE").Select(y => new InspectionReportSummaryDetailViewModel(y, NavigationContext)));

                    // Same comparison for the first AVERAGE row.
                    var _previousAverage = AverageSummaryList.FirstOrDefault().GeneralConditionPreviousReading;
                    _currentReportAverage = AverageSummaryList.FirstOrDefault().GeneralConditionCurrentReport;
                    RaisePropertyChanged(() => CurrentReportAverage);

                    if (_previousAverage != null)
                    {
                        _isCurrentReportAverageAbovePreviousReportAverage = _currentReportAverage > _previousAverage && _currentReportAverage != null && _previousAverage != null;
                        RaisePropertyChanged(() => IsCurrentReportAverageAbovePreviousReportAverage);

                        _isCurrentReportAverageBelowPreviousReportAverage = _currentReportAverage < _previousAverage && _currentReportAverage != null && _previousAverage != null;
                        RaisePropertyChanged(() => IsCurrentReportAverageBelowPreviousReportAverage);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled only in office view with the detail report permission. Each evaluation also
        /// updates IsPrintButtonVisible.
        /// </summary>
        private bool CanPrintDetailReport()
        {
            IsPrintButtonVisible = !IsVesselView && VMService.ModuleService.GetSecurityKey("Inspection", "9D47ACA5-255C-4A1D-BD96-B0AE6E1A5435").Permission;
            return IsPrintButtonVisible;
        }
        /// <summary>
        /// Opens the format chooser with PDF and Excel; the chosen format comes back through
        /// ExportToPdfAndExcelFormat.
        /// </summary>
        private void PrintDetailReport()
        {
            IsDropdownOpen = false;
            VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext, "Print Report Detail",
              new List<ReportExportTypes>()
              { ReportExportTypes.PDF, ReportExportTypes.Excel }, ExportToPdfAndExcelFormat);
        }

        /// <summary>
        /// Asks the service to generate the detail report in the chosen format. A non-blank result
        /// counts as success. A cancelled or blank result shows the failure alert.
        /// </summary>
        private async Task PrintVesselInspectionReport(ReportExportTypes reportFormat)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();
            InspectionVIRReportRequest request = new InspectionVIRReportRequest
            {
                VesselId = _vesselId,
                ReportExportType = reportFormat,
                InspectionId = _inspectionId
            };

            string vesselInspectionReport = string.Empty;

            AddIsBusy();
            try
            {
                vesselInspectionReport = await VMService.DataService.VesselServiceCoreAPI
                             .GenerateVesselInspectionReport(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(vesselInspectionReport))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.InspectionDetailReportDownloadSuccessMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, Messages.InspectionDetailReportDownloadFailureMessage);
            }
        }

        /// <summary>
        /// Loads template detail once per instance. A blank template id or a cancelled call still
        /// stores an empty view model. Questions are shown by default for templates without a
        /// grading scale and hidden otherwise, and the change is raised by hand so the
        /// ShowQuestions setter does not start a reload.
        /// </summary>
        private async Task GetInspectionTemplateDetail(CancellationToken cancellationToken)
        {
            if (TemplateDetail != null)
            {
                return;
            }

            AddIsBusy();
            InspectionTemplateDetail response = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_templateId))
                {
                    response = await VMService.DataService.MaintainerService.GetInspectionTemplateDetail(_templateId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                TemplateDetail = new InspectionTemplateDetailViewModel(response, NavigationContext);
            }
            else
            {
                TemplateDetail = new InspectionTemplateDetailViewModel(NavigationContext);
            }

            if (TemplateDetail != null)
            {
                // Called on whichever view model was stored, loaded or empty.
                TemplateDetail.SetStartMarkDirty();
            }

            if (TemplateDetail != null && !TemplateDetail.IsGradingScaleApplicable)
            {
                _showQuestions = true;
            }
            else
            {
                _showQuestions = false;
            }

            RaisePropertyChanged(() => ShowQuestions);
        }

        /// <summary>
        /// Fetches the agreed standard scale for the vessel and _issId on a fresh token. It stores
        /// null when nothing comes back or the call is skipped or cancelled.
        /// </summary>
        private async Task GetAgreedStandardScaleDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            VesselInspectionTemplateDetail detail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_issId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    detail = await VMService.DataService.VesselServiceCoreAPI.GetAgreedStandardScaleTemplateDetail(new Framework.Common.Model.VesselDetails.GetAgreedStandardScaleTemplateDetailRequest
                    {
                        VesselId = _vesselId,
                        IssId = _issId
                    }, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (detail != null)
            {
                AgreedStandardScaleTemplateDetail = new VesselInspectionTemplateDetailViewModel(detail, NavigationContext);
            }
            else
            {
                AgreedStandardScaleTemplateDetail = null;
            }
        }

        /// <summary>
        /// Message handler for a partial refresh of one top-level section. It marks the overview
        /// for notification and zeroes counters before the async reload recounts them.
        /// </summary>
        private void RefreshDetails(string topParentSectionId)
        {
            _isOverviewTabRefresh = true;
            _topParentSectionId = topParentSectionId;
            ResetSummaryStatsCount();
            var t = RefreshDetailsAsync();
        }

        /// <summary>
        /// Order: summary totals, then the changed section's subtree, then the inspection record.
        /// The last step runs with a default token so it cannot be cancelled. History and template
        /// detail are not reloaded here.
        /// </summary>
        private async Task RefreshDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();
            await GetSummaryData(cancellationToken);
            await GetSelectedHierarchyInspectionRating();
            await GetInspection(_inspectionId, default);
        }
        /// <summary>
        /// Fetches only the section named by _topParentSectionId and swaps the rebuilt top-level
        /// rows into RatingHierarchy by VisId, keeping expanded nodes open. It then recounts
        /// filters over the whole tree. The call is skipped when any of the three ids is blank.
        /// </summary>
        private async Task GetSelectedHierarchyInspectionRating()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<InspectionRatingDetail> hierarchyRatings = null;
            InspectionReportRatingRequest request = new InspectionReportRatingRequest
            {
                VstId = _inspectionId,
                VesselId = _vesselId,
                HistoricalReports = HistoricalDataList,
                SectionId = _topParentSectionId
            };

            if (request != null && TemplateDetail != null && !TemplateDetail.IsGradingScaleApplicable)
            {
                request.FetchQuestions = ShowQuestions;
            }

            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VstId) && !string.IsNullOrWhiteSpace(request.VesselId) &&
                    !string.IsNullOrWhiteSpace(request.SectionId))
                {
                    hierarchyRatings = await VMService.DataService.SSVesselInspectionManagerAPI.GetInspectionRatingHierarchy(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (hierarchyRatings != null && hierarchyRatings.Any())
            {
                var sectionRating = new SpecialisedObservableCollection<InspectionRatingDetailViewModel>(NavigationContext,
                    hierarchyRatings.Select(x => new InspectionRatingDetailViewModel(NavigationContext, x, _showQuestions, fromParentSummary: true)
                    {
                        IsInspectionDeleted = Parameter != null && Parameter.IsDeleted
                    }));

                // Same per-row parameter as the full load, so edits made in the refreshed rows
                // route saves to RefreshCollection.
                var parameters = new InspectionNavigationParameter
                {
                    InspectionTypeId = Parameter.Entity.InspectionTypeId,
                    InspectionType = Parameter.Entity.InspectionTypeName,
                    InspectionStartDate = Parameter.Entity.InspectionDate,
                    VesselId = _vesselId,
                    InspectionId = _inspectionId,
                    TplId = _templateId,
                    AreAccessible = AreButtonsAccessible && IsVesselInManagement,
                    InspectionReportStatusId = _inspectionSummary != null && !string.IsNullOrWhiteSpace(_inspectionSummary.IalIdReportStatus) ? _inspectionSummary.IalIdReportStatus : null,
                    HistoricalRatingDetails = _historicalDataList,
                    InspectionDetail = Parameter,
                    ParentId = ID,
                    ShowQuestions = ShowQuestions,
                    IsInspectionDeleted = Parameter != null && Parameter.IsDeleted,
                    IsTemplateGradingScaleApplicable = TemplateDetail != null ? TemplateDetail.IsGradingScaleApplicable : false,
                    VstVersionNo = _inspectionSummary?.VstVersionNo,
                    IsRootAndDirectCauseMandatory = Parameter.Entity.IsRootAndDirectClauseMandatory,
                    OnSaveAction = RefreshCollection
                };

                sectionRating.ToList().ForEach(rating => { rating.SetOtherDetails(parameters); });

                if (sectionRating != null && sectionRating.Any())
                {
                    UpdateHierarchyList(sectionRating.ToList());
                }
            }

            // Runs even when nothing was fetched, so RatingHierarchy must already exist from a
            // full load.
            SetFiterAndList(RatingHierarchy.ToList());
            RaiseCommandChanges();
        }

        /// <summary>
        /// Copies expanded state first, then replaces matching entries in place by index. Fetched
        /// rows with no VisId match in the current tree are not added.
        /// </summary>
        private void UpdateHierarchyList(List<InspectionRatingDetailViewModel> sectionRating)
        {
            if (RatingHierarchy != null && sectionRating != null)
            {
                SetExpandedNodes(sectionRating, RatingHierarchy);
                sectionRating.ForEach(section =>
                {
                    var obj = RatingHierarchy.FirstOrDefault(x => x.VisId == section.VisId);
                    if (obj != null)
                    {
                        var index = RatingHierarchy.IndexOf(obj);
                        if (index != -1)
                        {
                            RatingHierarchy[index] = section;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Flattens both trees. For each node currently expanded, it marks the fetched node with
        /// the same VisId as expanded. It never collapses a fetched node. Example: old section A is
        /// expanded and old B collapsed, so new A opens and new B keeps its constructed state.
        /// </summary>
        private void SetExpandedNodes(List<InspectionRatingDetailViewModel> sectionRating, SpecialisedObservableCollection<InspectionRatingDetailViewModel> ratingHierarchy)
        {
            List<InspectionRatingDetailViewModel> savedSectionHierarchy = new List<InspectionRatingDetailViewModel>();
            foreach (var rating in sectionRating)
            {
                foreach (var node in GetFlatList(rating))
                {
                    savedSectionHierarchy.Add(node);
                }
            }

            List<InspectionRatingDetailViewModel> updatedSectionHierarchy = new List<InspectionRatingDetailViewModel>();
            foreach (var rating in ratingHierarchy)
            {
                foreach (var node in GetFlatList(rating))
                {
                    updatedSectionHierarchy.Add(node);
                }
            }

            updatedSectionHierarchy.ForEach(section =>
            {
                if (section.IsExpanded)
                {
                    var obj = savedSectionHierarchy.FirstOrDefault(x => x.VisId == section.VisId);
                    if (obj != null)
                    {
                        obj.IsExpanded = section.IsExpanded;
                    }
                }
            });
        }

        /// <summary>
        /// Lazy pre-order walk using a stack. Children are pushed in order and so are yielded in
        /// reverse sibling order. Every node's ChildSectionRatings must be non-null.
        /// </summary>
        public IEnumerable<InspectionRatingDetailViewModel> GetFlatList(InspectionRatingDetailViewModel root)
        {
            var nodes = new Stack<InspectionRatingDetailViewModel>(new[] { root });

            while (nodes.Any())
            {
                var node = nodes.Pop();
                yield return node;
                foreach (var n in node.ChildSectionRatings) nodes.Push(n);
            }
        }

        /// <summary>
        /// Requires the STQC right in _availableRoleRights, a non-deleted inspection and a vessel
        /// under management. Rights are loaded only in vessel view, so in office view this stays
        /// false.
        /// </summary>
        private bool CanSend()
        {
            return _availableRoleRights != null && Parameter != null && !Parameter.IsDeleted
                && _availableRoleRights.Any(x => x == EnumsHelper.GetKeyValue(InspectionManagerReportStatus.STQC)) && IsVesselInManagement;
        }

        private void SendReport()
        {
            var t = ValidateVesselInspectionReportAsync(true);
        }

        /// <summary>
        /// Validates the report before sending. If a rating, finding, photograph or required answer
        /// is missing, or a required executive summary is missing, the alert view opens with the
        /// details. Otherwise the completion confirmation opens with the send flag and this tab's
        /// ID. A null response, such as after cancellation, takes the confirmation path.
        /// _inspectionSummary must be non-null.
        /// </summary>
        private async Task ValidateVesselInspectionReportAsync(bool isSendToOffice)
        {
            AddIsBusy();
            ValidateInspectionReportResponse response = null;
            ValidateInspectionReportResponseViewModel responseVM = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            var reportRequest = new ValidateInspectionReportRequest
            {
                InspectionId = _inspectionSummary.InspectionId,
                TemplateId = _inspectionSummary.TplId,
                VesselId = _inspectionSummary.VesselId
            };

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.ValidateVesselInspectionReport(reportRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                responseVM = new ValidateInspectionReportResponseViewModel(response, NavigationContext);
            }

            if (responseVM != null && (responseVM.IsRatingMissing || responseVM.IsFindingMissing || responseVM.IsPhotographMissing || !responseVM.AllRequiredQuestionsAnswered ||
                (TemplateDetail != null && TemplateDetail.IsExecutiveSummaryRequired && responseVM.IsSummaryMissing)))
            {
                // The summary line in the alert view appears only when the template requires an
                // executive summary.
                responseVM.IsExecutiveSummaryVisible = TemplateDetail != null ? TemplateDetail.IsExecutiveSummaryRequired : false;
                VMService.ModuleNavigationService.Inspection.NavigateWorkflowAlertReportView(NavigationContext, new InspectionNavigationParameter
                {
                    InspectionId = _inspectionSummary.InspectionId,
                    SharedObject = responseVM
                });
            }
            else
            {
                VMService.ModuleNavigationService.Inspection.NavigateConfirmCompleteReportView(NavigationContext, new InspectionNavigationParameter
                {
                    InspectionId = _inspectionSummary.InspectionId,
                    IsSendToOffice = isSendToOffice,
                    ParentId = ID
                });
            }
        }

        /// <summary>
        /// Loads rights only in vessel view with a known inspection. On cancellation it returns,
        /// and the finally block still clears busy.
        /// </summary>
        private async Task GetReportActionRoleRights(CancellationToken cancellationToken)
        {
            AddIsBusy();
            try
            {
                if (IsVesselView && _inspectionSummary != null)
                    _availableRoleRights = await VMService.DataService.VesselServiceCoreAPI.GetVIRControlRights(_inspectionSummary.InspectionId, cancellationToken);

            }
            catch (OperationCanceledException) { return; }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Re-evaluates the eight commands whose CanExecute depends on loaded data, selection or
        /// filter state. Reading each property creates the command if needed, so none is null here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            SendReportCommand?.RaiseCanExecuteChanged();
            ClearFilterCommand?.RaiseCanExecuteChanged();
            PrintReportDetailCommand?.RaiseCanExecuteChanged();
            PrintReportSummaryCommand?.RaiseCanExecuteChanged();
            PrintInspectionQACommand?.RaiseCanExecuteChanged();
            DownloadAllPhotographsCommand?.RaiseCanExecuteChanged();
            CopyPreviousReportDetailCommand?.RaiseCanExecuteChanged();
            PrintPreviousInspectionPhotographReportCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Zeroes all six counters and raises each change, so the view shows zero until recounting
        /// finishes.
        /// </summary>
        private void ResetSummaryStatsCount()
        {
            _totalSectionBelowAgreedStdScale = 0;
            RaisePropertyChanged(() => TotalSectionBelowAgreedStdScale);

            _totalRequiredFindings = 0;
            RaisePropertyChanged(() => TotalRequiredFindings);

            _totalPendingRatings = 0;
            RaisePropertyChanged(() => TotalPendingRatings);

            _totalRequiredRatings = 0;
            RaisePropertyChanged(() => TotalRequiredRatings);

            _totalRequiredPhotograph = 0;
            RaisePropertyChanged(() => TotalRequiredPhotograph);

            _totalPendingQuestions = 0;
            RaisePropertyChanged(() => TotalPendingQuestions);
        }

        /// <summary>
        /// Clears existing filters, sets this flag, then filters a fixed column of the active grid
        /// on a distinct value.
        /// </summary>
        private void FilterListBySectionBelowAvgStandardScale()
        {
            ClearFilters();
            _isSectionBelowAvgStandardScaleFilterApplied = true;
            SetFilter(3, true);
        }

        private void FilterListByRequiredFindings()
        {
            ClearFilters();
            _isRequiredFindingsFilterApplied = true;
            SetFilter(4, false);
        }

        private void FilterListByPendingRatings()
        {
            ClearFilters();
            _isPendingRatingsFilterApplied = true;
            SetFilter(5, true);
        }

        private void FilterListByRequiredRatings()
        {
            ClearFilters();
            _isRequiredRatingsFilterApplied = true;
            SetFilter(6, true);
        }

        /// <summary>
        /// Column position depends on which grid is active. TemplateDetail must be loaded, since it
        /// is dereferenced here.
        /// </summary>
        private void FilterListByRequiredPhotograph()
        {
            ClearFilters();
            _isRequiredPhotographFilterApplied = true;
            if (TemplateDetail.IsGradingScaleApplicable)
            {
                SetFilter(7, false);
            }
            else
            {
                SetFilter(3, false);
            }
        }

        private void FilterListByPendingRequiredQuestions()
        {
            ClearFilters();
            _isPendingQuestionFilterApplied = true;
            if (TemplateDetail.IsGradingScaleApplicable)
            {
                SetFilter(8, false);
            }
            else
            {
                SetFilter(2, false);
            }
        }

        /// <summary>
        /// Picks the grid by the template's grading flag and adds the value to that column's
        /// distinct filter. Notifications are suspended around the change so the grid applies it
        /// once. The chosen static grid must have been attached by the view.
        /// </summary>
        private void SetFilter(int columnIndex, object value)
        {
            GridViewColumn column = null;
            if (TemplateDetail.IsGradingScaleApplicable)
            {
                column = treeListView.Columns[columnIndex];
            }
            else
            {
                column = treeListViewNoGradingScale.Columns[columnIndex];
            }

            if (column != null)
            {
                var columnFilterDescriptor = column.ColumnFilterDescriptor;

                columnFilterDescriptor.SuspendNotifications();
                columnFilterDescriptor.DistinctFilter.AddDistinctValue(value);
                columnFilterDescriptor.ResumeNotifications();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// True while any of the six filter flags is set.
        /// </summary>
        private bool CanClearFilters()
        {
            return _isSectionBelowAvgStandardScaleFilterApplied || _isPendingRatingsFilterApplied ||
            _isRequiredFindingsFilterApplied || _isRequiredRatingsFilterApplied || _isRequiredPhotographFilterApplied
            || _isPendingQuestionFilterApplied;
        }

        /// <summary>
        /// Clears every column filter on both grids, each under one suspended notification batch,
        /// then resets all flags and re-evaluates commands. Either grid may be absent and is
        /// skipped.
        /// </summary>
        private void ClearFilters()
        {
            if (treeListView != null)
            {
                treeListView.FilterDescriptors.SuspendNotifications();
                foreach (var column in treeListView.Columns)
                {
                    column.ClearFilters();
                }
                treeListView.FilterDescriptors.ResumeNotifications();
            }

            if (treeListViewNoGradingScale != null)
            {
                treeListViewNoGradingScale.FilterDescriptors.SuspendNotifications();
                foreach (var column in treeListViewNoGradingScale.Columns)
                {
                    column.ClearFilters();
                }
                treeListViewNoGradingScale.FilterDescriptors.ResumeNotifications();
            }

            _isSectionBelowAvgStandardScaleFilterApplied = false;
            _isRequiredFindingsFilterApplied = false;
            _isPendingRatingsFilterApplied = false;
            _isRequiredRatingsFilterApplied = false;
            _isRequiredPhotographFilterApplied = false;
            _isPendingQuestionFilterApplied = false;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches the latest inspection record and recomputes button access and the alert message
        /// from it. After a partial refresh, it sends the overview refresh message once with the
        /// inspection id, then replaces Inspection. A blank id or a null record changes nothing.
        /// </summary>
        private async Task GetInspection(string inspectionId, CancellationToken token)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(inspectionId))
                {
                    var inspection = await VMService.DataService.VesselServiceCoreAPI.GetInspectionByInspectionId(inspectionId, token);
                    if (inspection != null)
                    {
                        SetButtonsAccessibility(inspection);
                        if (_isOverviewTabRefresh)
                        {
                            Messenger.Default.Send<string>(inspectionId, "RefreshOverviewPageFromReportTab");
                            _isOverviewTabRefresh = false;
                        }

                        Inspection = new InspectionLiteViewModel(inspection, NavigationContext);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }

        /// <summary>
        /// Marks the overview for notification and reloads the inspection record on a default
        /// token.
        /// </summary>
        private void RefreshInspectionDetail(string inspectionId)
        {
            if (!string.IsNullOrWhiteSpace(inspectionId))
            {
                _isOverviewTabRefresh = true;
                var t = GetInspection(inspectionId, default);
            }
        }

        /// <summary>
        /// Unregisters the message handler, cleans up and releases the owned lists and child view
        /// models, and clears both static grid references. Clearing the statics also affects any
        /// other instance. Command fields are nulled, so a later getter would build new commands.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, ID, RefreshDetails);

            if (_historicalDataList != null)
            {
                _historicalDataList.Clear();
                _historicalDataList = null;
            }

            if (_totalSummaryList != null)
            {
                _totalSummaryList.Cleanup();
                _totalSummaryList = null;
            }

            if (_averageSummaryList != null)
            {
                _averageSummaryList.Cleanup();
                _averageSummaryList = null;
            }

            if (_reportSummaryData != null)
            {
                _reportSummaryData.Clear();
                _reportSummaryData = null;
            }

            if (_ratingHierarchy != null)
            {
                _ratingHierarchy.Cleanup();
                _ratingHierarchy = null;
            }

            if (_templateDetail != null)
            {
                _templateDetail.Cleanup();
                _templateDetail = null;
            }

            if (_agreedStandardScaleTemplateDetail != null)
            {
                _agreedStandardScaleTemplateDetail.Cleanup();
                _agreedStandardScaleTemplateDetail = null;
            }

            if (treeListView != null)
            {
                treeListView = null;
            }

            if (treeListViewNoGradingScale != null)
            {
                treeListViewNoGradingScale = null;
            }

            if (_inspection != null)
            {
                _inspection.Cleanup();
                _inspection = null;
            }

            _refreshCommand = null;
            _printReportDetailCommand = null;
            _sendReportCommand = null;
            _requiredFindingsFilterCommand = null;
            _requiredRatingsFilterCommand = null;
            _pendingRatingsFilterCommand = null;
            _sectionBelowAvgStdScaleFilterCommand = null;
            _requiredPhotographFilterCommand = null;
            _clearFilterCommand = null;
            _printReportSummaryCommand = null;
            _printInspectionQACommand = null;
            _setSectionNameFilterCommand = null;
            _downloadAllPhotographsCommand = null;
            _copyPreviousReportDetailCommand = null;
            _printBlankTemplateReportCommand = null;
            _printQABlankTemplateReportCommand = null;
            _printPhotographReportCommand = null;
            _printPreviousInspectionPhotographReportCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Callback from the format chooser; starts the detail report export without awaiting it.
        /// </summary>
        private void ExportToPdfAndExcelFormat(ReportExportTypes reportFormat)
        {
            var t = PrintVesselInspectionReport(reportFormat);
        }

        /// <summary>
        /// Enabled purely by a fixed security key permission.
        /// </summary>
        private bool CanPrintSummaryReport()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "974BBFBC-8A14-4965-921E-E9E7D1DEB109").Permission;
        }
        /// <summary>
        /// Format chooser for the summary report; the choice goes to PrintReportDetailByFormat.
        /// </summary>
        private void PrintReportSummary()
        {
            IsDropdownOpen = false;
            VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext, "Print Report Summary",
             new List<ReportExportTypes>()
             { ReportExportTypes.PDF, ReportExportTypes.Excel }, PrintReportDetailByFormat);
        }

        private void PrintReportDetailByFormat(ReportExportTypes reportFormat)
        {
            var t = PrintReportDetailAsync(reportFormat);
        }

        /// <summary>
        /// Generates the summary report. As with the detail report, a blank or cancelled result
        /// shows the failure alert.
        /// </summary>
        private async Task PrintReportDetailAsync(ReportExportTypes reportFormat)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();


            InspectionVIRReportRequest request = new InspectionVIRReportRequest
            {
                VesselId = _vesselId,
                ReportExportType = reportFormat,
                InspectionId = _inspectionId
            };

            string vesselInspectionReport = string.Empty;
            try
            {
                vesselInspectionReport = await VMService.DataService.VesselServiceCoreAPI
                             .GenerateVesselInspectionSummaryReport(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(vesselInspectionReport))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.InspectionSummaryReportDownloadSuccessMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, Messages.InspectionSummaryReportDownloadFailureMessage);
            }
        }

        /// <summary>
        /// Permission check for the photograph report.
        /// </summary>
        private bool CanPrintPhotographReport()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "4CFC5E99-7F63-4980-9AAC-77C5A46AA301").Permission;
        }

        private void PrintPhotographReport()
        {
            IsDropdownOpen = false;
            VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext, "Print Report Photograph",
                 new List<ReportExportTypes>()
                 { ReportExportTypes.PDF, ReportExportTypes.Excel }, PrintReportPhotographByFormat);
        }

        private void PrintReportPhotographByFormat(ReportExportTypes reportFormat)
        {
            var t = PrintPhotographReportAsync(reportFormat);
        }

        /// <summary>
        /// Generates the photograph report and reports success only for a non-blank result.
        /// </summary>
        private async Task PrintPhotographReportAsync(ReportExportTypes reportFormat)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();


            InspectionVIRReportRequest request = new InspectionVIRReportRequest
            {
                VesselId = _vesselId,
                ReportExportType = reportFormat,
                InspectionId = _inspectionId
            };

            string vesselInspectionReport = string.Empty;
            try
            {
                vesselInspectionReport = await VMService.DataService.VesselServiceCoreAPI
                             .GenerateVesselInspectionPhotographReport(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(vesselInspectionReport))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.InspectionPhotographReportDownloadSuccessMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, Messages.InspectionPhotographReportDownloadFailureMessage);
            }
        }

        /// <summary>
        /// Creates the progress reporter once and subscribes to completion. Completion detaches the
        /// handler and clears Progress.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Needs both vessel and inspection ids.
        /// </summary>
        private bool CanPrintInspectionQAReport()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionId);
        }

        private void PrintInspectionQAReport()
        {
            var t = PrintInspectionQAReportAsync();
        }

        /// <summary>
        /// Always requests PDF and reports the outcome with the QA-specific messages.
        /// </summary>
        private async Task PrintInspectionQAReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();


            InspectionVIRReportRequest request = new InspectionVIRReportRequest
            {
                VesselId = _vesselId,
                ReportExportType = ReportExportTypes.PDF,
                InspectionId = _inspectionId
            };

            string vesselInspectionQAReport = string.Empty;
            try
            {
                vesselInspectionQAReport = await VMService.DataService.VesselServiceCoreAPI
                             .GenerateVesselInspectionQAReport(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(vesselInspectionQAReport))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.InspectionQAReportDownloadSuccessMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, Messages.InspectionQAReportDownloadFailureMessage);
            }
        }

        /// <summary>
        /// Feeds the section-name column filter with every node in the tree, including nested ones.
        /// Question rows use their question text when the section name is null. Duplicate names are
        /// passed through as they are.
        /// </summary>
        private void SetSectionNameFilter(GridViewDistinctValuesLoadingEventArgs eventArgs)
        {
            if (RatingHierarchy != null && RatingHierarchy.Any())
            {
                List<InspectionRatingDetailViewModel> sectionHierarchy = new List<InspectionRatingDetailViewModel>();
                foreach (var rating in RatingHierarchy)
                {
                    foreach (var node in GetFlatList(rating))
                    {
                        sectionHierarchy.Add(node);
                    }
                }
                if (eventArgs != null)
                {
                    eventArgs.ItemsSource = sectionHierarchy.Select(x => x.SectionName ?? x.Question);
                }
            }
        }

        /// <summary>
        /// Needs the download permission and at least one top-level row with a positive attachment
        /// count; a null count does not qualify.
        /// </summary>
        private bool CanDownloadAllPhotographs()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "87CBDFBC-8862-40D9-8003-A9B70AB42602").Permission &&
                RatingHierarchy != null && RatingHierarchy.Any(x => x.TotalAttachmentCount > 0);
        }

        /// <summary>
        /// Sums top-level attachment counts for the prompt. Example: rows with 3, 0 and 2 give 5.
        /// The download starts only on an explicit yes.
        /// </summary>
        private void DownloadAllPhotographs()
        {
            var count = RatingHierarchy.Where(x => x.TotalAttachmentCount > 0).Sum(y => y.TotalAttachmentCount ?? 0);
            VMService.DialogService.Confirm($"Are you sure you want to download {count} photograph(s) & documents(s)?",
            confirm =>
            {
                if (confirm == true)
                {
                    var t = DownloadAllPhotographsAsync();
                }
            });
        }


        /// <summary>
        /// Fetches the list of files to download. If any exist, it asks for a folder and queues a
        /// cloud download into it. Cancelling the fetch or the folder dialog, or an empty list,
        /// ends without downloading.
        /// </summary>
        private async Task DownloadAllPhotographsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<DownloadPhotographResponse> result = null;
            DownloadPhotographRequest request = new DownloadPhotographRequest
            {
                VesselId = _vesselId,
                VstId = _inspectionId
            };

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetPhotograhsToDownload(request, cancelToken);
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }

            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (result != null && result.Any())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var folderPath = dialog.SelectedPath;

                    if (!string.IsNullOrWhiteSpace(_vesselName))
                    {
                        // Adds a subfolder named after the vessel plus the current time. The
                        // format uses spaces instead of colons, since colons are not allowed in
                        // Windows folder names. With a blank vessel name, files go straight into
                        // the chosen folder.
                        folderPath = System.IO.Path.Combine(folderPath, _vesselName + "_" + DateTime.Now.ToString("dd MMM yyyy HH mm"));
                        if (!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                    }


                    // Queues the download with files hidden from the on-screen list and not opened
                    // afterwards.
                    VMService.DataService.DocumentService.DownloadDocumentsFromCloud(new DocumentDownloadParameters
                    {
                        Parameters = new InspectionNavigationParameter
                        {
                            VesselId = _vesselId,
                            InspectionId = _inspectionId,
                            SectionHierarchy = result
                        },
                        QueueRequest = new CustomQueueRequest
                        {
                            HideDownloadedDocumentOnUI = true,
                            OpenDownloadedFile = false
                        },
                        SelectedPath = folderPath,
                        DownloadStartMessage = "Inspection Photograph(s) & documents(s) download have been queued for processing.",
                        ServiceMethod = DocumentDownloadServiceMethod.GetDocumentsByModuleId,
                        DownloadFinishSuccessMessage = "Inspection Photograph(s) & documents(s) downloaded successfully at selected location.",
                        CountMessageHeader = "Download Inspection Photograph(s) & documents(s)"
                    });
                }
            }
        }

        /// <summary>
        /// Both views need the copy permission, a vessel under management, a loaded inspection and
        /// a status other than Complete. In vessel view the status must also not be STQC and
        /// editing must belong to "V". In office view either editing belongs to "O" or the status
        /// is STQC.
        /// </summary>
        private bool CanCopyFromPreviousReportDetail()
        {
            if (IsVesselView)
            {
                return VMService.ModuleService.GetSecurityKey("Inspection", "448A78E6-A426-4DAC-8B44-7DD34A2D70BD").Permission &&
                    IsVesselInManagement && Inspection != null && Inspection.Entity != null && Inspection.Entity.IalIdReportStatus != EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Complete) &&
                    Inspection.Entity.IalIdReportStatus != EnumsHelper.GetKeyValue(InspectionManagerReportStatus.STQC) &&
                    Inspection.Entity.VstReportEditableBy == "V";
            }
            else
            {
                return VMService.ModuleService.GetSecurityKey("Inspection", "448A78E6-A426-4DAC-8B44-7DD34A2D70BD").Permission &&
                IsVesselInManagement && Inspection != null && Inspection.Entity != null && Inspection.Entity.IalIdReportStatus != EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Complete) &&
                (Inspection.Entity.VstReportEditableBy == "O" || Inspection.Entity.IalIdReportStatus == EnumsHelper.GetKeyValue(InspectionManagerReportStatus.STQC));
            }
        }

        /// <summary>
        /// Stops with an alert when history gave no previous inspection.
        /// </summary>
        private void CopyFromPreviousReportDetail()
        {
            if (string.IsNullOrWhiteSpace(_previousInspectionId))
            {
                VMService.DialogService.Alert("Previous report is not available to copy details in current report.");
                return;
            }

            var t = GetCopyDetails();
        }

        /// <summary>
        /// If the service has a copy log for this inspection, it only tells who copied, their role
        /// and when. Otherwise it asks for confirmation, with wording chosen by the template's
        /// grading flag, and copies on OK. TemplateDetail must be loaded.
        /// </summary>
        private async Task GetCopyDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            InspectionAuditLogLight copyDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionId))
                {
                    copyDetail = await VMService.DataService.VesselServiceCoreAPI.GetInspectionReportCopyDetail(_inspectionId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (copyDetail != null)
            {
                VMService.DialogService.Alert(string.Format(Messages.InspectionReportDetailAlreadyCopiedMessage, copyDetail.UserDisplayName,
                    copyDetail.UserRole, copyDetail.UpdatedOn.ToString("dd MMM yyyy HH:mm")));
            }
            else
            {
                Common.Model.DialogParameters dialogParameters = new Common.Model.DialogParameters
                {
                    Content = TemplateDetail.IsGradingScaleApplicable ? string.Format(Messages.CopyFromPreviousInspectionReportConfirmationMessage,
                    TemplateDetail.TemplateName, _previousInspectionReportDate.ToString("dd MMM yyyy"), _currentInspectionReportDate.ToString("dd MMM yyyy"))
                    : string.Format(Messages.NonGradingCopyFromPreviousInspectionReportConfirmationMessage,
                    TemplateDetail.TemplateName, _previousInspectionReportDate.ToString("dd MMM yyyy"), _currentInspectionReportDate.ToString("dd MMM yyyy")),
                    OkButtonContent = "Copy to Proceed",
                    CancelButtonContent = "Cancel",
                    Closed = delegate (bool? value)
                    {
                        if (value == true)
                        {
                            var t = CopyFromPreviousReportDetailAsync();
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
        }

        /// <summary>
        /// Copies the previous inspection's details into the current one when all three ids are
        /// set. On success it reloads the whole tab. A skipped, cancelled or unsuccessful call
        /// shows the failure alert.
        /// </summary>
        private async Task CopyFromPreviousReportDetailAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> result = null;
            CopyPreviousInspectionDetailRequest request = new CopyPreviousInspectionDetailRequest
            {
                VesselId = _vesselId,
                InspectionId = _inspectionId,
                PreviousInspectionId = _previousInspectionId
            };

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionId) && !string.IsNullOrWhiteSpace(_previousInspectionId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.CopyPreviousInspectionDetails(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if(result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inspection report detail copied succcessfully.");
                RefreshTab();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Inspection report detail copy failed.");
            }
        }

        /// <summary>
        /// Always enabled.
        /// </summary>
        private bool CanPrintBlankTemplateReport()
        {
            return true;
        }

        private void PrintBlankTemplateReport()
        {
            var t = PrintBlankTemplateDetailReportAsync();
        }

        /// <summary>
        /// Looks up the blank template report definition and forces PDF. It fills the vessel and
        /// inspection parameters and gives the folder path parameter an empty value, matching
        /// parameters by substring. Then it exports with a progress reporter. Busy and progress are
        /// cleared in finally, even on failure.
        /// </summary>
        private async Task PrintBlankTemplateDetailReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.VIR_BLANK_TEMPLATE_REPORT), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var parameter in reportRequest.ReportParameters)
                    {
                        if (parameter.ParameterName.Contains("@sVesId"))
                        {
                            parameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (parameter.ParameterName.Contains("@sInspectionId"))
                        {
                            parameter.ValueToSet = new List<object> { _inspectionId };
                        }

                        if (parameter.ParameterName.Contains("@sFolderPath"))
                        {
                            parameter.ValueToSet = new List<object> { string.Empty };
                        }
                    }

                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "No details found");
                }
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private bool CanPrintQABlankTemplateReport()
        {
            return true;
        }

        private void PrintQABlankTemplateReport()
        {
            var t = PrintQABlankTemplateReportAsync();
        }

        /// <summary>
        /// Same flow as the blank template export, for the QA blank template definition.
        /// </summary>
        private async Task PrintQABlankTemplateReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.VIR_QA_BLANK_TEMPLATE_REPORT), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var parameter in reportRequest.ReportParameters)
                    {
                        if (parameter.ParameterName.Contains("@sVesId"))
                        {
                            parameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (parameter.ParameterName.Contains("@sInspectionId"))
                        {
                            parameter.ValueToSet = new List<object> { _inspectionId };
                        }

                        if (parameter.ParameterName.Contains("@sFolderPath"))
                        {
                            parameter.ValueToSet = new List<object> { string.Empty };
                        }
                    }

                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "No details found");
                }
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Enabled only while a selected section has a SecId.
        /// </summary>
        private bool CanPrintPreviousInspectionPhotographReport()
        {
            return SelectedSectionRating != null && !string.IsNullOrWhiteSpace(SelectedSectionRating.SecId);
        }

        /// <summary>
        /// Opens the multi-inspection photograph report for the selected section. Template id and
        /// name are added only when template detail is loaded.
        /// </summary>
        private void PrintPreviousInspectionPhotographReport()
        {
            IsDropdownOpen = false;

            InspectionNavigationParameter navigationParameter = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                InspectionId = _inspectionId,
                InspectionTypeId = _inspectionTypeId
            };

            if(TemplateDetail != null)
            {
                navigationParameter.TplId = TemplateDetail.TplId;
                navigationParameter.TemplateName = TemplateDetail.TemplateName;
            }

            if(SelectedSectionRating != null)
            {
                navigationParameter.SectionId = SelectedSectionRating.SecId;
            }

            VMService.ModuleNavigationService.Inspection.NavigateToMultipleInspectionSectionPhotographReportView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Detaches the completion handler before dropping the reporter, so a finished reporter no
        /// longer calls back into this instance.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion
    }
}
