/*
 * Drives the port planning task screen: the constructor stores the port and pos ids, subscribes to
 * messenger notifications, then builds activity types, categories, tags, module selection, tasks,
 * task list, module filter, crew lineup, landing form, certificates and defect manager in a fixed
 * order. Bindable properties raise change notifications through Set, and the commands are created
 * on first read. A grid reaches the class through static accessors and a change callback, and is
 * kept in a static field that every instance shares. Excel export switches the thread culture to
 * that grid's language, builds an xlsx workbook from its bound columns and items, and then
 * restores the culture.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TaskBoard;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.PortPlanning;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks
{
    public partial class PortTasksViewModel : BaseViewModel
    {
        /// <summary>
        /// The permission is fetched again from the module service on every read. Bindings
        /// therefore see the current value, but only when something re-reads the property.
        /// </summary>
        public bool IsDragDropEnabled => VMService.ModuleService.GetSecurityKey("PortPlanning", "B9D512A2-38D3-458E-85D8-EB5A4041B8E9").Permission;

        public Action OnSelectionChanged;
        private ModuleFilterSelection _moduleSelection;

        // Var for Port Information Header
        private string _cntId;
        private string _portName;
        private string _ppaIdToDelete;
        private string _portId;
        private string _posId;
        private DateTime? _startDate;
        private DateTime? _filterstartDate;
        private DateTime? _filterendDate;
        private DateTime? _endDate;
        private string _vesselId;
        private string _vesselName;
        private VesselHeaderDetailViewModel _vesselHeaderDetails;
        private PortActivityDetailsViewModel _portCallDetails;
        /// <summary>
        /// Set from MvvmLight assigns the field and raises PropertyChanged only when the new value
        /// differs from the stored one. Every bindable property below follows this pattern.
        /// </summary>
        public PortPlanningHeaderDetails PortHeaderDetails
        {
            get => _portHeaderDetails;
            set => Set(() => PortHeaderDetails, ref _portHeaderDetails, value);
        }

        public CrewLineupCollection CrewLineup
        {
            get => _crewLineup;
            set => Set(() => CrewLineup, ref _crewLineup, value);
        }

        public PortPlanningLandingFormCollection LandingForm
        {
            get => _landingForm;
            set => Set(() => LandingForm, ref _landingForm, value);
        }

        public PortDefectManagerCollection DefectManager
        {
            get => _defectManager;
            set => Set(() => DefectManager, ref _defectManager, value);
        }

        private PortPlanningHeaderDetails _portHeaderDetails;
        private CrewLineupCollection _crewLineup;
        private PortPlanningLandingFormCollection _landingForm;

        private PortDefectManagerCollection _defectManager;
        private string _fullPortName;

        public string FullPortName
        {
            get => _fullPortName;
            set => Set(() => FullPortName, ref _fullPortName, value);
        }

        // Var for Port Information
        private OrdersExpanderViewModel _ordersExpander;

        private CertificatesExpanderViewModel _certificatesExpander;

        private CrewLineupExpanderViewModel _crewLineupExpander;
        /// <summary>
        /// The two fields start as a pair: kanban mode is on and the label offers the grid view.
        /// Changing one without the other would show a label for the wrong view.
        /// </summary>
        private bool _isKanbanView = true;
        private string _toggleKanbanLabel = "Show Grid View";

        private EnvironmentalWasteExpanderViewModel _environmentalWasteExpander;

        private PortActivitiesExpanderViewModel _portActivitiesExpander;

        private InspPortActivitiesExpanderViewModel _inspPortActivitiesExpander;
        public OrdersExpanderViewModel OrdersExpander
        {
            get => _ordersExpander;
            set => Set(() => OrdersExpander, ref _ordersExpander, value);
        }
        public CertificatesExpanderViewModel CertificatesExpander
        {
            get => _certificatesExpander;
            set => Set(() => CertificatesExpander, ref _certificatesExpander, value);
        }

        public CrewLineupExpanderViewModel CrewLineupExpander
        {
            get => _crewLineupExpander;
            set => Set(() => CrewLineupExpander, ref _crewLineupExpander, value);
        }

        public EnvironmentalWasteExpanderViewModel EnvironmentalWasteExpander
        {
            get => _environmentalWasteExpander;
            set => Set(() => EnvironmentalWasteExpander, ref _environmentalWasteExpander, value);
        }

        public PortActivitiesExpanderViewModel PortActivitiesExpander
        {
            get => _portActivitiesExpander;
            set => Set(() => PortActivitiesExpander, ref _portActivitiesExpander, value);
        }
        public InspPortActivitiesExpanderViewModel InspPortActivitiesExpander
        {
            get => _inspPortActivitiesExpander;
            set => Set(() => InspPortActivitiesExpander, ref _inspPortActivitiesExpander, value);
        }

        public CategoryCollection Categories
        {
            get => _categories;
            set => Set(() => Categories, ref _categories, value);
        }

        /// <summary>
        /// Holds the culture that SetCulture replaced, so that RestoreCulture can put it back. Null
        /// means nothing was switched and there is nothing to restore.
        /// </summary>
        private CultureInfo cultureToRestore = null;

        private CategoryCollection _categories;
        private List<TagModel> _tags;

        public List<TagModel> Tags
        {
            get => _tags;
            set => Set(() => Tags, ref _tags, value);
        }

        private SpecialisedObservableCollection<PortPlanningTaskBoardCardModel> _tasks;
        public SpecialisedObservableCollection<PortPlanningTaskBoardCardModel> Tasks
        {
            get => _tasks;
            set => Set(() => Tasks, ref _tasks, value);
        }
        private bool _hasPurchasingAcccess = false;
        public bool HasPurchasingAccess
        {
            get { return _hasPurchasingAcccess; }
            set { Set(() => HasPurchasingAccess, ref _hasPurchasingAcccess, value); }
        }
        public bool IsKanbanView
        {
            get => _isKanbanView;
            set => Set(() => IsKanbanView, ref _isKanbanView, value);
        }

        public string ToggleKanbanLabel
        {
            get => _toggleKanbanLabel;
            set => Set(() => ToggleKanbanLabel, ref _toggleKanbanLabel, value);
        }

        private List<MenuItem> _activityTypes;
        public List<MenuItem> ActivityTypes
        {
            get { return _activityTypes; }
            set { Set(() => ActivityTypes, ref _activityTypes, value); }
        }

        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _moduleFilterList;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> ModuleFilterList
        {
            get { return _moduleFilterList; }
            set { Set(() => ModuleFilterList, ref _moduleFilterList, value); }
        }

        private string _multiSelectionBoxTemplateText;

        public string MultiSelectionBoxTemplateText
        {
            get { return _multiSelectionBoxTemplateText; }
            set { Set(() => MultiSelectionBoxTemplateText, ref _multiSelectionBoxTemplateText, value); }
        }

        
        private PortRenewedCertificatesCollection _renewedCertificates;
        public PortRenewedCertificatesCollection RenewedCertificates
        {
            get { return _renewedCertificates; }
            set { Set(() => RenewedCertificates, ref _renewedCertificates, value); }
        }

        private CommonPortPlanningTaskCollection _taskList;
        public CommonPortPlanningTaskCollection TaskList
        {
            get => _taskList;
            set => Set(() => TaskList, ref _taskList, value);
        }
        /// <summary>
        /// All four status counts start at zero until they are assigned.
        /// </summary>
        private int _recommendedItemCount = 0;

        public int RecommendedItemCount
        {
            get => _recommendedItemCount;
            set => Set(() => RecommendedItemCount, ref _recommendedItemCount, value);
        }
        private int _plannedItemCount = 0;

        public int PlannedItemCount
        {
            get => _plannedItemCount;
            set => Set(() => PlannedItemCount, ref _plannedItemCount, value);
        }
        private int _inProgressItemCount = 0;

        public int InProgressItemCount
        {
            get => _inProgressItemCount;
            set => Set(() => InProgressItemCount, ref _inProgressItemCount, value);
        }
        private int _completedItemCount = 0;

        public int CompletedItemCount
        {
            get => _completedItemCount;
            set => Set(() => CompletedItemCount, ref _completedItemCount, value);
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            // The command is created on the first read and cached. Later reads return the same
            // instance, so bindings and CanExecute refreshes always target one object. The other
            // command properties follow the same pattern.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(Refresh, CanRefresh)); }
        }

        private RelayCommand _collapseAllCommand;
        public RelayCommand CollapseAllCommand
        {
            get { return _collapseAllCommand ?? (_collapseAllCommand = new RelayCommand(CollapseAll, CanCollapseAll)); }
        }

        private RelayCommand _toggleKanbanViewCommand;
        public RelayCommand ToggleKanbanViewCommand
        {
            get { return _toggleKanbanViewCommand ?? (_toggleKanbanViewCommand = new RelayCommand(ToggleKanbanView)); }
        }

        private RelayCommand<MultiSelectDropdownItemViewModel<Lookup>> _moduleSelectionToggleCommand;
        public RelayCommand<MultiSelectDropdownItemViewModel<Lookup>> ModuleSelectionToggleCommand
        {
            get { return _moduleSelectionToggleCommand ?? (_moduleSelectionToggleCommand = new RelayCommand<MultiSelectDropdownItemViewModel<Lookup>>(ModuleSelectionToggle)); }
        }

        public PortTasksViewModel(INavigationContext context, string portId, string posId) : base(context)
        {
            // The handlers are registered before any initialisation runs. The string tokens must
            // match the tokens senders use, so a plain bool message sent without the
            // "OnPortCallsAdded" token never reaches OnPortCallsAdded. Registering this as the
            // recipient ties each subscription to this instance.
            Messenger.Default.Register<PortPlanningMessenger>(this, OnPortActivitiesInspectionsSaved);
            Messenger.Default.Register<bool>(this, "OnPortCallsAdded", OnPortCallsAdded);
            Messenger.Default.Register<List<EvraTo.Contracts.Custom.CrewOnBoard.OBJoinerLeaver>>(this, "AlertCrewChangeToken", this.GetCrewChangeAlert);
            _portId = portId;
            _posId = posId;
            // The initialisers run in this order, and UpdateMultiSelectionBoxTemplateText comes
            // last, after the module selection and module filter list exist.
            InitialiseCreateActivityTypes();
            InitialiseCategories();
            InitialiseTags();
            InitialiseModuleSelection();
            InitialiseTasks();
            InitialiseTaskList();
            InitialiseModuleFilterList();
            InitialiseCrewLineup();
            InitialiseLandingForm();
            InitialiseRenewedCertificates();
            InitializeDefectManager();
            UpdateMultiSelectionBoxTemplateText();
        }
        // Design Time
        public PortTasksViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // The design-time constructor only builds the base with a design context. It registers
            // no messages and runs no initialisers, so every collection stays null in the
            // designer.
            if (IsInDesignMode)
            { }
        }

        public static void OnDataGridChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast is written into a static field, so the grid most recently passed in is the
            // one every instance exports from. When d is not a VGridView, the as cast yields null
            // and clears the stored grid.
            DataGrid = d as VGridView;
        }

        public static void SetDataGrid(DependencyObject d, VGridView value)
        {
            // This accessor pair stores and reads the grid on any dependency object through
            // VGridViewProperty.
            d.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        private void GetCrewChangeAlert(List<EvraTo.Contracts.Custom.CrewOnBoard.OBJoinerLeaver> offsignersList)
        {
            // The joiner/leaver list travels as the shared object, together with whatever
            // _vesselId holds at the time of the call.
            this.VMService.ModuleNavigationService.OnboardCrewing.NavigateOnboardAlertCrewChangeView(this.NavigationContext, new OnboardCrewingStartParameter() { SharedObject = offsignersList, VesselId = _vesselId });
        }
        private void InitialiseModuleSelection()
        {
            // The null check creates the selection once, so calling this again keeps the existing
            // instance and its state.
            if (_moduleSelection == null)
            {
                _moduleSelection = new ModuleFilterSelection(NavigationContext);
            }
        }
        private void OnPortCallsAdded(bool shouldRefresh)
        {
            // A false message is ignored, and only true triggers a full Refresh.
            if (shouldRefresh)
            {
                Refresh();
            }
        }
        private RelayCommand _exportToExcelCommand;
        public RelayCommand ExportToExcelCommand
        {
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel)); }
        }
        private bool CanExportToExcel()
        {
            // Export is enabled only when _taskList is non-null and holds at least one item. The
            // rows that get written come from DataGrid.Items, not from _taskList.
            return _taskList != null && _taskList.Any();
        }
        private void ExportToExcel()
        {
            // The culture is switched before the file name is built, so the short date in the
            // default name uses the grid's culture. RestoreCulture runs only after the dialog
            // closes and the export finishes.
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            using (var sfd = new System.Windows.Forms.SaveFileDialog())
            {
                // The default file name is built from the current date and time, e.g. "Port
                // Planning_<short date> 14-5-9"; parts are not zero-padded, and the short date
                // uses the culture set just above, with '/' and '\' turned into '-'.
                sfd.FileName = $"Port Planning_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}";
                // The filter pattern comes from the provider's first supported extension, which
                // for XlsxFormatProvider is .xlsx. The interpolated null adds no text.
                sfd.Filter = $"{null} Excel Files|*{formatProvider.SupportedExtensions.First()}";
                // Any result other than Cancel writes the file, and the stream is disposed when
                // writing ends.
                if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    using (Stream output = sfd.OpenFile())
                    {
                        var workbook = CreateWorkbook(DataGrid);
                        formatProvider.Export(workbook, output);
                    }
                }
                else
                {
                    // A cancelled dialog has its file name cleared, and the check below relies on
                    // that to skip the success alert and Process.Start.
                    sfd.FileName = string.Empty;
                }
                RestoreCulture();

                if (sfd != null && !string.IsNullOrEmpty(sfd.FileName))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                    // Process.Start with a file path opens the saved workbook in whatever
                    // application is associated with its extension.
                    System.Diagnostics.Process.Start(sfd.FileName);
                }
            }
        }

        /// <summary>
        /// Sets the culture.
        /// </summary>
        private void SetCulture()
        {
            // The culture changes only when the grid respects its localization language; otherwise
            // export keeps the thread's current culture.
            if (DataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;

                culture = DataGrid.Language.GetSpecificCulture();

                // The names are compared without regard to case, and the old culture is saved only
                // when the two differ. For example, a thread on en-US with a grid on de-DE saves
                // en-US and switches to de-DE, while de-DE on both sides leaves cultureToRestore
                // null.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }
        private void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                // Clearing the field after restoring makes a second call a no-op, so a later
                // export cannot restore a stale culture.
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        /// <summary>
        /// Creates the workbook.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <returns>Telerik.Windows.Documents.Spreadsheet.Model.Workbook.</returns>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook book = new Workbook();
            Worksheet worksheet = book.Worksheets.Add();
            // Turning history off keeps the workbook from recording each cell edit as an undoable
            // step while the sheet is being built.
            book.History.IsEnabled = false;

            // Only bound columns are exported, in the order they are displayed on screen rather
            // than the order they were declared. The agent details column is then dropped by name,
            // so every helper below sees the reduced list.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            columns.RemoveAll((x => x.Name.Equals("GridViewAgentDetails")));
            // The column count and the reduced column list are passed along, so the header and the
            // column widths match exactly the columns that are exported.
            worksheet = worksheet.AddImageHeader(columns.Count);
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            worksheet = SetFormatForColumn(worksheet, columns);

            // Rows are zero-based. Fleet headers start at row 4, the group header row sits at row
            // 9, column headers at row 10 and data from row 11. Without column headers, the data
            // starts at row 9 instead.
            int currentRowIndex = 4;
            SetFleetHeaders(worksheet, currentRowIndex, 0, grid.Items, columns);
            currentRowIndex = 9;
            if (grid.ShowColumnHeaders)
            {
                AddGroupHeaderRow(book, worksheet, currentRowIndex, 12, GetGroupHeaderDetails(grid, columns));
                currentRowIndex = 10;
                AddHeaderRow(book, worksheet, currentRowIndex, columns);
                currentRowIndex = 11;
            }

            // Data rows are written from grid.Items, so any grouping, sorting or filtering the
            // grid applies to Items carries into the export.
            AddDataRows(book, worksheet, currentRowIndex, 0, grid.Items, columns);

            return book;
        }
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            // The method returns null when the grid has no column groups, and the caller passes
            // that null straight to AddGroupHeaderRow.
            Dictionary<string, Tuple<string, int>> groupHeaderCount = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // ToDictionary throws when two column groups share a name. The lookup further down
                // throws when a column names a group that the grid does not define.
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                // Each non-blank group name maps to its header text and to the count of exported
                // columns in that group. Columns with no group are left out. For example, columns
                // A and B in "Dates" plus an ungrouped column C give {"Dates": (header, 2)}.
                groupHeaderCount = columns.GroupBy(obj => obj.ColumnGroupName)
                        .Where(obj => !string.IsNullOrWhiteSpace(obj.Key)).ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }
            return groupHeaderCount;
        }
    }
}
