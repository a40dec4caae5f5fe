namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.ImportJobs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using Unity;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.Model;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using Lookup = DataServices.Shared.Contracts.Common.Lookup;

    /// <summary>
    /// View model for Bulk import of Jobs
    /// </summary>
    public class BulkImportJobsDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// The navigation parameter
        /// </summary>
        private PMSNavigationParameter _parameter;

        /// <summary>
        /// The number of rows
        /// </summary>
        private int? _numberOfRows;

        /// <summary>
        /// The vessel header detail data context
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// The invalid count
        /// </summary>
        private int _inValidCount;

        /// <summary>
        /// The is select all field
        /// </summary>
        private bool _isSelectAll;

        /// <summary>
        /// The jobs
        /// </summary>
        private ImportJobsEditableCollection _jobs;

        /// <summary>
        /// The job type list
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _jobTypeList;

        /// <summary>
        /// The CBM task list
        /// </summary>
        private SpecialisedObservableCollection<CBMTask> _cbmTaskTypeList;

        /// <summary>
        /// The schedule based on list
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;

        /// <summary>
        /// The interval type list
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _intervalTypes;

        /// <summary>
        /// The counter based list
        /// </summary>
        private List<Lookup> _counterBasedList;

        /// <summary>
        /// The calendar based list
        /// </summary>
        private List<Lookup> _calendarBasedList;

        /// <summary>
        /// The yes no list
        /// </summary>
        private List<Lookup> _yesNoList;

        /// <summary>
        /// The guideline template list
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _guidelineTemplateList;

        /// <summary>
        /// The import command
        /// </summary>
        private RelayCommand _importCommand;

        /// <summary>
        /// The add rows command
        /// </summary>
        private RelayCommand _addRowsCommand;

        /// <summary>
        /// The delete rows command
        /// </summary>
        private RelayCommand _deleteRowsCommand;

        /// <summary>
        /// The invalid rows filter command
        /// </summary>
        private RelayCommand<RadGridView> _invalidRowsFilterCommand;

        /// <summary>
        /// The clear filter command
        /// </summary>
        private RelayCommand<RadGridView> _clearFilterCommand;

        /// <summary>
        /// The download template command
        /// </summary>
        private RelayCommand _downloadTemplateCommand;

        /// <summary>
        /// The import from excel command
        /// </summary>
        private RelayCommand _importFromExcelCommand;

        /// <summary>
        /// The is invalid rows filter applied
        /// </summary>
        private bool _isInvalidRowsFilterApplied;

        #endregion

        /// <summary>
        /// Gets or sets the number of rows.
        /// </summary>
        /// <value>
        /// The number of rows.
        /// </value>
        public int? NumberOfRows
        {
            get
            {
                return _numberOfRows;
            }

            set
            {
                // Changing the count re-evaluates AddRows, which is enabled only when a value is
                // present.
                if (this.Set(() => this.NumberOfRows, ref this._numberOfRows, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return this._vesselHeaderDetail; }
            set { this.Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the invalid count.
        /// </summary>
        /// <value>
        /// The invalid count.
        /// </value>
        public int InvalidCount
        {
            get { return this._inValidCount; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is select all.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is select all; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectAll
        {
            get { return this._isSelectAll; }
            set { if (this.Set(() => this.IsSelectAll, ref this._isSelectAll, value)) { this.SelectAllAction(); } }
        }

        /// <summary>
        /// Gets or sets the jobs.
        /// </summary>
        /// <value>
        /// The jobs.
        /// </value>
        public ImportJobsEditableCollection Jobs
        {
            get { return this._jobs; }
            set { this.Set(() => this.Jobs, ref this._jobs, value); }
        }

        /// <summary>
        /// Gets or sets the job type list.
        /// </summary>
        /// <value>
        /// The job type list.
        /// </value>
        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get { return this._jobTypeList; }
            set { this.Set(() => this.JobTypeList, ref this._jobTypeList, value); }
        }

        /// <summary>
        /// Gets or sets the CBM task type list.
        /// </summary>
        /// <value>
        /// The CBM task type list.
        /// </value>
        public SpecialisedObservableCollection<CBMTask> CbmTaskTypeList
        {
            get { return this._cbmTaskTypeList; }
            set { this.Set(() => this.CbmTaskTypeList, ref this._cbmTaskTypeList, value); }
        }

        /// <summary>
        /// Gets or sets the schedule list.
        /// </summary>
        /// <value>
        /// The schedule list.
        /// </value>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> ScheduleList
        {
            get { return this._scheduleList; }
            set { this.Set(() => this.ScheduleList, ref this._scheduleList, value); }
        }

        /// <summary>
        /// Gets or sets the interval types.
        /// </summary>
        /// <value>
        /// The interval types.
        /// </value>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> IntervalTypes
        {
            get { return this._intervalTypes; }
            set { this.Set(() => this.IntervalTypes, ref this._intervalTypes, value); }
        }

        /// <summary>
        /// Gets or sets the counter based list.
        /// </summary>
        /// <value>
        /// The counter based list.
        /// </value>
        public List<Lookup> CounterBasedList
        {
            get { return this._counterBasedList; }
            set { this.Set(() => this.CounterBasedList, ref this._counterBasedList, value); }
        }

        /// <summary>
        /// Gets or sets the calendar based list.
        /// </summary>
        /// <value>
        /// The calendar based list.
        /// </value>
        public List<Lookup> CalendarBasedList
        {
            get { return this._calendarBasedList; }
            set { this.Set(() => this.CalendarBasedList, ref this._calendarBasedList, value); }
        }

        /// <summary>
        /// Gets or sets the yes no list.
        /// </summary>
        /// <value>
        /// The yes no list.
        /// </value>
        public List<Lookup> YesNoList
        {
            get { return this._yesNoList; }
            set { this.Set(() => this.YesNoList, ref this._yesNoList, value); }
        }

        /// <summary>
        /// Gets or sets the guideline template list.
        /// </summary>
        /// <value>
        /// The guideline template list.
        /// </value>
        public SpecialisedObservableCollection<Lookup> GuidelineTemplateList
        {
            get { return this._guidelineTemplateList; }
            set { this.Set(() => this.GuidelineTemplateList, ref this._guidelineTemplateList, value); }
        }

        /// <summary>
        /// Gets the import command.
        /// </summary>
        /// <value>
        /// The import command.
        /// </value>
        public RelayCommand ImportCommand
        {
            get { return this._importCommand ?? (this._importCommand = new RelayCommand(this.Import, this.CanImport)); }
        }

        /// <summary>
        /// Gets the add rows command.
        /// </summary>
        /// <value>
        /// The add rows command.
        /// </value>
        public RelayCommand AddRowsCommand
        {
            get
            {
                return this._addRowsCommand ?? (this._addRowsCommand = new RelayCommand(this.AddRows, this.CanAddRows));
            }
        }

        /// <summary>
        /// Gets the delete rows command.
        /// </summary>
        /// <value>
        /// The delete rows command.
        /// </value>
        public RelayCommand DeleteRowsCommand
        {
            get
            {
                return this._deleteRowsCommand ??
                       (this._deleteRowsCommand = new RelayCommand(this.DeleteRows, this.CanDeleteRows));
            }
        }

        /// <summary>
        /// Gets the invalid rows filter command.
        /// </summary>
        /// <value>
        /// The invalid rows filter command.
        /// </value>
        public RelayCommand<RadGridView> InvalidRowsFilterCommand
        {
            get
            {
                return this._invalidRowsFilterCommand ??
                       (this._invalidRowsFilterCommand = new RelayCommand<RadGridView>(this.FilterInvalidItems));
            }
        }

        /// <summary>
        /// Gets the clear filter command.
        /// </summary>
        /// <value>
        /// The clear filter command.
        /// </value>
        public RelayCommand<RadGridView> ClearFilterCommand
        {
            get
            {
                return this._clearFilterCommand ?? (this._clearFilterCommand = new RelayCommand<RadGridView>(this.ClearFilters, this.CanClearFilters));
            }
        }

        /// <summary>
        /// Gets the download template command.
        /// </summary>
        /// <value>
        /// The download template command.
        /// </value>
        public RelayCommand DownloadTemplateCommand
        {
            get { return this._downloadTemplateCommand ?? (this._downloadTemplateCommand = new RelayCommand(this.DownloadTemplate)); }
        }

        /// <summary>
        /// Gets the import from excel command.
        /// </summary>
        /// <value>
        /// The import from excel command.
        /// </value>
        public RelayCommand ImportFromExcelCommand
        {
            get { return this._importFromExcelCommand ?? (this._importFromExcelCommand = new RelayCommand(this.ImportFromExcel)); }
        }

        /// <summary>
        /// The index
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="BulkImportJobsDialogViewModel"/> class.
        /// </summary>
        public BulkImportJobsDialogViewModel()
            : base("Bulk Import Jobs", "Bulk import jobs dialog view", null)
        {
            this.InitialiseYesNoList();
            // Sample lookups are created only for the designer, so the view renders without
            // services.
            if (this.IsInDesignMode)
            {
                if (this.IntervalTypes == null)
                {
                    IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>();
                    IntervalTypes.Add(new MaintenanceAttributeLookup
                    {
                        AttributeId = "GLAS00000015",
                        AttributeName = "Calendar or Multiple Counters"
                    });
                    IntervalTypes.Add(new MaintenanceAttributeLookup
                    {
                        AttributeId = "GLAS00000016",
                        AttributeName = "Multiple Counters"
                    });
                }

                if (this.ScheduleList == null)
                {
                    ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>();
                    ScheduleList.Add(new MaintenanceAttributeLookup { AttributeName = "Completion Date" });
                    ScheduleList.Add(new MaintenanceAttributeLookup { AttributeName = "Due Date" });
                }

                if (CalendarBasedList == null)
                {
                    CalendarBasedList = new List<Lookup>();
                    CalendarBasedList.Add(new Lookup { Identifier = "1", Description = "Week(s)" });
                    CalendarBasedList.Add(new Lookup { Identifier = "2", Description = "Month(s)" });
                }

                if (CounterBasedList == null)
                {
                    CounterBasedList = new List<Lookup>();
                    CounterBasedList.Add(new Lookup { Identifier = "1", Description = "Running Hours" });
                    CounterBasedList.Add(new Lookup { Identifier = "2", Description = "Revolution" });
                    CounterBasedList.Add(new Lookup { Identifier = "3", Description = "Trigger" });
                }

                if (this.JobTypeList == null)
                {
                    this.JobTypeList = new SpecialisedObservableCollection<Lookup>();
                    this.JobTypeList.Add(new Lookup { Identifier = "1", Description = "Adjust (ADJ)" });
                    this.JobTypeList.Add(new Lookup { Identifier = "2", Description = "Analysis (ANY)" });
                }
            }
        }

        /// <summary>
        /// Initialise or Refresh Data for the view-model
        /// </summary>
        /// <param name="parameter">parameter required for initialisation of Data</param>
        /// <returns>Task that initialises the view model</returns>
        public override async Task RefreshAsync(object parameter)
        {
            this.ExtractParameters(parameter);
            // The old token is released before a new one is created, so a repeated refresh works
            // on its own token.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            // Header, job types and interval lookups load concurrently. Jobs are created only
            // after all three finish, because rows need the interval types.
            await Task.WhenAll(this.GetVesselHeaderDetail(), this.GetJobTypes(token), this.GetIntervalDropdowns(token));
            this.InitialiseJobs();
        }

        /// <summary>
        /// This is used to cue View Model to raise change notifications for everything that is of the Command Type
        /// <para>Something that is done to trigger re-evaluation of CanExecutes</para>
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._addRowsCommand != null)
            {
                this._addRowsCommand.RaiseCanExecuteChanged();
            }

            if (this._deleteRowsCommand != null)
            {
                this._deleteRowsCommand.RaiseCanExecuteChanged();
            }

            if (this._invalidRowsFilterCommand != null)
            {
                this._invalidRowsFilterCommand.RaiseCanExecuteChanged();
            }

            if (this._clearFilterCommand != null)
            {
                this._clearFilterCommand.RaiseCanExecuteChanged();
            }

            if (this._importCommand != null)
            {
                this._importCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// For Validating the view-model
        /// </summary>
        /// <returns>returns if View model is valid or not</returns>
        public override bool Validate()
        {
            var result = true;
            if (this._jobs != null && this._jobs.Any())
            {
                foreach (var importJobDetailViewModel in this._jobs)
                {
                    // IsInvalid is assigned before it is combined into result, so every row is
                    // validated and flagged even after the first failure. This lets the invalid
                    // filter show them all.
                    importJobDetailViewModel.IsInvalid = !importJobDetailViewModel.Validate();
                    result = (result && (!importJobDetailViewModel.IsInvalid));
                }

                // InvalidCount changes only here and only when rows exist. An empty list keeps the
                // previous count.
                this._inValidCount = this._jobs.Count(x => x.IsInvalid);
                this.RaisePropertyChanged(() => this.InvalidCount);
            }

            this.RaiseCommandChanges();
            return result;
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                this._parameter = parameter as PMSNavigationParameter;
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header loads only when a vessel id was passed. The busy count is raised around
            // the refresh.
            if (this._parameter != null && !string.IsNullOrWhiteSpace(this._parameter.VesselId))
            {
                if (this.VesselHeaderDetail == null)
                {
                    this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
                }

                this.VesselHeaderDetail.VesselId = this._parameter.VesselId;
                this.AddIsBusy();
                await this.VesselHeaderDetail.RefreshDetail();
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Selects all.
        /// </summary>
        private void SelectAllAction()
        {
            if (this.IsSelectAll)
            {
                this.Jobs.ToList().ForEach(x => x.IsSelected = true);
                // Reassigning the same value makes Set return false, so this does not re-enter
                // SelectAllAction.
                IsSelectAll = true;
            }
            else
            {
                this.Jobs.ToList().ForEach(x => x.IsSelected = false);
            }

            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can add rows.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can add rows]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddRows()
        {
            return this.NumberOfRows.HasValue;
        }

        /// <summary>
        /// Adds the rows.
        /// </summary>
        private void AddRows()
        {
            if (this._numberOfRows != null && this._numberOfRows.HasValue && this._jobs != null)
            {
                for (int i = 1; i <= this._numberOfRows; i++)
                {
                    // Each new row gets a copy of the current interval types, the vessel id, the
                    // vessel name when the header is loaded, and criticality Yes.
                    ImportJobDetailViewModel _job = new ImportJobDetailViewModel(GetIntervalTypes(), new ImportJobDetail() { VesId = this._parameter.VesselId }, this.NavigationContext)
                    {
                        // The serial number keeps rising for the life of this view model and is
                        // not reused after deletes.
                        SrNo = ++_index,
                        VesselName = (this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null) ? this._vesselHeaderDetail.VesselDetail.Name : null,
                        CriticalityId = EnumsHelper.GetKeyValue(YesNo.Yes)
                    };
                    // Any edit in a row re-evaluates command states, for example so Import enables
                    // once a row is dirty.
                    _job.PropertyChanged += this.NewJob_PropertyChanged;
                    _job.OnIsSelected = () => this.SelectionChangeAction();
                    // Rows are inserted at the top one by one, so the last one created, with the
                    // highest SrNo, ends up first.
                    this.Jobs.Insert(0, _job);
                }
            }

            // Clearing the count disables AddRows until a new number is entered, even when no rows
            // were added.
            this.NumberOfRows = null;
        }

        /// <summary>
        /// Gets the interval types.
        /// </summary>
        /// <returns>the interval type list</returns>
        private List<MaintenanceAttributeLookup> GetIntervalTypes()
        {
            // Returns a new list of the same items so each row holds its own list, or null when no
            // interval types are loaded.
            return this._intervalTypes != null && this._intervalTypes.Any() ? this._intervalTypes.Select(i => i).ToList() : null;
        }

        /// <summary>
        /// A new job property is changed
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event argument</param>
        private void NewJob_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Details the selection changed.
        /// </summary>
        public void SelectionChangeAction()
        {
            // The backing field is written directly so the IsSelectAll setter does not run
            // SelectAllAction and overwrite each row's choice. An empty list counts as all
            // selected.
            this._isSelectAll = (this._jobs != null && this._jobs.All(x => x.IsSelected));
            this.RaisePropertyChanged(() => this.IsSelectAll);
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can delete rows.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can delete rows; otherwise, <c>false</c>.
        /// </returns>
        private bool CanDeleteRows()
        {
            return this._jobs != null && this._jobs.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Deletes the rows.
        /// </summary>
        private void DeleteRows()
        {
            if (this._jobs != null && this._jobs.Any(x => x.IsSelected))
            {
                var selectedItems = this._jobs.Where(x => x.IsSelected);
                if (selectedItems != null && selectedItems.Any())
                {
                    // Removes every row that is selected at this point. Selection is then
                    // recomputed so Delete disables.
                    this._jobs.RemoveRange(selectedItems);
                }

                this.SelectionChangeAction();
            }
        }

        /// <summary>
        /// Determines whether this instance can import.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can import; otherwise, <c>false</c>.
        /// </returns>
        private bool CanImport()
        {
            // Import needs at least one row that reports itself dirty.
            return this._jobs != null && this._jobs.Any() && this._jobs.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Imports this instance.
        /// </summary>
        private void Import()
        {
            // Nothing is saved unless every row validates. The save task is not awaited, and its
            // outcome is handled inside ImportAsync.
            if (this.Validate())
            {
                this.SetSave();
                var task = this.ImportAsync();
            }
        }

        /// <summary>
        /// Sets the save for Jobs
        /// </summary>
        private void SetSave()
        {
            if (this._jobs != null)
            {
                // Each row prepares its entity for saving before the request is built from those
                // entities.
                this._jobs.ToList().ForEach(j => j.SetSave());
            }
        }

        /// <summary>
        /// Saves the Jobs asynchronously
        /// </summary>
        /// <returns>task to save data</returns>
        private async Task ImportAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            List<ImportJobDetail> request = this.GetRequest();
            UpdateResponse<List<ImportJobDetail>> response = null;
            try
            {
                if (request != null)
                {
                    response = await this.VMService.DataService.VesselPMSService.ImportJobDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // On cancel, or when the service reports failure, the dialog stays open with no
            // message.
            if (response != null && response.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Jobs imported and saved successfully.");
                // The dialog closes only after a successful save.
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Gets the request for import job
        /// </summary>
        /// <returns>the list of import job</returns>
        private List<ImportJobDetail> GetRequest()
        {
            // Returns null when there are no rows, and ImportAsync then makes no service call.
            return this._jobs != null && this._jobs.Any() ? this._jobs.Select(j => j.Entity).ToList() : null;
        }

        /// <summary>
        /// Filters the invalid items.
        /// </summary>
        /// <param name="grid">The grid.</param>
        private void FilterInvalidItems(RadGridView grid)
        {
            // Earlier filters are cleared first so the invalid filter is not combined with them.
            this.ClearFilters(grid);
            this._isInvalidRowsFilterApplied = true;
            // Filters the grid's first column to the value true, so it relies on that column
            // showing the invalid flag.
            this.SetFilter(grid, 0, true);
        }

        /// <summary>
        /// Sets the filter.
        /// </summary>
        /// <param name="componentsGridView">The components grid view.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="value">The value.</param>
        private void SetFilter(RadGridView componentsGridView, int columnIndex, object value)
        {
            var gridViewDataColumn = componentsGridView.Columns[columnIndex];
            if (gridViewDataColumn != null)
            {
                var columnFilterDescriptor = gridViewDataColumn.ColumnFilterDescriptor;
                // Notifications are suspended so the grid filters once, after the value is added.
                columnFilterDescriptor.SuspendNotifications();
                columnFilterDescriptor.DistinctFilter.AddDistinctValue(value);
                columnFilterDescriptor.ResumeNotifications();
            }

            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [can clear filters] the specified grid.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can clear filters] the specified grid; otherwise, <c>false</c>.
        /// </returns>
        private bool CanClearFilters(RadGridView grid)
        {
            // Clear stays disabled unless the invalid filter is on and at least one row is
            // invalid.
            return grid != null && (this._inValidCount > 0) && this._isInvalidRowsFilterApplied;
        }

        /// <summary>
        /// Clears the filters.
        /// </summary>
        /// <param name="grid">The grid.</param>
        private void ClearFilters(RadGridView grid)
        {
            if (grid != null)
            {
                // All column filters are cleared under a single notification batch.
                grid.FilterDescriptors.SuspendNotifications();
                foreach (var column in grid.Columns)
                {
                    column.ClearFilters();
                }

                grid.FilterDescriptors.ResumeNotifications();
            }

            this._isInvalidRowsFilterApplied = false;
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialises the jobs.
        /// </summary>
        private void InitialiseJobs()
        {
            if (this._jobs == null)
            {
                this.Jobs = new ImportJobsEditableCollection(this.NavigationContext);
            }
        }

        /// <summary>
        /// Initialises the yes no list.
        /// </summary>
        private void InitialiseYesNoList()
        {
            if (this._yesNoList == null)
            {
                this.YesNoList = new List<Lookup>()
                    {
                        new Lookup { Identifier = EnumsHelper.GetKeyValue(YesNo.No), Description = EnumsHelper.GetDescription(YesNo.No) },
                        new Lookup { Identifier = EnumsHelper.GetKeyValue(YesNo.Yes), Description = EnumsHelper.GetDescription(YesNo.Yes) }
                    };
            }
        }

        /// <summary>
        /// Gets the job types.
        /// </summary>
        /// <param name="token">the cancel token</param>
        /// <returns>Task to get the job types</returns>
        private async Task GetJobTypes(CancellationToken token)
        {
            this.AddIsBusy();
            List<Lookup> jobTypeList = new List<Lookup>();
            try
            {
                jobTypeList = await this.VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.Job, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (jobTypeList != null && jobTypeList.Any())
            {
                this.JobTypeList = new SpecialisedObservableCollection<Lookup>(this.NavigationContext, jobTypeList);
            }
        }

        /// <summary>
        /// Gets the interval dropdowns.
        /// </summary>
        /// <param name="token">the cancel token</param>
        /// <returns>a task to get interval dropdown values</returns>
        private async Task GetIntervalDropdowns(CancellationToken token)
        {
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();
            this.AddIsBusy();
            List<Lookup> guidelineList = null;
            List<CBMTask> cbmTypeList = null;

            var lookupCodes = new List<JobAttributeEnum>();
            lookupCodes.Add(JobAttributeEnum.ScheduleBasedOn);
            lookupCodes.Add(JobAttributeEnum.IntervalType);
            try
            {
                // The calls run one after another on the same token, so a cancellation stops the
                // later ones. Lists still at their defaults are then skipped by the checks below.
                counterBasedList = await this.VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await this.VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await this.VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
                guidelineList = await this.VMService.DataService.VesselServiceCoreAPI.GetJobDescriptionGuideline(token);
                cbmTypeList = await this.VMService.DataService.VesselServiceCoreAPI.GetCBMTasks(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Each list is replaced only when the service returned items. Empty or cancelled
            // results keep whatever was already there, such as design-time values.
            if (calenderBasedList != null && calenderBasedList.Any())
            {
                this.CalendarBasedList = new List<Lookup>(calenderBasedList);
            }

            if (counterBasedList != null && counterBasedList.Any())
            {
                this.CounterBasedList = new List<Lookup>(counterBasedList);
            }

            if (jobAttributeList != null && jobAttributeList.Any())
            {
                // One attribute call returns both lookup codes. It is split here into schedule and
                // interval lists, each sorted by SortOrder.
                this.ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(
                    this.NavigationContext,
                    jobAttributeList.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(JobAttributeEnum.ScheduleBasedOn)))
                    .OrderBy(x => x.SortOrder)
                    .ToList());
                this.IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(
                    this.NavigationContext,
                    jobAttributeList.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(JobAttributeEnum.IntervalType)))
                    .OrderBy(x => x.SortOrder).ToList());
            }

            if (guidelineList != null && guidelineList.Any())
            {
                this.GuidelineTemplateList = new SpecialisedObservableCollection<Lookup>(
                    this.NavigationContext, guidelineList);
            }

            // Removes Alert, Event, Fault Code and Port Inactivity tasks, and also Manual Trigger,
            // even though the existing note lists only three. The outer negation keeps every other
            // task.
            if (cbmTypeList != null)
            {
                //// D-86032: cbmTypeList to exclude Alerts, Events and Fault Code

                cbmTypeList.RemoveAll(
                    x => !((x.CbtId != EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Alert))
                    && (x.CbtId != EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Event))
                    && (x.CbtId != EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FaultCode))
                    && (x.CbtId != EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.PortInactivity)))
                    || (x.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ManualTrigger)));

                this.CbmTaskTypeList = new SpecialisedObservableCollection<CBMTask>(this.NavigationContext, cbmTypeList);
            }
        }

        /// <summary>
        /// Download the common template for both import and export
        /// </summary>
        private void DownloadTemplate()
        {
            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

            // The name is built from the short date and unpadded hour, minute and second, for
            // example "... 14-5-9". The {0} slot is filled with an empty string. Characters not
            // allowed in file names are then stripped.
            saveFileDialog.FileName = CommonFunctions.RemoveInvalidCharacters(
                string.Format(
                    "Jobs Bulk Import_{0} {1}-{2}-{3}-{4}",
                    string.Empty,
                    DateTime.Now.ToShortDateString(),
                    DateTime.Now.Hour,
                    DateTime.Now.Minute,
                    DateTime.Now.Second));

            // The filter uses the provider's first supported extension, so the dialog offers the
            // xlsx format.
            saveFileDialog.Filter = string.Format("{0} Excel Files|*{1}", string.Empty, provider.SupportedExtensions.First());
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream stream = saveFileDialog.OpenFile())
                {
                    Workbook wb = CreateWorkbook();
                    provider.Export(wb, stream);
                }
            }
            else
            {
                // Clearing the name on cancel makes the check below skip both the success alert
                // and the open.
                saveFileDialog.FileName = string.Empty;
            }

            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Opens the saved file with whatever application the shell associates with its
                // extension.
                System.Diagnostics.Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Create Workbook to generate dynamic excel
        /// </summary>
        /// <returns>the work book</returns>
        private Workbook CreateWorkbook()
        {
            Workbook workBook = new Workbook();

            Worksheet worksheet = workBook.Worksheets.Add();
            // Undo history is switched off because the workbook is only generated and exported,
            // never edited.
            workBook.History.IsEnabled = false;
            this.SetHeaderDetail(worksheet);
            return workBook;
        }

        /// <summary>
        /// Sets the header details in the worksheet
        /// </summary>
        /// <param name="worksheet">tehe worksheet to work upon</param>
        private void SetHeaderDetail(Worksheet worksheet)
        {
            // Fixed widths are set for the first fourteen columns: 160 px mostly, 100 px for
            // column 5, and 180 px for columns 8 to 10. The false argument leaves them as plain
            // widths rather than custom ones.
            worksheet.Columns[0].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[1].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[2].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[3].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[4].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[5].SetWidth(new ColumnWidth((this.PointToPixelConverter(75)), false));
            worksheet.Columns[6].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[7].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[8].SetWidth(new ColumnWidth((this.PointToPixelConverter(135)), false));
            worksheet.Columns[9].SetWidth(new ColumnWidth((this.PointToPixelConverter(135)), false));
            worksheet.Columns[10].SetWidth(new ColumnWidth((this.PointToPixelConverter(135)), false));
            worksheet.Columns[11].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[12].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));
            worksheet.Columns[13].SetWidth(new ColumnWidth((this.PointToPixelConverter(120)), false));

            int index = 0;
            // Headers go on row index 2, the third sheet row, with column indexes 0 to 16 in the
            // order the importer reads them. Keep both lists in step.
            this.AddColumnInWorksheet(worksheet, 2, index++, "PGR_ID");
            this.AddColumnInWorksheet(worksheet, 2, index++, "SYSTEM AREA");
            this.AddColumnInWorksheet(worksheet, 2, index++, "JOB NAME");
            this.AddColumnInWorksheet(worksheet, 2, index++, "JOB TYPE");
            this.AddColumnInWorksheet(worksheet, 2, index++, "CRITICAL");
            this.AddColumnInWorksheet(worksheet, 2, index++, "SCHEDULE BASED ON");
            this.AddColumnInWorksheet(worksheet, 2, index++, "INTERVAL TYPE");
            this.AddColumnInWorksheet(worksheet, 2, index++, "FROM HOURS");
            this.AddColumnInWorksheet(worksheet, 2, index++, "TO HOURS");
            this.AddColumnInWorksheet(worksheet, 2, index++, "REVOLUTIONS");
            this.AddColumnInWorksheet(worksheet, 2, index++, "EVENTS");
            this.AddColumnInWorksheet(worksheet, 2, index++, "FROM MONTH");
            this.AddColumnInWorksheet(worksheet, 2, index++, "TO MONTH");
            this.AddColumnInWorksheet(worksheet, 2, index++, "FROM WEEK");
            this.AddColumnInWorksheet(worksheet, 2, index++, "TO WEEK");
            this.AddColumnInWorksheet(worksheet, 2, index++, "GUIDELINE");
            this.AddColumnInWorksheet(worksheet, 2, index++, "JOB DESCRIPTION");
        }

        /// <summary>
        /// Adds the column in worksheet.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="headerName">Name of the header.</param>
        private void AddColumnInWorksheet(Worksheet worksheet, int row, int column, string headerName)
        {
            if (worksheet != null)
            {
                worksheet.Cells[new CellIndex(row, column)].SetFontSize(this.PointToPixelConverter(11));
                worksheet.Cells[new CellIndex(row, column)].SetValue(headerName);
                worksheet.Cells[new CellIndex(row, column)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(row, column)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Converts point to pixels
        /// </summary>
        /// <param name="point">the point value</param>
        /// <returns>the equivalent pixel</returns>
        private double PointToPixelConverter(double point)
        {
            // One point is 4/3 pixel. For example, 120 pt becomes 160 px, 135 becomes 180, 75
            // becomes 100, and font size 11 becomes about 14.67.
            return point / 0.75;
        }

        /// <summary>
        /// Imports from an excel file
        /// </summary>
        private void ImportFromExcel()
        {
            if (this._jobs == null)
            {
                return;
            }

            string Message;
            // A non-empty message is shown and stops the import. A null workbook with no message
            // returns without any alert.
            var workbook = SharedFunctions.ImportExcelFile(out Message);
            if (!string.IsNullOrEmpty(Message))
            {
                this.VMService.DialogService.Alert(Message);
                return;
            }

            if (workbook == null)
            {
                return;
            }

            if (workbook != null && workbook.ActiveWorksheet == null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Error in reading excel file");
                return;
            }

            // Rows are appended below existing ones, unlike AddRows, which inserts at the top.
            this.AddIsBusy();
            // Row count comes from the used range when it reports at least 3 rows, otherwise 10.
            // For example, a RowCount of 8 reads rows 3 to 7 (five jobs), and a RowCount of 2
            // falls back to 10 and reads rows 3 to 9 (seven jobs).
            int totalRows = workbook.ActiveWorksheet.UsedCellRange != null && workbook.ActiveWorksheet.UsedCellRange.RowCount >=3 ? workbook.ActiveWorksheet.UsedCellRange.RowCount : 10;

            int startRow = 3; // starts from second row as first is header and 2 nd one is empty
            for (int i = startRow; i < totalRows; i++)
            {
                ImportJobDetailViewModel importJobDetail = this.GetImportDetailsFromSheet(workbook.ActiveWorksheet, i);
                importJobDetail.PropertyChanged += this.NewJob_PropertyChanged;
                // Row selection feeds back into the select-all state and command availability.
                importJobDetail.OnIsSelected = () => this.SelectionChangeAction();
                if (importJobDetail != null)
                {
                    this.Jobs.Add(importJobDetail);
                }
            }

            this.RemoveIsBusy();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the import details from sheet.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="row">The row.</param>
        /// <returns>the view model corresponding to the excel row</returns>
        private ImportJobDetailViewModel GetImportDetailsFromSheet(Worksheet worksheet, int row)
        {
            // Returns null when there is no sheet or no navigation parameter, because the vessel
            // id comes from the parameter.
            if (worksheet == null || _parameter == null)
            {
                return null;
            }

            var job = new ImportJobDetailViewModel(GetIntervalTypes(), this.NavigationContext) { VesId = this._parameter.VesselId };
            int column = 0;
            // Cells are read left to right in the same order as the headers written by
            // SetHeaderDetail (PGR_ID, SYSTEM AREA, JOB NAME and so on). Reordering either side
            // shifts every later value into the wrong field.
            job.PgrId = this.GetCellValue(worksheet, row, column++);
            job.SystemAreaName = this.GetCellValue(worksheet, row, column++);
            job.JobName = this.GetCellValue(worksheet, row, column++);
            var jobTypeName = this.GetCellValue(worksheet, row, column++);
            var critical = this.GetCellValue(worksheet, row, column++);
            var scheduleBasedOn = this.GetCellValue(worksheet, row, column++);
            var intervalType = this.GetCellValue(worksheet, row, column++);
            // Job type is matched on LongDescription with an exact, case-sensitive comparison. A
            // cell that matches nothing leaves PjcId null rather than raising an error.
            job.PjcId = this._jobTypeList != null && this._jobTypeList.Any(j => j.LongDescription == jobTypeName) ? this._jobTypeList.FirstOrDefault(j => j.LongDescription == jobTypeName).Identifier : null;
            // Criticality must equal a YesNoList description exactly. The list is always built in
            // the constructor, so it is never null here.
            job.CriticalityId = this._yesNoList.Any(c => c.Description == critical) ? this._yesNoList.FirstOrDefault(c => c.Description == critical).Identifier : null;
            // Schedule and interval names are compared trimmed and lower-cased, so "due date "
            // matches "Due Date". Entries with a blank AttributeName are ignored. A blank or
            // unmatched cell leaves the id unset.
            if (!string.IsNullOrWhiteSpace(scheduleBasedOn) && this._scheduleList != null && this._scheduleList.Any(s => !string.IsNullOrWhiteSpace(s.AttributeName) && s.AttributeName.Trim().ToLower() == scheduleBasedOn.Trim().ToLower()))
            {
                job.ScheduleBasedOnId = this._scheduleList.FirstOrDefault(s => !string.IsNullOrWhiteSpace(s.AttributeName) && s.AttributeName.Trim().ToLower() == scheduleBasedOn.Trim().ToLower()).AttributeId;
            }

            if (!string.IsNullOrWhiteSpace(intervalType) && this._intervalTypes != null && this._intervalTypes.Any(s => !string.IsNullOrWhiteSpace(s.AttributeName) && s.AttributeName.Trim().ToLower() == intervalType.Trim().ToLower()))
            {
                job.JobIntervalTypeId = this._intervalTypes.FirstOrDefault(s => !string.IsNullOrWhiteSpace(s.AttributeName) && s.AttributeName.Trim().ToLower() == intervalType.Trim().ToLower()).AttributeId;
            }

            if (job.Intervals != null)
            {
                // These eight cells are read only when the job exposes Intervals. Values go
                // through GetNumber, so anything that is not a positive whole number becomes null.
                job.Intervals.RunningHoursFrom = this.GetNumber(this.GetCellValue(worksheet, row, column++));
                job.Intervals.RunningHoursTo = this.GetNumber(this.GetCellValue(worksheet, row, column++));
                job.Intervals.Revolutions = this.GetNumber(this.GetCellValue(worksheet, row, column++));
                job.Intervals.Events = this.GetNumber(this.GetCellValue(worksheet, row, column++));
                job.Intervals.CalendarRangeFrom = this.GetNumber(this.GetCellValue(worksheet, row, column++));
                job.Intervals.CalendarRangeTo = this.GetNumber(this.GetCellValue(worksheet, row, column++));
                job.Intervals.FromWeek = this.GetNumber(this.GetCellValue(worksheet, row, column++));
                job.Intervals.ToWeek = this.GetNumber(this.GetCellValue(worksheet, row, column++));
                // Copies the interval type resolved above onto Intervals, so the interval block
                // and the job agree on the type.
                job.Intervals.IntervalTypeId = job.JobIntervalTypeId;
            }

            string guideline = this.GetCellValue(worksheet, row, column++);
            // Guideline is matched on Description exactly. An unmatched name leaves
            // GuidelineTemplateId null, but the free-text description in the next column is still
            // read.
            job.GuidelineTemplateId = this._guidelineTemplateList != null && this._guidelineTemplateList.Any(c => c.Description == guideline) ? this._guidelineTemplateList.FirstOrDefault(c => c.Description == guideline).Identifier : null;

            job.GuidelineDescription = this.GetCellValue(worksheet, row, column++);

            return job;
        }

        /// <summary>
        /// Gets the cell value in the work sheet
        /// </summary>
        /// <param name="worksheet">the worksheet</param>
        /// <param name="row">the row</param>
        /// <param name="column">the column</param>
        /// <returns>value of the given cell</returns>
        private string GetCellValue(Worksheet worksheet, int row, int column)
        {
            if (worksheet == null)
            {
                return null;
            }

            // Uses the general-format text of the cell, so numbers arrive as their displayed
            // string. The value is trimmed only when it is not blank, so whitespace-only text
            // comes back unchanged.
            string source = worksheet.Cells[row, column].GetValue().Value.GetResultValueAsString(CellValueFormat.GeneralFormat);
            if (!string.IsNullOrWhiteSpace(source))
            {
                source = source.Trim();
            }

            return source;
        }

        /// <summary>
        /// Get the number from the source string value
        /// </summary>
        /// <param name="source">the source string value</param>
        /// <returns>the number as integer</returns>
        private int? GetNumber(string source)
        {
            int number;
            // The TryParse result is ignored. A failed parse leaves 0, so blank, non-numeric,
            // decimal (e.g. "12.5"), zero and negative input all give null. Only values of 1 or
            // more are kept.
            int.TryParse(source, out number);
            if (number > 0)
            {
                return number;
            }

            return default(int?);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            if (this._parameter != null)
            {
                this._parameter = null;
            }

            if (this._jobs != null)
            {
                // Owned collections are cleaned before being dropped. The plain lists are only
                // cleared.
                this._jobs.Cleanup();
                this._jobs = null;
            }

            if (this._jobTypeList != null)
            {
                this._jobTypeList.Cleanup();
                this._jobTypeList = null;
            }

            if (this._calendarBasedList != null)
            {
                this._calendarBasedList.Clear();
                this._calendarBasedList = null;
            }

            if (this._counterBasedList != null)
            {
                this._counterBasedList.Clear();
                this._counterBasedList = null;
            }

            if (this._scheduleList != null)
            {
                this._scheduleList.Cleanup();
                this._scheduleList = null;
            }

            if (this._intervalTypes != null)
            {
                this._intervalTypes.Cleanup();
                this._intervalTypes = null;
            }

            if (this._cbmTaskTypeList != null)
            {
                this._cbmTaskTypeList.Cleanup();
                this._cbmTaskTypeList = null;
            }

            this._downloadTemplateCommand = null;
            this._addRowsCommand = null;
            this._clearFilterCommand = null;
            this._deleteRowsCommand = null;
            this._downloadTemplateCommand = null;
            this._importCommand = null;
            this._invalidRowsFilterCommand = null;
            this._importFromExcelCommand = null;
            base.Cleanup();
        }
    }
}
