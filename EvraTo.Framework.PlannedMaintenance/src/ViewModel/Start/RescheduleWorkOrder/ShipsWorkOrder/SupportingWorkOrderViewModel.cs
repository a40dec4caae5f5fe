/*
 * Runs the add-or-edit dialog for a ships work order. RefreshAsync reads a parameter dictionary.
 * If no existing work order detail was passed, it builds a new work order with a temporary id;
 * otherwise it wraps the detail it was given. It then loads the lookup lists, followed by the
 * header, component hierarchy and vessel header in parallel. The standard description and
 * guideline template the user picks are written into the work order's JobDescription. Library job
 * descriptions and mapped associated jobs come back as Messenger messages sent under this view
 * model's ID. On Add, the validated work order entity is sent to the parent's token and the dialog
 * closes.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.ShipsWorkOrder
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.DefectManager;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// The base constructor gets the add title, and GetValues replaces it with the edit title when
    /// an existing work order is passed in.
    /// </summary>
    public class SupportingWorkOrderViewModel : BaseNavigationViewModel
    {
        #region Decelaration
        /// <summary>
        /// Filled from the required ComponentListKey parameter.
        /// </summary>
        private List<string> _mappedComponents;
        /// <summary>
        /// Vessel id from the parameters; used for the new work order, the hierarchy request, the
        /// vessel header and the navigation calls.
        /// </summary>
        private string _vesselId; 
        private string _componentId;
        private string _categoryId;
        /// <summary>
        /// Read from WorkOrderId; GetUnplannedWorkOrderDetails uses it to fetch the specification
        /// and skips the call when it is blank.
        /// </summary>
        private string _workOrderId;
        private string _vesselName;
        /// <summary>
        /// Messenger token that Add uses to send the saved work order entity back to the opener.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Null means add mode and non-null means edit mode; GetValues branches on this.
        /// </summary>
        private UnplannedWorkOrderDetail _unplannedWODetail;
        /// <summary>
        /// Suffix for a new work order's temporary id, for example 3 gives "TempSWOId_3"; it is 0
        /// when the parameter is absent.
        /// </summary>
        private int _primaryKeyCount;
        /// <summary>
        /// Set from the ViewSWO parameter and exposed through IsViewMode for binding.
        /// </summary>
        private bool _isViewMode;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private UnplannedWorkOrderDetailViewModel _unplannedWorkOrder;
        private List<Lookup> _jobType;
        private Lookup _selectedJobType;
        private List<Lookup> _guidelineTemplateList;
        private Lookup _selectedGuidelineTemplate;
        private string _standardDescription;
        private UnplannedWorkOrderHeaderDetailViewModel _unplannedWorkOrderHeaderDetail;
        private List<Lookup> _departmentList;
        /// <summary>
        /// Earliest date offered for selection, set to today's date in the constructor.
        /// </summary>
        private DateTime _selectableDueDate;
        /// <summary>
        /// Latest selectable due date: now plus the global SWOScheduleMaxIntervalValueMonths
        /// setting, computed once in the constructor.
        /// </summary>
        private DateTime _selectedEndDueDate;
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        private AssociatedJobViewModel _selectedAssociatedJob;
        private string _addButtonText;
        private List<Lookup> _intervals;
        /// <summary>
        /// Only set from the optional EstimatedRescheduleDate parameter; it stays null when that
        /// key is absent or holds a value of another type.
        /// </summary>
        private DateTime? _estimatedResceduleDate;
        #endregion Decelaration
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether is view mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is view mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsViewMode
        {
            get
            {
                return this._isViewMode;
            }

            set
            {
                this.Set(() => this.IsViewMode, ref this._isViewMode, value);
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
            get
            {
                return this._vesselHeaderDetail;
            }

            set
            {
                this.Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the unplanned work order.
        /// </summary>
        /// <value>
        /// The unplanned work order.
        /// </value>
        public UnplannedWorkOrderDetailViewModel UnplannedWorkOrder
        {
            get
            {
                return this._unplannedWorkOrder;
            }

            set
            {
                this.Set(() => this.UnplannedWorkOrder, ref this._unplannedWorkOrder, value);
            }
        }

        /// <summary>
        /// Gets or sets the job type.
        /// </summary>
        /// <value>
        /// The job type.
        /// </value>
        public List<Lookup> JobType
        {
            get
            {
                return this._jobType;
            }

            set
            {
                this.Set(() => this.JobType, ref this._jobType, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected job type.
        /// </summary>
        /// <value>
        /// The selected job type.
        /// </value>
        public Lookup SelectedJobType
        {
            get
            {
                return this._selectedJobType;
            }

            set
            {
                // Set returns true only when the value actually changed, so an unchanged selection
                // does not touch the work order.
                if (this.Set(() => this.SelectedJobType, ref this._selectedJobType, value))
                {
                    // Copies the lookup's Description, not its Identifier, into JobTypeShortCode;
                    // nothing is copied while the work order is not yet built.
                    if (this.UnplannedWorkOrder != null && this.SelectedJobType != null)
                    {
                        this.UnplannedWorkOrder.JobTypeShortCode = this.SelectedJobType.Description;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the guideline template list.
        /// </summary>
        /// <value>
        /// The guideline template list.
        /// </value>
        public List<Lookup> GuidelineTemplateList
        {
            get
            {
                return this._guidelineTemplateList;
            }

            set
            {
                this.Set(() => this.GuidelineTemplateList, ref this._guidelineTemplateList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected guideline template.
        /// </summary>
        /// <value>
        /// The selected guideline template.
        /// </value>
        public Lookup SelectedGuidelineTemplate
        {
            get
            {
                return this._selectedGuidelineTemplate;
            }

            set
            {
                // Only a real change reaches OnSelectedGuidelineTemplateChanged.
                // SetGuidelineTemplate and GetJobDescription write the backing field directly, so
                // they bypass this and do not mark the view model dirty.
                if (this.Set(() => this.SelectedGuidelineTemplate, ref this._selectedGuidelineTemplate, value))
                {
                    this.OnSelectedGuidelineTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the standard description.
        /// </summary>
        /// <value>
        /// The standard description.
        /// </value>
        public string StandardDescription
        {
            get
            {
                return this._standardDescription;
            }

            set
            {
                // Typing a new description goes through here and marks the view model dirty.
                // Loading code writes _standardDescription directly to avoid that.
                if (this.Set(() => this.StandardDescription, ref this._standardDescription, value))
                {
                    this.OnStandardDescriptionChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the unplanned work order header detail.
        /// </summary>
        /// <value>
        /// The unplanned work order header detail.
        /// </value>
        public UnplannedWorkOrderHeaderDetailViewModel UnplannedWorkOrderHeaderDetail
        {
            get
            {
                return this._unplannedWorkOrderHeaderDetail;
            }

            set
            {
                this.Set(() => this.UnplannedWorkOrderHeaderDetail, ref this._unplannedWorkOrderHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the department list.
        /// </summary>
        /// <value>
        /// The department list.
        /// </value>
        public List<Lookup> DepartmentList
        {
            get
            {
                return this._departmentList;
            }

            set
            {
                this.Set(() => this.DepartmentList, ref this._departmentList, value);
            }
        }

        /// <summary>
        /// Bound lower limit for due date selection; not changed after construction.
        /// </summary>
        public DateTime SelectableDueDate
        {
            get
            {
                return this._selectableDueDate;
            }

            set
            {
                this.Set(() => this.SelectableDueDate, ref this._selectableDueDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected end due date.
        /// </summary>
        /// <value>
        /// The selected end due date.
        /// </value>
        public DateTime SelectedEndDueDate
        {
            get
            {
                return this._selectedEndDueDate;
            }

            set
            {
                this.Set(() => this.SelectedEndDueDate, ref this._selectedEndDueDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the component based hierarchy path. 
        /// </summary>
        /// <value>
        /// The component area hierarchy list.
        /// </value>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get
            {
                return this._componentAreaHierarchyList;
            }

            set
            {
                this.Set(() => this.ComponentAreaHierarchyList, ref this._componentAreaHierarchyList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected associated job.
        /// </summary>
        /// <value>
        /// The selected associated job.
        /// </value>
        public AssociatedJobViewModel SelectedAssociatedJob
        {
            get
            {
                return this._selectedAssociatedJob;
            }

            set
            {
                // A changed selection re-evaluates the commands, so Unmap becomes available as
                // soon as a job is selected.
                if (this.Set(() => this.SelectedAssociatedJob, ref this._selectedAssociatedJob, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the add button text.
        /// </summary>
        /// <value>
        /// The add button text.
        /// </value>
        public string AddButtonText
        {
            get
            {
                return this._addButtonText;
            }

            set
            {
                this.Set(() => this.AddButtonText, ref this._addButtonText, value);
            }
        }

        /// <summary>
        /// Filled only when the interval service returns at least one entry; otherwise the previous
        /// value remains.
        /// </summary>
        public List<Lookup> Intervals
        {
            get
            {
                return this._intervals;
            }

            set
            {
                this.Set(() => this.Intervals, ref this._intervals, value);
            }
        }

        /// <summary>
        /// Gets the estimated reschedule date.
        /// </summary>
        /// <value>
        /// The estimated reschedule date.
        /// </value>
        public DateTime? EstimatedResceduleDate => this._estimatedResceduleDate;

        #endregion Properties

        #region Commands
        /// <summary>
        /// Lazily created by the MapJobCommand getter and nulled in Cleanup; reading the property
        /// again recreates it.
        /// </summary>
        private RelayCommand _mapJobCommand;

        /// <summary>
        /// Gets the map job command.
        /// </summary>
        /// <value>
        /// The map job command.
        /// </value>
        public RelayCommand MapJobCommand => this._mapJobCommand ?? (this._mapJobCommand = new RelayCommand(
        () => this.NavigateToMapAssociatedJobs(),
        () => this.CanMapAssociatedJob()));

        /// <summary>
        /// Backing field for UnmapJobCommand, whose can-execute depends on SelectedAssociatedJob.
        /// </summary>
        private RelayCommand _unmapJobCommand;

        /// <summary>
        /// Gets the unmap job command.
        /// </summary>
        /// <value>
        /// The unmap job command.
        /// </value>
        public RelayCommand UnmapJobCommand => this._unmapJobCommand ?? (this._unmapJobCommand = new RelayCommand(
        () => this.UnmapAssociatedJob(),
        () => this.CanUnmapAssociatedJob()));

        /// <summary>
        /// Backing field for CopyDescriptionCommand, enabled whenever a work order exists.
        /// </summary>
        private RelayCommand _copyDescriptionCommand;

        /// <summary>
        /// Gets the copy description command.
        /// </summary>
        /// <value>
        /// The copy description command.
        /// </value>
        public RelayCommand CopyDescriptionCommand => this._copyDescriptionCommand ?? (this._copyDescriptionCommand = new RelayCommand(
        () => this.NavigateCopyDescription(),
        () => this.CanCopyDescription()));

        /// <summary>
        /// Backing field for AddCommand, enabled by CanAdd when anything has been edited.
        /// </summary>
        private RelayCommand _addCommand;

        /// <summary>
        /// Gets the add command.
        /// </summary>
        /// <value>
        /// The add command.
        /// </value>
        public RelayCommand AddCommand => this._addCommand ?? (this._addCommand = new RelayCommand(
        () => this.Add(),
        () => this.CanAdd()));

        /// <summary>
        /// The navigate component detail command
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;

        /// <summary>
        /// Gets the navigate component detail command.
        /// </summary>
        /// <value>
        /// The navigate component detail command.
        /// </value>
        public RelayCommand NavigateComponentDetailCommand => this._navigateComponentDetailCommand ?? (this._navigateComponentDetailCommand = new RelayCommand(
            () => this.NavigateComponentDetail()));
        #endregion Commands

        /// <summary>
        /// Initialises a new instance of the <see cref="SupportingWorkOrderViewModel" /> class.
        /// </summary>
        public SupportingWorkOrderViewModel()
            : base("Add Ships Work Order", "Add Ships Work Order")
        {
            // The map associated jobs dialog receives this.ID as ParentId; a job list sent under
            // that token lands in AddAssociatedJobs.
            Messenger.Default.Register<List<DefectAdditionalJob>>(this, this.ID, this.AddAssociatedJobs);
            // The copy description dialog is given this.ID, and a chosen library description sent
            // under that token lands in GetJobDescription.
            Messenger.Default.Register<JobDescriptionResponseViewModel>(this, this.ID, this.GetJobDescription);

            // SelectableDueDate should be the current date
            this.SelectableDueDate = DateTime.Now.Date;

            // SelectedEndDueDate should be system setting of Max Scheduled interval value from current day
            this.SelectedEndDueDate = DateTime.Now.AddMonths(this.VMService.ModuleService.GlobalSettings.SWOScheduleMaxIntervalValueMonths);

            // Create Validations
            this.CreateValidations();
        }

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first: GetValues reads _unplannedWODetail, _componentId, _vesselId and
            // _primaryKeyCount, which are set here.
            this.ExtractParameters(parameter);
            await this.GetValues();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Re-evaluates can-execute for the four commands that have predicates;
            // NavigateComponentDetailCommand has none, so it is left out.
            if (this.AddCommand != null)
            {
                this.AddCommand.RaiseCanExecuteChanged();
            }

            if (this.UnmapJobCommand != null)
            {
                this.UnmapJobCommand.RaiseCanExecuteChanged();
            }

            if (this.MapJobCommand != null)
            {
                this.MapJobCommand.RaiseCanExecuteChanged();
            }

            if (this.CopyDescriptionCommand != null)
            {
                this.CopyDescriptionCommand.RaiseCanExecuteChanged();
            }

            // The base class gets to refresh its own commands after these.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves every field as it was, and GetValues then works on
            // the previous values.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameterValue = parameter as Dictionary<string, object>;
                if (parameterValue != null)
                {
                    // The indexer throws KeyNotFoundException for a missing key. Only
                    // PrimaryKeyCount and EstimatedRescheduleDate are checked with ContainsKey, so
                    // all other keys must be present.
                    this._componentId = parameterValue["ComponentId"] as string;
                    this._parentId = parameterValue["ParentId"] as string;
                    this._vesselId = parameterValue["VesselId"] as string;
                    this._categoryId = parameterValue["CategoryId"] as string;
                    this._workOrderId = parameterValue["WorkOrderId"] as string;
                    this._vesselName = parameterValue["VesselName"] as string;
                    // Convert.ToBoolean turns a null value into false; a string must read "true"
                    // or "false".
                    this.IsViewMode = Convert.ToBoolean(parameterValue["ViewSWO"]);
                    this._unplannedWODetail = parameterValue["SelectedWorkOrder"] as UnplannedWorkOrderDetail;
                    // Parsed through ToString into a 16-bit integer, so "3" gives 3, while
                    // non-numeric text throws FormatException and a value above 32767 throws
                    // OverflowException.
                    this._primaryKeyCount = parameterValue.ContainsKey("PrimaryKeyCount") ? Convert.ToInt16(parameterValue["PrimaryKeyCount"].ToString()) : 0;
                    this._mappedComponents = parameterValue["ComponentListKey"] as List<string>;
                    // default for DateTime? is null, so a missing key gives no estimate.
                    this._estimatedResceduleDate = parameterValue.ContainsKey("EstimatedRescheduleDate") ? parameterValue["EstimatedRescheduleDate"] as DateTime? : default;
                    // EstimatedResceduleDate is read-only and expression-bodied, so its change
                    // notification has to be raised by hand.
                    this.RaisePropertyChanged(() => this.EstimatedResceduleDate);
                }
            }
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <returns></returns>
        private async Task GetValues()
        {
            // No existing detail passed in means a new work order is being added.
            if (this._unplannedWODetail == null)
            {
                this.Title = "Add Ships Work Order";
                this.AddButtonText = "Add";

                // A new work order gets a temporary id with the passed count as suffix, together
                // with the component, system area and vessel it belongs to.
                this.UnplannedWorkOrder = new UnplannedWorkOrderDetailViewModel(this.NavigationContext, false)
                {
                    WorkOrderId = "TempSWOId_" + this._primaryKeyCount.ToString(),
                    ComponentId = this._componentId,
                    SystemAreaId = this._categoryId,
                    VesselId = this._vesselId
                };
            }
            else
            {
                this.Title = "Edit Ships Work Order";
                this.AddButtonText = "Update";
                // Edit mode wraps the passed detail instead of fetching it again from the service.
                this.UnplannedWorkOrder = new UnplannedWorkOrderDetailViewModel(this._unplannedWODetail, this.NavigationContext);
            }

            // Initialize JobDescription when it is null ie. when 'Description from the Standard Library' option is selected
            if (this.UnplannedWorkOrder.JobDescriptions == null)
            {
                // Gives the description editor an object to bind to when the work order has none.
                this.UnplannedWorkOrder.JobDescriptions = new JobDescriptionViewModel(this.NavigationContext);
            }

            // Called after the work order and its JobDescriptions exist, and before any lookup
            // results or event handlers touch them.
            this.UnplannedWorkOrder.SetStartMarkDirty();
            // Awaited before the rest so that GuidelineTemplateList is loaded when
            // SetGuidelineTemplate searches it at the end.
            await this.GetDropdownValues();

            this.AddIsBusy();
            // GetDropdownValues replaced the token with its own, so a fresh token is taken for
            // this second batch of calls.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                // The three loads run concurrently. Only the first two take the token, and only
                // they catch OperationCanceledException. Any other exception leaves GetValues
                // after the finally block clears the busy flag, and the handlers below are then
                // never attached.
                await Task.WhenAll(
                         this.GetHeaderDetail(this._componentId, token),
                           this.GetComponentHierarchyPath(token),
                           this.GetVesselHeaderDetail());
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Attached only after loading, so every later property change on the work order or its
            // JobDescriptions re-evaluates command availability.
            this.UnplannedWorkOrder.PropertyChanged += this.UnplannedWorkOrder_PropertyChanged;
            this.UnplannedWorkOrder.JobDescriptions.PropertyChanged += this.JobDescriptions_PropertyChanged;
            // Both copy values into backing fields, so loading an existing work order does not
            // mark this view model dirty.
            this.SetStandardDescription();
            this.SetGuidelineTemplate();
        }

        /// <summary>
        /// Gets the unplanned work order details.
        /// </summary>
        /// <returns></returns>
        private async Task GetUnplannedWorkOrderDetails()
        {
            // Loads a work order specification by _workOrderId and builds a work order from it, or
            // an empty one when nothing comes back.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            UnplannedWorkOrderDetail data = null;

            try
            {
                // A blank id skips the service call, and data stays null.
                if (!string.IsNullOrWhiteSpace(this._workOrderId))
                {
                    data = await this.VMService.DataService.VesselPMSService.GetUnplannedWOSpecification(this._workOrderId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Null covers a blank id, a cancelled call and an empty reply; all of them fall back
            // to an empty work order.
            if (data != null)
            {
                this.UnplannedWorkOrder = new UnplannedWorkOrderDetailViewModel(data, this.NavigationContext);
            }
            else
            {
                // Unlike GetValues, this fallback sets no temporary WorkOrderId.
                this.UnplannedWorkOrder = new UnplannedWorkOrderDetailViewModel(this.NavigationContext, false)
                {
                    ComponentId = this._componentId,
                    SystemAreaId = this._categoryId,
                    VesselId = this._vesselId
                };

                this.UnplannedWorkOrder.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the UnplannedWorkOrder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventOccurred">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void UnplannedWorkOrder_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            // Any work order property change can affect CanAdd, which reads its IsDirty.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Handles the PropertyChanged event of the JobDescriptions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void JobDescriptions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // CanAdd also reads JobDescriptions.IsDirty, so description edits must refresh the
            // commands too.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the dropdown values.
        /// </summary>
        /// <returns></returns>
        private async Task GetDropdownValues()
        {
            // Loads the four lookup lists concurrently under one shared token, marking the view
            // busy for the duration.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            try
            {
                // Each loader catches its own cancellation, so a cancelled lookup leaves just its
                // own list unset while the others still fill.
                await Task.WhenAll(this.GetJobType(cancelToken), this.GetDescriptionGuideline(cancelToken), this.GetDepartments(cancelToken), this.GetIntervalType(cancelToken));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the interval type.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetIntervalType(System.Threading.CancellationToken cancelToken)
        {
            // Fills Intervals with the calendar interval types.
            List<Lookup> calenderBasedList = null;

            try
            {
                calenderBasedList = await this.VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // A null or empty reply leaves Intervals unchanged; otherwise the items are copied
            // into a new list before assigning.
            if (calenderBasedList != null && calenderBasedList.Any())
            {
                this.Intervals = new List<Lookup>(calenderBasedList);
            }
        }

        /// <summary>
        /// Gets the departments.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetDepartments(System.Threading.CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            // Only departments flagged as used in marine are requested.
            DepartmentFilter deptFilter = new DepartmentFilter() { IsUsedInMarine = true };

            try
            {
                departments = await this.VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // Same rule as intervals: an empty reply keeps the previous DepartmentList.
            if (departments != null && departments.Any())
            {
                this.DepartmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// Gets the job type.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetJobType(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                // Assigned directly, so a null reply clears JobType, while a cancellation leaves
                // the previous list.
                this.JobType = await this.VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.WorkOrder, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Gets the description guideline.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetDescriptionGuideline(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                // SetGuidelineTemplate and GetJobDescription call FirstOrDefault on this list, so
                // they need it to be non-null by the time they run.
                this.GuidelineTemplateList = await this.VMService.DataService.VesselServiceCoreAPI.GetJobDescriptionGuideline(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Gets the header detail.
        /// </summary>
        /// <param name="componentId">The component identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetHeaderDetail(string componentId, System.Threading.CancellationToken token)
        {
            // Fetches the header detail for the given component.
            UnplannedWorkOrderHeaderDetail data = null;

            try
            {
                data = await this.VMService.DataService.VesselServiceCoreAPI.GetUnplannedWOHeaderDetail(componentId, token);
            }
            catch (OperationCanceledException)
            {
            }

            // When the data is missing or the call was cancelled, an empty header view model is
            // still assigned, so bindings always have an object.
            if (data != null)
            {
                this.UnplannedWorkOrderHeaderDetail = new UnplannedWorkOrderHeaderDetailViewModel(data, this.NavigationContext);
            }
            else
            {
                this.UnplannedWorkOrderHeaderDetail = new UnplannedWorkOrderHeaderDetailViewModel(this.NavigationContext);
            }
        }

        /// <summary>
        /// Gets the component hierarchy path.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetComponentHierarchyPath(System.Threading.CancellationToken token)
        {
            // Builds the path from the component up through its parents for display.
            List<ComponentHierarchyResponse> componentHierarchy = null;

            try
            {
                // With no component id there is no path to show, and the list ends up null.
                if (!string.IsNullOrWhiteSpace(this._componentId))
                {
                    componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = this._vesselId,
                        ComponentId = this._componentId,
                        SystemAreaId = null,
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Wraps each response item in a view model before sorting.
                this.ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));
                // Sorted by Index from highest to lowest, for example indexes 0, 1, 2 become 2, 1,
                // 0; the property is assigned twice, so change notification is raised twice.
                this.ComponentAreaHierarchyList = this.ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                // Null rather than an empty list when no hierarchy was found.
                this.ComponentAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // Reuses the existing header view model on later refreshes and creates it only once.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            // The vessel id must be set before RefreshDetail so that the right vessel is loaded.
            this.VesselHeaderDetail.VesselId = this._vesselId;
            // Busy state is added here because, unlike the other two loads, this one has its own
            // busy marking around an await.
            this.AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Navigates the component detail.
        /// </summary>
        private void NavigateComponentDetail()
        {
            // Carries the vessel id and, when the vessel header has loaded, the vessel name for
            // the component screen's menu context.
            var userMenuSelections = new UserMenuItem() { Identifier = this._vesselId, DisplayText = this.VesselHeaderDetail?.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Name : null };
            // Opens the component screen for the current category and component, passing this.ID
            // as the caller.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, this._categoryId, this._componentId, null, userMenuSelections, null, true, false);
        }

        /// <summary>
        /// Sets the standard description.
        /// </summary>
        private void SetStandardDescription()
        {
            // Does nothing when the work order has no JobDescription yet; the description field
            // then stays as it was.
            if (this.UnplannedWorkOrder != null && this.UnplannedWorkOrder.JobDescription != null)
            {
                // Writing the backing field instead of the property keeps
                // OnStandardDescriptionChanged from clearing PjdId and marking the view model
                // dirty.
                this._standardDescription = this.UnplannedWorkOrder.JobDescription.Description;

                // Old records hold plain text descriptions, which are converted to html format here.
                if (!string.IsNullOrWhiteSpace(this._standardDescription) && !this._standardDescription.StartsWith("<!DOCTYPE html"))
                {
                    // For example "Check oil level" is wrapped as HTML, while text that already
                    // begins with "<!DOCTYPE html" is kept; the prefix check is case-sensitive, so
                    // a lowercase doctype counts as plain text.
                    this._standardDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(this._standardDescription);
                }

                // Needed because the property setter was bypassed.
                this.RaisePropertyChanged(() => this.StandardDescription);
            }
        }

        /// <summary>
        /// Sets the guideline template.
        /// </summary>
        private void SetGuidelineTemplate()
        {
            // Only runs when the stored description carries a template id (PgtId).
            if (this.UnplannedWorkOrder != null && this.UnplannedWorkOrder.JobDescription != null && !string.IsNullOrWhiteSpace(this.UnplannedWorkOrder.JobDescription.PgtId))
            {
                // A PgtId with no matching lookup gives null, and the template validation rule
                // then reports it as blank.
                this._selectedGuidelineTemplate = this.GuidelineTemplateList.FirstOrDefault(guideline => guideline.Identifier == this.UnplannedWorkOrder.JobDescription.PgtId);
                this.RaisePropertyChanged(() => this.SelectedGuidelineTemplate);
            }
        }

        /// <summary>
        /// Called when [standard description changed].
        /// </summary>
        private void OnStandardDescriptionChanged()
        {
            // Null is ignored, but an empty string still goes through and is written into the
            // description.
            if (this.StandardDescription != null)
            {
                // Makes sure a JobDescription exists before it is written to.
                this.InitialiseJobDescription();

                this.UnplannedWorkOrder.JobDescription.Description = this.StandardDescription;
                // Clearing PjdId drops the link to a library description that GetJobDescription
                // may have set, since the text is now edited by hand.
                this.UnplannedWorkOrder.JobDescription.PjdId = null;
                // Marking this view model dirty is what enables Add through CanAdd.
                this.AddIsDirty();
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Called when [selected guideline template changed].
        /// </summary>
        private void OnSelectedGuidelineTemplateChanged()
        {
            // Clearing the selection, as Cleanup does, leaves the work order untouched.
            if (this._selectedGuidelineTemplate != null)
            {
                // Creates the JobDescription when missing, so the following null check only guards
                // against it being reset in between.
                this.InitialiseJobDescription();

                if (this.UnplannedWorkOrder.JobDescription != null)
                {
                    // Stores the template's identifier, drops any library description link and
                    // copies the template's long text as guideline text.
                    this.UnplannedWorkOrder.JobDescription.PgtId = this._selectedGuidelineTemplate.Identifier;
                    this.UnplannedWorkOrder.JobDescription.PjdId = null;
                    this.UnplannedWorkOrder.JobDescription.GuidelineText = this._selectedGuidelineTemplate.LongDescription;
                }

                this.AddIsDirty();
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Initialises the job description.
        /// </summary>
        private void InitialiseJobDescription()
        {
            // Requires UnplannedWorkOrder to be set; it is only called after GetValues has built
            // it.
            if (this.UnplannedWorkOrder.JobDescription == null)
            {
                this.UnplannedWorkOrder.JobDescription = new JobDescription();
            }
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // The ContainsKey guard keeps the same rule from being added twice if this runs more
            // than once.
            if (!this.ValidationRules.ContainsKey(GetPropertyName(() => this.SelectedGuidelineTemplate)))
            {
                this.ValidationRules.Add(GetPropertyName(() => this.SelectedGuidelineTemplate), () =>
                {
                    // A template must always be chosen, in both add and edit mode.
                    if (this.SelectedGuidelineTemplate == null)
                    {
                        return "Guideline template cannot be blank.";
                    }

                    // An empty string means the property passes validation.
                    return string.Empty;
                });
            }

            if (!this.ValidationRules.ContainsKey(GetPropertyName(() => this.StandardDescription)))
            {
                this.ValidationRules.Add(GetPropertyName(() => this.StandardDescription), () =>
                {
                    // A description made only of HTML markup counts as blank, which is why this
                    // check goes beyond a null or whitespace test.
                    if (this.IsJobDescriptionBlank())
                    {
                        return "Job description cannot be blank.";
                    }

                    return string.Empty;
                });
            }
        }

        /// <summary>
        /// Determines whether [is job description blank]. HTML tags should not be considered as description text
        /// </summary>
        /// <returns><c>true</c> if [is job description blank]; otherwise, <c>false</c>.</returns>
        private bool IsJobDescriptionBlank()
        {
            // Null, empty or whitespace-only text is blank without parsing.
            if (string.IsNullOrWhiteSpace(this.StandardDescription))
            {
                return true;
            }
            else
            {
                // Parses the HTML into a document and exports it as plain text.
                var txtFormatProvider = new Telerik.Windows.Documents.FormatProviders.Txt.TxtFormatProvider();
                var htmlFormatProvider = new Telerik.Windows.Documents.FormatProviders.Html.HtmlFormatProvider();

                // For example "<p> </p>" exports to whitespace only and is treated as blank, while
                // "<p>Grease</p>" exports to "Grease" and is not.
                var txtReadableFormat = txtFormatProvider.Export(htmlFormatProvider.Import(this.StandardDescription));

                return string.IsNullOrWhiteSpace(txtReadableFormat);
            }
        }

        /// <summary>
        /// Determines whether this instance can copy description.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can copy description; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCopyDescription()
        {
            // The dialog reads UnplannedWorkOrder.JobTypeId, so a work order must exist.
            return this.UnplannedWorkOrder != null;
        }

        /// <summary>
        /// Navigates the copy description.
        /// </summary>
        private void NavigateCopyDescription()
        {
            // Opens the library description picker filtered by vessel and job type; the pick comes
            // back to GetJobDescription under this.ID.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateCopyDescriptionDialog(this.NavigationContext, this._vesselId, this.ID, this.UnplannedWorkOrder.JobTypeId);
        }

        /// <summary>
        /// Determines whether this instance can map associated job.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can map associated job; otherwise, <c>false</c>.
        /// </returns>
        private bool CanMapAssociatedJob()
        {
            // Mapping is offered at all times, with no condition.
            return true;
        }

        /// <summary>
        /// Navigates to map associated jobs.
        /// </summary>
        private void NavigateToMapAssociatedJobs()
        {
            // Stays null when no jobs are mapped yet.
            List<string> associatedJobIds = null;

            if (this.UnplannedWorkOrder != null && this.UnplannedWorkOrder.AssociatedJobs != null && this.UnplannedWorkOrder.AssociatedJobs.Any())
            {
                // Sends the ids of the jobs already mapped to the dialog.
                associatedJobIds = this.UnplannedWorkOrder.AssociatedJobs.Select(x => x.PwoId).ToList();
            }

            // ParentId carries this.ID, the token AddAssociatedJobs is registered under, so the
            // dialog's selection returns to this view model.
            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
                { "VesselName", this._vesselName },
                { "VesselId", this._vesselId },
                { "ComponentId", this._componentId },
                { "CategoryId", this._categoryId },
                { "ParentId", this.ID },
                { "JobIdListKey", associatedJobIds },
                { "SystemAreaOriginModule", VesselModules.PlannedMaintenanceSystem.GetKeyValue() }
            };

            // Opens the mapping dialog with the parameters built above.
            this.VMService.ModuleNavigationService.Common.NavigateToMapAssociatedJobs(this.NavigationContext, parameter);
        }

        /// <summary>
        /// Adds the associated jobs.
        /// </summary>
        /// <param name="workOrders">The work orders.</param>
        private void AddAssociatedJobs(List<DefectAdditionalJob> workOrders)
        {
            // Without a work order the received jobs are dropped.
            if (this.UnplannedWorkOrder != null)
            {
                // Creates the collection on first use, so the first mapped jobs have somewhere to
                // go.
                if (this.UnplannedWorkOrder.AssociatedJobs == null)
                {
                    this.UnplannedWorkOrder.AssociatedJobs = new SpecialisedObservableCollection<AssociatedJobViewModel>(this.NavigationContext);
                }

                // Appends each received job, converted through TransformAssociatedJob; no check
                // against PwoIds already in the list is made here.
                this.UnplannedWorkOrder.AssociatedJobs.AddRange(workOrders.Select(x => new AssociatedJobViewModel(this.TransformAssociatedJob(x), this.NavigationContext)));
            }
        }

        /// <summary>
        /// Transforms the associated job.
        /// </summary>
        /// <param name="additionalJob">The additional job.</param>
        /// <returns></returns>
        private AssociatedJob TransformAssociatedJob(DefectAdditionalJob additionalJob)
        {
            // Copies fields one by one; some names differ: IntervalTypeShortCode goes to
            // IntervalType, Responsibility to ResponsibleRank and LastDoneDate to
            // LastCompletedDate.
            AssociatedJob associatedJob = new AssociatedJob()
            {
                PwoId = additionalJob.PwoId,
                ComponentName = additionalJob.ComponentName,
                DueDate = additionalJob.DueDate,
                IntervalType = additionalJob.IntervalTypeShortCode,
                IntervalValue = additionalJob.IntervalValue,
                JobName = additionalJob.JobName,
                JobTypeDescription = additionalJob.JobTypeDescription,
                JobTypeShortCode = additionalJob.JobTypeShortCode,
                ResponsibleRank = additionalJob.Responsibility,
                ResponsibleRankShortCode = additionalJob.ResponsibilityShortCode,
                StatusShortCode = additionalJob.StatusShortCode,
                Status = additionalJob.Status,
                LastCompletedDate = additionalJob.LastDoneDate
            };

            // The caller wraps the returned job in an AssociatedJobViewModel.
            return associatedJob;
        }

        /// <summary>
        /// Determines whether this instance can unmap associated job.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can unmap associated job; otherwise, <c>false</c>.
        /// </returns>
        private bool CanUnmapAssociatedJob()
        {
            // Unmapping needs a selected job in the list.
            return this.SelectedAssociatedJob != null;
        }

        /// <summary>
        /// Unmaps the associated job.
        /// </summary>
        private void UnmapAssociatedJob()
        {
            // Does nothing when no work order, no job list or no selection exists.
            if (this.UnplannedWorkOrder != null && this.UnplannedWorkOrder.AssociatedJobs != null && this.SelectedAssociatedJob != null)
            {
                // Removes the job only from the view collection; Add later marks the matching
                // entity record as deleted.
                this.UnplannedWorkOrder.AssociatedJobs.Remove(this.SelectedAssociatedJob);
            }
        }

        /// <summary>
        /// Determines whether this instance can add.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can add; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAdd()
        {
            // Add is enabled when anything has changed: this view model (description or template),
            // the work order itself or its JobDescriptions.
            return this.IsDirty || (this.UnplannedWorkOrder != null && (this.UnplannedWorkOrder.IsDirty || (this.UnplannedWorkOrder.JobDescriptions != null && this.UnplannedWorkOrder.JobDescriptions.IsDirty)));
        }

        /// <summary>
        /// Adds this instance.
        /// </summary>
        private void Add()
        {
            // Runs this view model's rules before the work order's, so template and description
            // errors show even when the work order fails; the result is checked again before
            // sending.
            var valid = this.Validate();
            // Nothing is saved or changed while the work order itself is invalid.
            if (this.UnplannedWorkOrder != null && this.UnplannedWorkOrder.Validate())
            {
                // Brings the entity's job list in line with the view list while keeping existing
                // records, so that removals are sent as deletions.
                if (this.UnplannedWorkOrder.AssociatedJobs != null)
                {
                    // Gives the entity an empty list to reconcile against when it has none.
                    if (this.UnplannedWorkOrder.Entity != null && this.UnplannedWorkOrder.Entity.AssociatedJobs == null)
                    {
                        this.UnplannedWorkOrder.Entity.AssociatedJobs = new List<AssociatedJob>();
                    }

                    // Every existing record starts out marked deleted, and the loop below clears
                    // the mark for jobs still mapped.
                    if (this.UnplannedWorkOrder.Entity.AssociatedJobs.Any())
                    {
                        this.UnplannedWorkOrder.Entity.AssociatedJobs.ForEach(x => x.IsDeleted = true);
                    }

                    // For example, with A and B in the entity and B and C in the view, A stays
                    // deleted, B is restored and C is added.
                    foreach (var item in this.UnplannedWorkOrder.AssociatedJobs)
                    {
                        // Jobs are matched by PwoId.
                        var previousResult = this.UnplannedWorkOrder.Entity.AssociatedJobs.FirstOrDefault(x => x.PwoId == item.PwoId);

                        if (previousResult != null)
                        {
                            previousResult.IsDeleted = false;
                        }
                        else
                        {
                            // A newly mapped job goes in as its own entity.
                            this.UnplannedWorkOrder.Entity.AssociatedJobs.Add(item.Entity);
                        }
                    }
                }

                // Set 'WorkOrderStatus' to Due by default
                this.UnplannedWorkOrder.WorkOrderStatus = JobStatus.Due;

                // Validates the work order again after the status change; both this result and the
                // earlier view model result must pass.
                if (this.UnplannedWorkOrder != null && this.UnplannedWorkOrder.Validate() && valid)
                {
                    // The parent receives the entity under the token it passed as ParentId.
                    Messenger.Default.Send<UnplannedWorkOrderDetail>(this.UnplannedWorkOrder.Entity, this._parentId);
                    // Closes only after the message has been sent.
                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Gets the job description.
        /// </summary>
        /// <param name="selectedJobDescription">The selected job description.</param>
        private void GetJobDescription(JobDescriptionResponseViewModel selectedJobDescription)
        {
            // A null reply changes nothing.
            if (selectedJobDescription != null)
            {
                // Ensures a JobDescription exists before it is written to.
                this.InitialiseJobDescription();
                // Writing the backing fields rather than the properties keeps
                // OnStandardDescriptionChanged and OnSelectedGuidelineTemplateChanged from
                // running; this method sets Description, GuidelineText, PgtId and PjdId itself.
                this._standardDescription = selectedJobDescription.JobDescription;

                // Old records hold plain text descriptions, which are converted to html format here.
                if (!string.IsNullOrWhiteSpace(selectedJobDescription.JobDescription) && !selectedJobDescription.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    // Plain text from the library is converted to HTML the same way as in
                    // SetStandardDescription.
                    this._standardDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(selectedJobDescription.JobDescription);
                }

                // Raised by hand because the setter was bypassed.
                this.RaisePropertyChanged(() => this.StandardDescription);
                // Stores the HTML-formatted text, not the raw library text.
                this.UnplannedWorkOrder.JobDescription.Description = this._standardDescription;
                // A template id with no match replaces any earlier selection with null, and the
                // template validation rule then fails.
                this._selectedGuidelineTemplate = this.GuidelineTemplateList.FirstOrDefault(x => x.Identifier == selectedJobDescription.JobGuidelineTemplateId);
                this.RaisePropertyChanged(() => this.SelectedGuidelineTemplate);

                // The guideline text is only updated when a template was found; otherwise the
                // earlier text remains.
                if (this.SelectedGuidelineTemplate != null)
                {
                    this.UnplannedWorkOrder.JobDescription.GuidelineText = this.SelectedGuidelineTemplate.LongDescription;
                }

                if (this._selectedGuidelineTemplate != null)
                {
                    // Stores the template id for the matched template.
                    this.UnplannedWorkOrder.JobDescription.PgtId = this._selectedGuidelineTemplate.Identifier;
                }

                if (this.UnplannedWorkOrder != null)
                {
                    if (this.UnplannedWorkOrder.JobDescription != null)
                    {
                        // Links the description to the library entry it came from;
                        // OnStandardDescriptionChanged clears this if the text is edited later.
                        this.UnplannedWorkOrder.JobDescription.PjdId = selectedJobDescription.JobDescriptionId;
                    }

                    // The work order's own description id is kept the same as PjdId.
                    this.UnplannedWorkOrder.JobDescriptionId = selectedJobDescription.JobDescriptionId;
                }

                // Marks this view model dirty so the command refresh below enables Add.
                this.AddIsDirty();
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Stops AddAssociatedJobs from being called for messages under this view model's ID.
            Messenger.Default.Unregister<List<DefectAdditionalJob>>(this, this.ID, this.AddAssociatedJobs);

            if (this.VesselHeaderDetail != null)
            {
                // The child view models are cleaned up before their references are dropped.
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }

            if (this.UnplannedWorkOrder != null)
            {
                this.UnplannedWorkOrder.Cleanup();
                this.UnplannedWorkOrder = null;
            }

            if (this.JobType != null)
            {
                this.JobType.Clear();
                this.JobType = null;
            }

            // Goes through the setter; with a null value the job type short code on the work order
            // is not touched.
            if (this.SelectedJobType != null)
            {
                this.SelectedJobType = null;
            }

            if (this.GuidelineTemplateList != null)
            {
                this.GuidelineTemplateList.Clear();
                this.GuidelineTemplateList = null;
            }

            // Goes through the setter, but OnSelectedGuidelineTemplateChanged ignores null, so the
            // work order is not touched.
            if (this.SelectedGuidelineTemplate != null)
            {
                this.SelectedGuidelineTemplate = null;
            }

            if (this.UnplannedWorkOrderHeaderDetail != null)
            {
                // The header detail view model is cleaned up and then released.
                this.UnplannedWorkOrderHeaderDetail.Cleanup();
                this.UnplannedWorkOrderHeaderDetail = null;
            }

            if (this.DepartmentList != null)
            {
                this.DepartmentList.Clear();
                this.DepartmentList = null;
            }

            if (this.ComponentAreaHierarchyList != null)
            {
                this.ComponentAreaHierarchyList.Clear();
                this.ComponentAreaHierarchyList = null;
            }

            // Command fields are cleared; reading a command property again would create a new
            // instance.
            this._mapJobCommand = null;
            this._unmapJobCommand = null;
            this._copyDescriptionCommand = null;
            this._addCommand = null;
            this._navigateComponentDetailCommand = null;
            // Base cleanup runs last, after this view model's own references are released.
            base.Cleanup();
        }
    }
}
