/*
 * Holds the bindable state of an inspection dashboard screen. This state includes the command
 * fields the view invokes, menu groups built on first read, collections of vessel, inspection,
 * finding and action rows, and selection flags and visibility values that switch panels. Public
 * properties write through the MvvmLight Set helper. Set stores a value and raises PropertyChanged
 * only when the new value differs from the old one, so a bound view refreshes on real changes.
 * Plain private fields, with no property in front of them, hold working values such as vessel ids,
 * dates and permissions, and never notify the view when they change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>
    /// Dashboard
    /// </summary>
    public partial class DashboardViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {

        #region Bindings

        /// <summary>
        /// Each command field's generic argument fixes the CommandParameter type the view must
        /// supply, and a parameter of another type does not reach the handler. Non-generic
        /// RelayCommand fields take no parameter.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<string> _navigateInspectionDetailCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft.DaughterCraftInspectionFindingDetailsResponseViewModel> _navigateDaughterInspectionDetailCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft.DaughterCraftInspectionFindingDetailsResponseViewModel> _navigateToFindingCommand;
        /// <summary>
        /// The parameter type matches the entries of DueInTypeList, so an item from that list can
        /// be passed straight in as the command parameter.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Contracts.Custom.Inspections.InspectionOverviewFilterResponse> _dueInDaysCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _importInspectionCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _addInspectionCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _refreshCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _importDocumentInspectionCommand;
        /// <summary>
        /// The parameter type matches the items of InspectionManagerReportList and
        /// SelectedReportItem, so a selected report row can be handed to the command as it is.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModel.InspectionManager.InspectionManagerDashboardResponseViewModel> _vesselDetailsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModel.InspectionManager.InspectionManagerDashboardResponseViewModel> _navigatePositionListCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _analysisPSCReportCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _fleetVisitationSummaryForCargoVesselCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _PSCAnalyserCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _analysisSireReportCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _analysisRiskReportCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _analysisSireRiskReportCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewPlanningCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewOutstandingFindingCommand;
        /// <summary>
        /// These ten commands all take a VesselInspectionSummariesViewModel, the same type as the
        /// items of Inspections and SelectedVessel, so each counter cell can pass its own vessel
        /// row.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectTotalInspectionsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectDueInspectionsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectOverDueInspectionsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectOutstandingInspectionsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectOverDueWithFindingsInspectionsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectTotalFindingsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectOutstandingFindingsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectOverdueFindingsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectTotalActionsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _selectNewActionsCommand;
        /// <summary>
        /// Shares its parameter type with the vessel-details and position-list commands above, so
        /// the same report row object can drive any of the three.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<InspectionManagerDashboardResponseViewModel> _navigateInspectionsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateInspectionCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateInspectionDueCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateInspectionFindingsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateInspectionActionsCommand;
        /// <summary>
        /// The parameter type matches the items of _daughterCraftInspectionFilters, so one chosen
        /// filter entry is passed per invocation.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.Framework.Common.Module.ViewModel.DaughterCraft.DaughterCraftFilterViewModel> _filterDaughterCraftInspectionCommand;


        /// <summary>
        /// Cache for AnalyticsButtons; it stays null until the property is first read.
        /// </summary>
        Framework.Common.ViewModel.Menu.MenuItemGroup _analyticsButtons;

        public EvraTo.Framework.Common.ViewModel.Menu.MenuItemGroup AnalyticsButtons
        {
            get
            {
                // The null-coalescing assignment calls GetAnalytics on the first read and stores
                // the result, so later reads return that same instance. If GetAnalytics returns
                // null, nothing is cached and the next read calls it again.
                return _analyticsButtons ?? (_analyticsButtons = GetAnalytics());
            }
        }


        /// <summary>
        /// Cache for ViewMenuGroup; it stays null until the property is first read.
        /// </summary>
        Framework.Common.ViewModel.Menu.MenuItemGroup _viewMenuGroup;

        public EvraTo.Framework.Common.ViewModel.Menu.MenuItemGroup ViewMenuGroup
        {
            get
            {
                // GetViewMenuItems runs on the first read and its result is reused afterwards. A
                // null result is not cached, so the method is retried on the next read.
                return _viewMenuGroup ?? (_viewMenuGroup = GetViewMenuItems());
            }
        }


        private string _dueInDaysLabel;

        public string DueInDaysLabel
        {
            get { return _dueInDaysLabel; }
            set
            {
                // Set compares the new value with _dueInDaysLabel. Setting the same string again
                // raises no notification.
                Set(() => DueInDaysLabel, ref _dueInDaysLabel, value);
            }
        }

        /// <summary>
        /// The header statistics object is replaced as a whole through the setter. Only that
        /// replacement is announced here, not edits to its members.
        /// </summary>
        private Framework.Common.Model.Marine.InspectionManager.InspectionDashboardHeaderStatisticDetail _headerStatistics;
        public Framework.Common.Model.Marine.InspectionManager.InspectionDashboardHeaderStatisticDetail HeaderStatistics
        {
            get { return _headerStatistics; }
            set
            {
                Set(() => HeaderStatistics, ref _headerStatistics, value);
            }
        }

        /// <summary>
        /// The notification here fires only when a different collection instance is assigned.
        /// Adding or removing rows in the existing instance relies on the collection's own change
        /// events instead.
        /// </summary>
        private Framework.Common.ViewModel.SpecialisedObservableCollection<Framework.Common.Module.ViewModel.InspectionManager.InspectionManagerDashboardResponseViewModel> _inspectionManagerReportList;
        public Framework.Common.ViewModel.SpecialisedObservableCollection<Framework.Common.Module.ViewModel.InspectionManager.InspectionManagerDashboardResponseViewModel> InspectionManagerReportList
        {
            get { return _inspectionManagerReportList; }
            set
            {
                Set(() => InspectionManagerReportList, ref _inspectionManagerReportList, value);
            }
        }

        private DashboardPlanningDetailCollection _planningDetails;
        public DashboardPlanningDetailCollection PlanningDetails
        {
            get { return _planningDetails; }
            set
            {
                Set(() => PlanningDetails, ref _planningDetails, value);
            }
        }

        private DashboardPendingClosureCollection _pendingDetails;
        public DashboardPendingClosureCollection PendingDetails
        {
            get { return _pendingDetails; }
            set
            {
                Set(() => PendingDetails, ref _pendingDetails, value);
            }
        }

        private DashboardStatisticsDetailCollection _statisticDetails;
        public DashboardStatisticsDetailCollection StatisticDetails
        {
            get { return _statisticDetails; }
            set
            {
                Set(() => StatisticDetails, ref _statisticDetails, value);
            }
        }



        /// <summary>
        /// The vessel id and name below are private fields with no property, so a change to them
        /// never reaches the view by itself.
        /// </summary>
        private string _vesselId;


        private string _vesselName;


        private string _prevVesselId;


        /// <summary>
        /// Start parameters for the inspections screen, kept as a private field with no change
        /// notification.
        /// </summary>
        private Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters _parameter;

        private bool _isCallVesselHeaderDetail;

        /// <summary>
        /// Keeps daughter-craft inspection rows separately from any bound collection, with no
        /// property exposing it to the view.
        /// </summary>
        private SpecialisedObservableCollection<DaughterCraftInspectionFindingDetailsResponseViewModel> _allDaughterCraftInspections;

        private bool _vesselMappingEnabled;

        /// <summary>
        /// Backing field for InspectionTypeLabel.
        /// </summary>
        private string _inspectionTypeLabel;

        public string InspectionTypeLabel
        {
            get { return _inspectionTypeLabel; }
            set
            {
                Set(() => InspectionTypeLabel, ref _inspectionTypeLabel, value);
            }
        }


        /// <summary>
        /// A plain List, so adding or removing entries in place raises no change event.
        /// </summary>
        private List<EvraTo.Contracts.Custom.Inspections.InspectionTypeDetail> _inspectionTypeFilterList;


        /// <summary>
        /// Typed as object, so any value can be assigned, and a binding sees only what that runtime
        /// value exposes.
        /// </summary>
        private object _dashboardDetails;

        /// <summary>
        /// The public name is spelled DashboradDetails, unlike its field, and both the Set
        /// expression and any XAML binding path must use this exact spelling.
        /// </summary>
        public object DashboradDetails
        {
            get { return _dashboardDetails; }
            set
            {
                Set(() => DashboradDetails, ref _dashboardDetails, value);
            }
        }

        /// <summary>
        /// This is an auto-property with no Set call, so reassigning it raises no PropertyChanged,
        /// and a bound view keeps showing the old value until something else refreshes it.
        /// </summary>
        public Framework.Common.Module.ViewModel.Data.LandingPageDetails SelectedLandingPageDetail { get; set; }
        /// <summary>
        /// Backing field for Progress; the setter notifies only when a different indicator instance
        /// is assigned.
        /// </summary>
        private Framework.Common.ViewModel.ProgressIndicator _progress;
        public EvraTo.Framework.Common.ViewModel.ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Each of these flags is independent. None of the setters below clears another flag, so
        /// two or more can be true at the same time unless the code that sets them keeps them
        /// apart.
        /// </summary>
        private bool _isPlanningSelected;
        private bool _isStatSelected;
        private bool _isDetailsVisible;
        private bool _isDueSelection;
        private bool _isOverdueSelected;
        private bool _isneverDoneSelected;
        private bool _isPSCSelected;
        private bool _isOMVSelected;
        private bool _isOpenPSCSelected;
        private bool _isVIRSelected;
        private bool _isOpenVIRSelected;
        private bool _isOpenInspectionSelected;
        private bool _isOpenOMVSelected;
        private bool _isPendingClosure;
        /// <summary>
        /// Kept as a private int with no property, so changing it raises no notification.
        /// </summary>
        private int _selectedDueCount;
        public bool IsPlanningSelected
        {
            get { return _isPlanningSelected; }
            set
            {
                Set(() => IsPlanningSelected, ref _isPlanningSelected, value);
            }
        }
        public bool IsStatSelected
        {
            get { return _isStatSelected; }
            set
            {
                Set(() => IsStatSelected, ref _isStatSelected, value);
            }
        }
        public bool IsDetailsVisible
        {
            get { return _isDetailsVisible; }
            set
            {
                Set(() => IsDetailsVisible, ref _isDetailsVisible, value);
            }
        }
        public bool IsDueSelection
        {
            get { return _isDueSelection; }
            set
            {
                Set(() => IsDueSelection, ref _isDueSelection, value);
            }
        }

        public bool IsOverdueSelected
        {
            get { return _isOverdueSelected; }
            set
            {
                Set(() => IsOverdueSelected, ref _isOverdueSelected, value);
            }
        }

        /// <summary>
        /// The field name uses a lowercase n (_isneverDoneSelected), while the property uses
        /// IsNeverDoneSelected; bindings use the property name.
        /// </summary>
        public bool IsNeverDoneSelected
        {
            get { return _isneverDoneSelected; }
            set
            {
                Set(() => IsNeverDoneSelected, ref _isneverDoneSelected, value);
            }
        }

        public bool IsPSCSelected
        {
            get { return _isPSCSelected; }
            set
            {
                Set(() => IsPSCSelected, ref _isPSCSelected, value);
            }
        }

        /// <summary>
        /// The property name starts with an uppercase "IS". WPF binding paths match property names
        /// case-sensitively, so a binding to "IsOMVSelected" would not resolve.
        /// </summary>
        public bool ISOMVSelected
        {
            get { return _isOMVSelected; }
            set
            {
                Set(() => ISOMVSelected, ref _isOMVSelected, value);
            }
        }

        public bool IsOpenPSCSelected
        {
            get { return _isOpenPSCSelected; }
            set
            {
                Set(() => IsOpenPSCSelected, ref _isOpenPSCSelected, value);
            }
        }

        public bool IsVIRSelected
        {
            get { return _isVIRSelected; }
            set
            {
                Set(() => IsVIRSelected, ref _isVIRSelected, value);
            }
        }

        public bool IsOpenVIRSelected
        {
            get { return _isOpenVIRSelected; }
            set
            {
                Set(() => IsOpenVIRSelected, ref _isOpenVIRSelected, value);
            }
        }

        public bool IsOpenInspectionSelected
        {
            get { return _isOpenInspectionSelected; }
            set
            {
                Set(() => IsOpenInspectionSelected, ref _isOpenInspectionSelected, value);
            }
        }

        /// <summary>
        /// The property name starts with an uppercase "IS", so a binding path must be written
        /// "ISOpenOMVSelected" exactly.
        /// </summary>
        public bool ISOpenOMVSelected
        {
            get { return _isOpenOMVSelected; }
            set
            {
                Set(() => ISOpenOMVSelected, ref _isOpenOMVSelected, value);
            }
        }

        public bool IsPendingClosure
        {
            get { return _isPendingClosure; }
            set
            {
                Set(() => IsPendingClosure, ref _isPendingClosure, value);
            }
        }
        /// <summary>
        /// Backing field for SelectedReportItem. It has the same type as the
        /// InspectionManagerReportList items, so it can hold one of those rows.
        /// </summary>
        private InspectionManagerDashboardResponseViewModel _selectedReportItem;
        public InspectionManagerDashboardResponseViewModel SelectedReportItem
        {
            get { return _selectedReportItem; }
            set
            {
                Set(() => SelectedReportItem, ref _selectedReportItem, value);
            }
        }

        /// <summary>
        /// A plain List, so only assigning a new list raises a notification. Calling Add or Remove
        /// on the current list does not update bound views.
        /// </summary>
        private List<string> _inspectionTypeIdList;
        public List<string> InspectionTypeIdList
        {
            get { return _inspectionTypeIdList; }
            set { Set(() => InspectionTypeIdList, ref _inspectionTypeIdList, value); }
        }


        /// <summary>
        /// The field is declared with the short type name resolved through the usings, while the
        /// property spells out the full namespace; both refer to the same type.
        /// </summary>
        PathButtonTreeDropDownFilterViewModel _headerTypeInspectionTypeTree;
        public Framework.Common.ViewModel.PathButtonTreeDropDownFilterViewModel HeaderTypeInspectionTypeTree
        {
            get { return _headerTypeInspectionTypeTree; }
            set
            {
                Set(() => HeaderTypeInspectionTypeTree, ref _headerTypeInspectionTypeTree, value);
            }
        }

        /// <summary>
        /// Items are typed as object, so the collection can hold filter entries of mixed types.
        /// </summary>
        private SpecialisedObservableCollection<object> _otherFilter;

        public SpecialisedObservableCollection<object> OtherFilter
        {
            get { return _otherFilter; }
            set
            {
                Set(() => OtherFilter, ref _otherFilter, value);
            }
        }


        #endregion Data


        /// <summary>
        /// Cache for DetentionFilters; it stays null until the property is first read.
        /// </summary>
        EvraTo.Framework.Common.ViewModel.Menu.MenuItem _detentionFilters;

        public EvraTo.Framework.Common.ViewModel.Menu.MenuItem DetentionFilters
        {
            get
            {
                // GetDetentionFiltersMenus runs on the first read and its result is kept. A null
                // result leaves the cache empty, so the method is called again on the next read.
                return _detentionFilters ?? (_detentionFilters = GetDetentionFiltersMenus());
            }
        }

        /// <summary>
        /// A private flag with no property, so a change to it is not announced to the view.
        /// </summary>
        bool _showDetainedVessels;


        private string _selectedValue;
        public string SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                Set(() => SelectedValue, ref _selectedValue, value);
            }
        }
        /// <summary>
        /// Defaults to 0 until assigned. Setting it to its current value raises no notification.
        /// </summary>
        private int _selectedValueCount;
        public int SelectedValueCount
        {
            get
            {
                return _selectedValueCount;
            }
            set
            {
                Set(() => SelectedValueCount, ref _selectedValueCount, value);
            }
        }

        /// <summary>
        /// Backing field for DueInGroup, which is read-only from outside this class.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.Menu.MenuItem _dueInGroup;
        public EvraTo.Framework.Common.ViewModel.Menu.MenuItem DueInGroup
        {
            get
            {
                // The property has no setter and raises nothing itself. It returns _dueInGroup as
                // it is, which is null until the field is assigned.
                return _dueInGroup;
            }
        }

        /// <summary>
        /// A private counter with no property; it defaults to 0 until assigned.
        /// </summary>
        private int _totalInspections;
        /// <summary>
        /// Nullable, so null is a separate state from every InspectionsFilter value.
        /// </summary>
        Nullable<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter> _inspectionsFilter;

        /// <summary>
        /// Backing field for the AddInspection menu item; reassigning it through the property
        /// notifies the view.
        /// </summary>
        private Framework.Common.ViewModel.Menu.MenuItem _addInspection;
        public EvraTo.Framework.Common.ViewModel.Menu.MenuItem AddInspection
        {
            get { return _addInspection; }
            set { Set(() => AddInspection, ref _addInspection, value); }
        }



        /// <summary>
        /// A private flag with no property; it defaults to false.
        /// </summary>
        bool _suppressPropertyChanged;




        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem _selectedVesselMenuItem;

        /// <summary>
        /// The property shares its name with its type PeriodFilter. C# resolves each use of the
        /// name from context, so PeriodFilter can mean either the property or the type.
        /// </summary>
        private PeriodFilter _periodFilter;
        public PeriodFilter PeriodFilter
        {
            get { return _periodFilter; }
            set { Set(() => PeriodFilter, ref _periodFilter, value); }
        }



        /// <summary>
        /// Backing field for Report; unlike AnalysisReports below, it is not built on first read
        /// and stays null until assigned.
        /// </summary>
        EvraTo.Framework.Common.ViewModel.Menu.MenuItem _report;
        public EvraTo.Framework.Common.ViewModel.Menu.MenuItem Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }
        EvraTo.Framework.Common.ViewModel.Menu.MenuItem _analysisReports;
        public Framework.Common.ViewModel.Menu.MenuItem AnalysisReports
        {
            // Built by GetAnalysisReports on the first read and then reused. A null result is not
            // cached and causes another call on the next read.
            get { return _analysisReports ?? (_analysisReports = GetAnalysisReports()); }
        }

        /// <summary>
        /// Backing field for DashboardSideView, exposed with change notification.
        /// </summary>
        private SideListFilter _dashboardSideView;
        public SideListFilter DashboardSideView
        {
            get { return _dashboardSideView; }
            set { Set(() => DashboardSideView, ref _dashboardSideView, value); }
        }


        /// <summary>
        /// The vessel summary rows; their type matches the parameter of the select-count commands
        /// and of SelectedVessel.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> _inspections;
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel> Inspections
        {
            get { return _inspections; }
            set { Set(() => Inspections, ref _inspections, value); }
        }

        /// <summary>
        /// Backing field for SelectedVessel, which should hold one of the Inspections rows for the
        /// count commands to act on.
        /// </summary>
        private Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel _selectedVessel;
        public EvraTo.Framework.Common.Module.ViewModelBase.VesselInspectionSummariesViewModel SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        private System.Drawing.Brushes _selectedVesselPosition;
        public System.Drawing.Brushes SelectedVesselPosition
        {
            get { return _selectedVesselPosition; }
            set { Set(() => SelectedVesselPosition, ref _selectedVesselPosition, value); }
        }

        /// <summary>
        /// Visibility is an enum whose zero value is Visible. These four fields therefore start as
        /// Visibility.Visible, and their panels show until something assigns Hidden or Collapsed.
        /// </summary>
        private Visibility _isInspectionVisible;
        public Visibility IsInspectionVisible
        {
            get { return _isInspectionVisible; }
            set { Set(() => IsInspectionVisible, ref _isInspectionVisible, value); }
        }

        private Visibility _isInspectionsDueVisible;
        public Visibility IsInspectionsDueVisible
        {
            get { return _isInspectionsDueVisible; }
            set { Set(() => IsInspectionsDueVisible, ref _isInspectionsDueVisible, value); }
        }

        private Visibility _isFindingsVisible;
        public Visibility IsFindingsVisible
        {
            get { return _isFindingsVisible; }
            set { Set(() => IsFindingsVisible, ref _isFindingsVisible, value); }
        }
        private Visibility _isActionsVisible;
        public Visibility IsActionsVisible
        {
            get { return _isActionsVisible; }
            set { Set(() => IsActionsVisible, ref _isActionsVisible, value); }
        }

        /// <summary>
        /// SubGridWidth starts at 0.0 until assigned. A bound width of 0 renders the element with
        /// no width.
        /// </summary>
        private double _subGridWidth;
        public double SubGridWidth
        {
            get { return _subGridWidth; }
            set { Set(() => SubGridWidth, ref _subGridWidth, value); }
        }

        /// <summary>
        /// Unlike the width above, the height has no property, so a change to it is never
        /// announced.
        /// </summary>
        private double _subGridHeight;

        /// <summary>
        /// This is a bool and not a Visibility, so a binding that shows or hides a panel from it
        /// needs a converter.
        /// </summary>
        private bool _isOutstandingFindingsVisible;
        public bool IsOutstandingFindingsVisible
        {
            get { return _isOutstandingFindingsVisible; }
            set { Set(() => IsOutstandingFindingsVisible, ref _isOutstandingFindingsVisible, value); }
        }

        /// <summary>
        /// These header values are private fields with no properties, so a change to them is not
        /// announced.
        /// </summary>
        private string _header;

        private int _headerDetail;

        private string _headerText;

        /// <summary>
        /// A plain List whose entries match the parameter type of the due-in-days command. Only
        /// replacing the whole list notifies the view.
        /// </summary>
        private List<EvraTo.Contracts.Custom.Inspections.InspectionOverviewFilterResponse> _dueInTypeList;
        public List<EvraTo.Contracts.Custom.Inspections.InspectionOverviewFilterResponse> DueInTypeList
        {
            get { return _dueInTypeList; }
            set { Set(() => DueInTypeList, ref _dueInTypeList, value); }
        }

        /// <summary>
        /// Line chart series for the dashboard, kept in private fields with no bound property here.
        /// </summary>
        private ObservableCollection<EvraTo.Framework.Inspection.ViewModel.Data.LineChartViewModel> _lineData;
        private ObservableCollection<EvraTo.Framework.Inspection.ViewModel.Data.LineChartViewModel> _systemFindingsLineData;


        /// <summary>
        /// The date bounds are nullable, so null means the bound has not been set, which is
        /// distinct from any DateTime value.
        /// </summary>
        private Nullable<DateTime> _fromDate;


        private Nullable<DateTime> _toDate;
        /// <summary>
        /// The vessel's next position and a flag for showing it. Both are private and raise no
        /// notification.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel _vesselNextPosition;
        private bool _isVesselNextPositionVisible;




        /// <summary>
        /// A second set of private selection flags, one for each select-count command above. These
        /// have no properties and raise no notifications, and nothing here keeps them exclusive of
        /// one another.
        /// </summary>
        private bool _isDueSelected;
        private bool _isTotalSelected;
        private bool _isOverDueSelected;
        private bool _isOutStandingSelected;
        private bool _isOverDueWithFindingSelected;
        private bool _isTotalFindingSelected;
        private bool _isOutstandingFindingSelected;
        private bool _isOverDueFindingSelected;
        private bool _istotalActionSelected;
        private bool _isNewActionSelected;

        /// <summary>
        /// The permission flags default to false until assigned.
        /// </summary>
        private bool _analysisSIREPermission;

        private bool _analysisPSCRiskPermission;

        /// <summary>
        /// Each detail collection below is paired with a Selected property of its item type, so the
        /// grid for that collection can bind both its rows and its current row.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.Contracts.DtoClasses.InspectionSummary> _inspectionsDetail;
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Contracts.DtoClasses.InspectionSummary> InspectionsDetail
        {
            get { return _inspectionsDetail; }
            set { Set(() => InspectionsDetail, ref _inspectionsDetail, value); }
        }
        private EvraTo.Contracts.DtoClasses.InspectionSummary _selectedInspectionsDetail;
        public EvraTo.Contracts.DtoClasses.InspectionSummary SelectedInspectionsDetail
        {
            get { return _selectedInspectionsDetail; }
            set { Set(() => SelectedInspectionsDetail, ref _selectedInspectionsDetail, value); }
        }

        /// <summary>
        /// Rows of due inspections, paired with SelectedInspectionsDueDetail. Replacing the
        /// collection notifies the view, while edits made inside it rely on the collection's own
        /// events.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary> _inspectionsDueDetail;
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary> InspectionsDueDetail
        {
            get { return _inspectionsDueDetail; }
            set { Set(() => InspectionsDueDetail, ref _inspectionsDueDetail, value); }
        }
        private EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary _selectedInspectionsDueDetail;
        public EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary SelectedInspectionsDueDetail
        {
            get { return _selectedInspectionsDueDetail; }
            set { Set(() => SelectedInspectionsDueDetail, ref _selectedInspectionsDueDetail, value); }
        }

        /// <summary>
        /// Rows of findings, paired with SelectedFindingsDetail.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.Contracts.DtoClasses.InspectionFindingSummary> _findingsDetail;
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Contracts.DtoClasses.InspectionFindingSummary> FindingsDetail
        {
            get { return _findingsDetail; }
            set { Set(() => FindingsDetail, ref _findingsDetail, value); }
        }
        private EvraTo.Contracts.DtoClasses.InspectionFindingSummary _selectedFindingsDetail;
        public EvraTo.Contracts.DtoClasses.InspectionFindingSummary SelectedFindingsDetail
        {
            get { return _selectedFindingsDetail; }
            set { Set(() => SelectedFindingsDetail, ref _selectedFindingsDetail, value); }
        }

        /// <summary>
        /// Rows of finding actions, paired with SelectedActionsDetail, which is declared after a
        /// blank line but follows the same pattern.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.Contracts.DtoClasses.FindingActionSummary> _actionsDetail;
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Contracts.DtoClasses.FindingActionSummary> ActionsDetail
        {
            get { return _actionsDetail; }
            set { Set(() => ActionsDetail, ref _actionsDetail, value); }
        }
        private EvraTo.Contracts.DtoClasses.FindingActionSummary _selectedActionsDetail;

        public EvraTo.Contracts.DtoClasses.FindingActionSummary SelectedActionsDetail
        {
            get { return _selectedActionsDetail; }
            set { Set(() => SelectedActionsDetail, ref _selectedActionsDetail, value); }
        }

        /// <summary>
        /// Daughter-craft and COC dashboard state, plus the next-due-date column header text, all
        /// held in private fields with no notifying properties here.
        /// </summary>
        private bool _isDaughterSectionSelected;
        private DaughterCraftInspectionFindingDetailsCollection _daughterCraftInspections;
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.DaughterCraft.DaughterCraftFilterViewModel> _daughterCraftInspectionFilters;
        private bool _isCOCSelected;
        private DashboardCOCDetailsCollection _cOCDetails;
        private string _nextDueDateColumnHeader;

        #region Constructors

        #endregion Constructors
    }
}
