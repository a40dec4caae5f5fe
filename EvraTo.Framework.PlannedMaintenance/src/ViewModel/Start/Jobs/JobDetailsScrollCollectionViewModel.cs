/*
 * Shows a paged, scrolling list of planned-maintenance jobs for one vessel, filtered by search
 * fields and by a category or top system area, and offers view, edit, delete and
 * change-system-area actions on the selected row. A search or refresh runs through GetItems, which
 * builds a SearchJobRequest from the filter state, calls the vessel PMS service and wraps each
 * returned row. OnCollectionRangeChanged then picks the selected row and sets the empty-list text.
 * Selecting a row broadcasts a SelectionMessage and re-evaluates the action commands. Messages
 * sent under this instance's ID trigger reloads, and Cleanup unregisters them.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs
{
    #region Using Namespaces
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.Model;
    using System.Linq;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.DataServices.Shared;
    using System.Collections.Specialized;
    using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
    #endregion

    /// <summary>
    /// Job details collection view model
    /// </summary>
    public class JobDetailsScrollCollectionViewModel : BaseScrollCollection<SearchJobResponseViewModel>
    {


        #region Event Handler
        /// <summary>
        /// Invoked with no arguments each time SelectedJobDescription changes to a different value,
        /// after the commands have been re-evaluated.
        /// </summary>
        public Action SelectedItemChanged;

        /// <summary>
        /// Invoked at the end of ClearSearch, so a subscriber sees the filter properties already
        /// reset.
        /// </summary>
        public Action OnClearAction;
        #endregion

        #region Private Variables

        /// <summary>
        /// The selected vessel id.
        /// </summary>
        protected string _vesselId;
        /// <summary>
        /// Category filter sent with each search; RefreshJobDetails sets it only when the chosen
        /// tree node has no system-area id, and sets it to null otherwise.
        /// </summary>
        protected string _categoryId;

        /// <summary>
        /// Records that a row has already been auto-selected for the current load; GetItems clears
        /// it on the first page so that rows from later pages do not replace the selection.
        /// </summary>
        private bool _isSelectedItemSet;

        /// <summary>
        /// Job id to select once rows arrive, set by the string message handler;
        /// OnCollectionRangeChanged clears it after applying it.
        /// </summary>
        private string _jobId;

        /// <summary>
        /// Top system-area filter, copied from the chosen tree node's SyaId in RefreshJobDetails.
        /// </summary>
        protected string _topsystemAreaId;

        /// <summary>
        /// While true, GetItems returns an empty page without calling the service, and
        /// OnCollectionRangeChanged leaves the empty-list text alone; GetItems resets it to false,
        /// and ResetCollection sets it again.
        /// </summary>
        private bool _isInitialLoad;

        private bool _jobSurveyCode;

        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Built on the first ContextMenu read, so the permission checks run once per instance
        /// until Cleanup drops the list.
        /// </summary>
        private List<MenuItem> _contextMenu;


        /// <summary>
        /// Selected job.
        /// </summary>
        private SearchJobResponseViewModel _selectedJobDescription;

        private string _description;

        private string _jobName;

        /// <summary>
        /// Selected criticality.
        /// </summary>
        private Criticality? _selectedCriticality;


        private string _jobTypeId;


        private string _jobIntervalTypeId;

        private bool _isJsaRequired;

        private bool _isDetailsToggleEnabled;


        private bool _isCertificateRequired;

        private bool _isToolsAndJigsRequired;

        private bool _goThroughControlOfWork;

        private bool _externalContractorRequired;

        private MaintenanceAttributeLookup _originSource;

        /// <summary>
        /// Each command field is created on first read of its property and nulled in Cleanup.
        /// </summary>
        private RelayCommand _retrieveJobsCommand;

        private RelayCommand _searchCommand;

        private RelayCommand _clearCommand;

        private RelayCommand _changeSystemAreaCommand;

        private RelayCommand _editJobCommand;

        private RelayCommand _viewJobCommand;

        private RelayCommand _deleteJobCommand;

        /// <summary>
        /// The label text with default value is displayed when the items property of ListView is defaulted or empty.
        /// </summary>
        private string _noItemsLabelText = "Select system area or enter search criteria to get job list.";
        #endregion

        #region Properties

        /// <summary>
        /// When true, the search asks only for jobs with a job survey code; false sends no value
        /// for that filter rather than false.
        /// </summary>
        public bool JobSurveyCode
        {
            get { return _jobSurveyCode; }
            set { Set(() => JobSurveyCode, ref _jobSurveyCode, value); }
        }

        /// <summary>
        /// Gets or sets the selected vessel
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns false when the value equals the current one, so the vessel id is
                // copied only on a real change; assigning null keeps the previous _vesselId.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    if (SelectedVessel != null)
                    {
                        this._vesselId = SelectedVessel.Identifier;

                    }
                }
            }
        }

        /// <summary>
        /// Gets the context menu.
        /// </summary>
        /// <value>The context menu.</value>
        public List<MenuItem> ContextMenu => this._contextMenu ?? (this._contextMenu = this.InitialiseContextMenu());

        /// <summary>
        /// Selected job description property.
        /// </summary>
        public SearchJobResponseViewModel SelectedJobDescription
        {
            get { return this._selectedJobDescription; }

            set
            {
                if (this.Set(() => this.SelectedJobDescription, ref this._selectedJobDescription, value))
                {
                    // When the selection is cleared, a new empty SearchJobResponseViewModel is
                    // sent instead of null, so listeners always receive an object; the token is
                    // the navigation context ID, or an empty string when there is no context.
                    Messenger.Default.Send<SelectionMessage<SearchJobResponseViewModel>>(
                        new SelectionMessage<SearchJobResponseViewModel>(this.SelectedJobDescription ?? new SearchJobResponseViewModel(this.NavigationContext), this.NavigationContext != null ? this.NavigationContext.ID : string.Empty));
                    // Commands are re-evaluated before SelectedItemChanged runs, so its
                    // subscribers already see the updated CanExecute state and
                    // IsDetailsToggleEnabled.
                    this.RaiseCommandChanges();
                    this.RaiseSelectedItemChanged();
                }
            }
        }

        /// <summary>
        /// Job Name of the search Job.
        /// </summary>
        public string Description
        {
            get { return this._description; }

            set
            {
                this.Set(() => this.Description, ref this._description, value);
            }
        }

        /// <summary>
        /// Job Name of the search Job.
        /// </summary>
        public string JobName
        {
            get { return this._jobName; }

            set
            {
                this.Set(() => this.JobName, ref this._jobName, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected criticality.
        /// </summary>
        /// <value>
        /// The selected criticality.
        /// </value>
        public Criticality? SelectedCriticality
        {
            get
            {
                return this._selectedCriticality;
            }

            set
            {
                // Only SearchCommand depends on criticality, since it needs a value, but all
                // commands are re-queried.
                if (this.Set(() => this.SelectedCriticality, ref this._selectedCriticality, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        public string JobTypeId
        {
            get { return this._jobTypeId; }

            set { this.Set(() => this.JobTypeId, ref this._jobTypeId, value); }
        }

        public string JobIntervalTypeId
        {
            get { return this._jobIntervalTypeId; }

            set { this.Set(() => this.JobIntervalTypeId, ref this._jobIntervalTypeId, value); }
        }

        /// <summary>
        /// Like the other flag filters, true sends true and false sends null in the search request,
        /// not false.
        /// </summary>
        public bool IsJsaRequired
        {
            get { return this._isJsaRequired; }

            set { this.Set(() => this.IsJsaRequired, ref this._isJsaRequired, value); }
        }

        /// <summary>
        /// Set in this class only by RaiseCommandChanges; it is true whenever a job is selected.
        /// </summary>
        public bool IsDetailsToggleEnabled
        {
            get { return this._isDetailsToggleEnabled; }

            set { this.Set(() => this.IsDetailsToggleEnabled, ref this._isDetailsToggleEnabled, value); }
        }

        /// <summary>
        /// This property is bound to the label(which appears as a replacement for listview) and updated based on the conditions.
        /// </summary>
        public string NoItemsLabelText => this._noItemsLabelText;

        public bool IsCertificateRequired
        {
            get { return this._isCertificateRequired; }

            set { this.Set(() => this.IsCertificateRequired, ref this._isCertificateRequired, value); }
        }

        public bool IsToolsAndJigsRequired
        {
            get { return this._isToolsAndJigsRequired; }

            set { this.Set(() => this.IsToolsAndJigsRequired, ref this._isToolsAndJigsRequired, value); }
        }

        public bool GoThroughControlOfWork
        {
            get { return this._goThroughControlOfWork; }

            set { this.Set(() => this.GoThroughControlOfWork, ref this._goThroughControlOfWork, value); }
        }

        public bool ExternalContractorRequired
        {
            get { return this._externalContractorRequired; }

            set { this.Set(() => this.ExternalContractorRequired, ref this._externalContractorRequired, value); }
        }

        /// <summary>
        /// When set, its AttributeId is sent as the origin-source filter; null sends none.
        /// </summary>
        public MaintenanceAttributeLookup OriginSource
        {
            get { return this._originSource; }

            set { this.Set(() => this.OriginSource, ref this._originSource, value); }
        }

        /// <summary>
        /// Gets the retrieve jobs command.
        /// </summary>
        /// <value>
        /// The retrieve jobs command.
        /// </value>
        public RelayCommand RetrieveJobsCommand => this._retrieveJobsCommand ?? (this._retrieveJobsCommand = new RelayCommand(this.NavigateRetrieveJobs, this.CanNavigateRetrieveJobs));

        /// <summary>
        /// Seaches the search Job.
        /// </summary>
        public RelayCommand SearchCommand => this._searchCommand ?? (this._searchCommand = new RelayCommand(this.SearchJob, this.CanSearchJob));

        /// <summary>
        /// Gets the clear search command.
        /// </summary>
        public RelayCommand ClearCommand => this._clearCommand ?? (this._clearCommand = new RelayCommand(this.ClearSearch));

        /// <summary>
        /// Gets the change system area command.
        /// </summary>
        public RelayCommand ChangeSystemAreaCommand => this._changeSystemAreaCommand ?? (this._changeSystemAreaCommand = new RelayCommand(this.NavigateSystemArea, this.CanNavigateSystemArea));

        /// <summary>
        /// Gets the editJobCommand
        /// </summary>
        public RelayCommand EditJobCommand => this._editJobCommand ?? (this._editJobCommand = new RelayCommand(this.EditJob, this.CanEditJob));

        /// <summary>
        /// Gets the ViewJobCommand
        /// </summary>
        public RelayCommand ViewJobCommand => this._viewJobCommand ?? (this._viewJobCommand = new RelayCommand(this.ViewJob, this.CanViewJob));

        /// <summary>
        /// Gets the DeleteJobCommand
        /// </summary>
        public RelayCommand DeleteJobCommand => this._deleteJobCommand ?? (this._deleteJobCommand = new RelayCommand(this.DeleteJob, this.CanDeleteJob));

        #endregion

        #region Constrcutors

        public JobDetailsScrollCollectionViewModel(INavigationContext context, UserMenuItem selectedVessel) : base(context, false)
        {
            this.AutoPage = true;
            // Both handlers listen on this.ID, the same token passed to the navigation dialogs
            // opened here. A string message carries an edited job id to select, and a bool message
            // with true asks for a reload.
            Messenger.Default.Register<string>(this, this.ID, this.SetEditedJobSelected);
            Messenger.Default.Register<bool>(this, this.ID, this.RefreshJob);
            this.SelectedVessel = selectedVessel;
            // When a vessel is supplied, the first load is marked initial, so GetItems returns
            // empty and the prompt text stays; without a vessel, the label starts as "No items
            // found."
            if (this.SelectedVessel != null)
            {
                this._vesselId = this.SelectedVessel.Identifier;
                this._isInitialLoad = true;
            }

            this._noItemsLabelText = this._isInitialLoad
                ? "Select system area or enter search criteria to get job list."
                : "No items found.";
            this.RaisePropertyChanged(() => this.NoItemsLabelText);
        }

        /// <summary>
        /// Design-time constructor; outside design mode the list stays empty.
        /// </summary>
        public JobDetailsScrollCollectionViewModel() : base(DefaultNavigationContext.DesignContext(), false)
        {
            if (this.IsInDesignMode)
            {
                this.Add(
                    new SearchJobResponseViewModel(new SearchJobResponse
                    {
                        JobCode = "MC1234",
                        JobName = "Check of Alleyways,Doors,Stairs,etc",
                        SystemArea = "Alleyways, Internal Doors",
                        JobType = "ADJ",
                        JobIntervalType = "Calendar or Multiple Counters",
                        CalendarBasedCounter = "60 Month(s)",
                        RunningHoursCounter = "5288",
                        RevolutionCounter = "5245",
                        EventCounter = " 4521",
                        IsCritical = true,
                        MappedComponentCount = 2
                    }, DefaultNavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// View Job is always present; Edit, Delete and Change System Area are each added only when
        /// the module's security key for that action grants permission.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            var menuItems = new List<MenuItem>
            {
                new MenuItem()
                {
                    Label = "View Job",
                    Command = this.ViewJobCommand,
                    Icon = new ResourceIcon("ViewGeometry"),

                }
            };

            // Edit
            if (this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2A4C2677-97F1-4496-A1A6-C6158657876C").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Edit",
                    Command = this.EditJobCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15,
                });
            }

            // Delete
            if (this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "41DFB6C0-8ABB-49F5-97E4-E5E22E80242E").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Delete",
                    Command = this.DeleteJobCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16,
                });
            }

            // Change System Area
            if (this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F28162CF-21B0-4C71-B227-C84B8944D49B").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = "Change System Area",
                    Command = this.ChangeSystemAreaCommand,
                    Icon = new ResourceIcon("ComponentCategoryGeometry"),

                });
            }

            return menuItems;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Also the handler for string messages on this.ID. The id is held until rows arrive: for
        /// example, jobId "J42" makes OnCollectionRangeChanged select the row whose JobId is "J42",
        /// or the first row if none matches.
        /// </summary>
        public void SetEditedJobSelected(string jobId)
        {
            this._jobId = jobId;
            this.Refresh();
        }
        #endregion

        #region Navigations
        /// <summary>
        ///  Determines whether this instance [can delete job] .
        /// </summary>
        /// <returns>
        ///   <c> true </c> if this instance [can delete job]; otherwise, <c> false </c>.
        /// </returns>
        private bool CanDeleteJob()
        {
            return this.SelectedJobDescription != null;
        }

        /// <summary>
        /// Delete Job
        /// </summary>
        private void DeleteJob()
        {
            // The delete runs only when the dialog closes with the value true; the returned task
            // is not awaited, so the dialog callback returns at once.
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) => { if (Equals(value, true)) { Task t = this.DeleteJobAsync(); } }
            };
            this.VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// Holds the busy indicator only around the service call, then shows a success alert and
        /// reloads the list when the call succeeds.
        /// </summary>
        private async Task DeleteJobAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            // The job id is read once at the start, so the delete targets the row selected when it
            // began even if the selection changes during the await; CanDeleteJob keeps the
            // selection non-null when the delete starts from the command.
            string jobId = this.SelectedJobDescription.JobId;
            try
            {
                // With a blank job id or vessel id no request is made, response stays null, and
                // nothing is shown.
                if (!string.IsNullOrWhiteSpace(jobId) && !string.IsNullOrWhiteSpace(this._vesselId))
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.DeleteJob(new DeleteJobRequest()
                    {
                        JobId = jobId,
                        VesselId = this._vesselId,
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // The list reloads only on success; a failed response shows nothing here.
            if (response != null && response.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Confirm, "Job deleted successfully.");
                this.Refresh();
            }
        }

        private void NavigateSystemArea()
        {
            // The selected job's system area, name and id are passed along with this.ID, the token
            // this instance registers its message handlers under.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateSystemAreaTreeDialog(
                this.NavigationContext,
                this.SelectedVessel,
                this.ID,
                this.SelectedJobDescription.Entity.SystemAreaId,
                true,
                this.SelectedJobDescription.Entity.JobName,
                this.SelectedJobDescription.Entity.JobId,
                false,
                null);
        }

        private bool CanNavigateSystemArea()
        {
            return this.SelectedJobDescription != null;
        }

        private bool CanEditJob()
        {
            return this.SelectedJobDescription != null;
        }


        private void EditJob()
        {
            // Blank vessel or job values are passed as null rather than as empty strings.
            var vesselName = this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.DisplayText) ? this.SelectedVessel.DisplayText : null;
            var vesselId = this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) ? this.SelectedVessel.Identifier : null;
            var jobId = this.SelectedJobDescription != null && !string.IsNullOrWhiteSpace(this.SelectedJobDescription.JobId) ? this.SelectedJobDescription.JobId : null;
            var systemAreaId = this.SelectedJobDescription != null && !string.IsNullOrWhiteSpace(this.SelectedJobDescription.SystemAreaId) ? this.SelectedJobDescription.SystemAreaId : null;

            // Same call as ViewJob except for the seventh argument, which is false here and true
            // there.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(vesselName, vesselId, jobId, systemAreaId, this.ID, false, false, this.NavigationContext, false, false, false, false);
        }

        private bool CanViewJob()
        {
            return this.SelectedJobDescription != null;
        }


        private void ViewJob()
        {
            var vesselName = this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.DisplayText) ? this.SelectedVessel.DisplayText : null;
            var vesselId = this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) ? this.SelectedVessel.Identifier : null;
            var jobId = this.SelectedJobDescription != null && !string.IsNullOrWhiteSpace(this.SelectedJobDescription.JobId) ? this.SelectedJobDescription.JobId : null;
            var systemAreaId = this.SelectedJobDescription != null && !string.IsNullOrWhiteSpace(this.SelectedJobDescription.SystemAreaId) ? this.SelectedJobDescription.SystemAreaId : null;

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(vesselName, vesselId, jobId, systemAreaId, this.ID, false, true, this.NavigationContext, false, false, false, false);
        }

        /// <summary>
        /// Search Job.
        /// </summary>
        public void SearchJob()
        {
            // A search is a reload of the list with the filter values currently set; nothing is
            // passed explicitly.
            this.Refresh();
        }

        /// <summary>
        /// Clear Search
        /// </summary>
        private void ClearSearch()
        {
            // Resets the filters without reloading. Criticality goes to All rather than null, so
            // SearchCommand stays enabled; category, system area and OriginSource keep their
            // values.
            this.JobName = null;
            this.SelectedCriticality = Criticality.All;
            this.JobTypeId = null;
            this.JobIntervalTypeId = null;
            this.IsJsaRequired = false;
            this.JobSurveyCode = false;
            this.IsCertificateRequired = false;
            this.IsToolsAndJigsRequired = false;
            this.GoThroughControlOfWork = false;
            this.ExternalContractorRequired = false;

            this.OnClearAction?.Invoke();
        }


        /// <summary>
        /// Refresh Job Details
        /// </summary>
        /// <param name="selectedCategory"></param>
        public void RefreshJobDetails(ComponentCategoryTreeResponseViewModel selectedCategory)
        {
            // Category and system area are exclusive. For example, SyaId "S1" sends
            // TopSystemAreaId "S1" with no category, while a blank SyaId with CategoryId "C7"
            // sends CategoryId "C7" together with the blank SyaId. selectedCategory must not be
            // null.
            this._categoryId = string.IsNullOrWhiteSpace(selectedCategory.SyaId) ? selectedCategory.CategoryId : null;
            this._topsystemAreaId = selectedCategory.SyaId;
            this.SearchJob();
        }


        /// <summary>
        /// Determines whether this instance can search job.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can search job; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSearchJob()
        {
            // Search stays disabled until a criticality is chosen; ClearSearch sets All to keep it
            // enabled.
            return SelectedCriticality.HasValue;
        }

        protected void RaiseCommandChanges()
        {
            // Reading each property creates the command if needed, so these checks always pass and
            // every listed command is notified.
            if (this.SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }

            if (this.ChangeSystemAreaCommand != null)
            {
                this.ChangeSystemAreaCommand.RaiseCanExecuteChanged();
            }

            if (this.EditJobCommand != null)
            {
                this.EditJobCommand.RaiseCanExecuteChanged();

            }

            if (this.ViewJobCommand != null)
            {
                this.ViewJobCommand.RaiseCanExecuteChanged();
            }

            if (this.DeleteJobCommand != null)
            {
                this.DeleteJobCommand.RaiseCanExecuteChanged();
            }

            this.IsDetailsToggleEnabled = this.SelectedJobDescription != null;
        }

        private void NavigateRetrieveJobs()
        {
            if (this.SelectedVessel != null)
            {
                // Does nothing without a selected vessel, even though CanNavigateRetrieveJobs
                // always allows the command.
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRetrieveJobView(this.NavigationContext, this.SelectedVessel, this.ID);
            }
        }

        private bool CanNavigateRetrieveJobs()
        {
            return true;
        }

        /// <summary>
        /// Handler for bool messages on this.ID; false is ignored.
        /// </summary>
        private void RefreshJob(bool result)
        {
            if (result)
            {
                this.Refresh();

            }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Clears the search text and flag filters and marks the next load as initial, so the next
        /// GetItems returns empty without calling the service. Criticality, category, system area
        /// and OriginSource are not touched, and nothing is reloaded here.
        /// </summary>
        public void ResetCollection()
        {
            this.JobName = null;
            this.JobTypeId = null;
            this.JobIntervalTypeId = null;
            this.IsJsaRequired = false;
            this.JobSurveyCode = false;
            this._isInitialLoad = true;
            this.IsToolsAndJigsRequired = false;
            this.IsCertificateRequired = false;
            this.GoThroughControlOfWork = false;
            this.ExternalContractorRequired = false;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Raises the selected item changed event.
        /// </summary>
        private void RaiseSelectedItemChanged()
        {
            if (this.SelectedItemChanged != null)
            {
                this.SelectedItemChanged();
            }
        }

        /// <summary>
        /// Called when [collection range changed].
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="items">The items.</param>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<SearchJobResponseViewModel> items)
        {
            // Selection changes only when rows exist; an empty result keeps the current selection.
            if (this.Items != null && this.Items.Any())
            {
                // A pending edited-job id takes priority over auto-selection and is used once.
                if (!string.IsNullOrWhiteSpace(this._jobId))
                {
                    this.SelectedJobDescription =
                        this.Items.Where(x => x.JobId == this._jobId).FirstOrDefault() ??
                        this.Items.FirstOrDefault();
                    this._jobId = null;
                    this._isSelectedItemSet = true;
                }
                else
                {
                    // Without a pending id, the first row is chosen only once per load, so rows
                    // appended by later pages do not move the selection.
                    if (!this._isSelectedItemSet)
                    {
                        this.SelectedJobDescription = this.Items.FirstOrDefault();
                        this._isSelectedItemSet = true;
                    }

                }
            }

            // During the initial load the prompt text is kept; afterwards the label reads "No
            // items found." for an empty list and is null once rows exist.
            if (!this._isInitialLoad)
            {
                this._noItemsLabelText = this.Items.Count == 0 ? "No items found." : null;
                this.RaisePropertyChanged(() => this.NoItemsLabelText);
            }
            base.OnCollectionRangeChanged(action, items);
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Gets the items asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<SearchJobResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {

            // This is cleared before the first page request, so after a refresh the first item can
            // be selected again unless an edited job id asks for a specific row. Further pages keep
            // the selection.
            if (request == null || request.PageNumber <= 1)
            {
                this._isSelectedItemSet = false;
            }
            // The service is called only when a vessel id is set and the initial load is over;
            // otherwise control falls through to the empty result.
            if (!string.IsNullOrWhiteSpace(this._vesselId) && !this._isInitialLoad)
            {
                this.AddIsBusy();
                PagedResponse<List<SearchJobResponse>> result = null;
                // IsFulltextSearch is always true here. Each flag filter maps true to true and
                // false to null; for example, IsJsaRequired false sends JsaRequired null, not
                // false.
                SearchJobRequest searchRequest = new SearchJobRequest()
                {
                    VesselId = this._vesselId,
                    CategoryId = this._categoryId,
                    IsFulltextSearch = true,
                    JobName = this.JobName,
                    TopSystemAreaId = this._topsystemAreaId,
                    JobTypeId = this.JobTypeId,
                    JobIntervalTypeId = this.JobIntervalTypeId,
                    JsaRequired = this.IsJsaRequired ? true : null,
                    JobsWithJobSurveyCode = this.JobSurveyCode ? true : null,
                    ToolsAndJigsRequired = this.IsToolsAndJigsRequired ? true : null,
                    CertificationAndTrainingRequired = this.IsCertificateRequired ? true : null,
                    GoThroughControlOfWork = this.GoThroughControlOfWork ? true : null,
                    ExternalContractorRequired = this.ExternalContractorRequired ? true : null,
                };
                // With a request, its page number is kept but the page size is fixed at 1000,
                // whatever size was asked for; without a request, the paging fields keep their
                // SearchJobRequest defaults.
                if (request != null)
                {
                    searchRequest.PageNumber = request.PageNumber;
                    searchRequest.PageSize = 1000;
                }
                if (this.SelectedCriticality.HasValue)
                {
                    // The criticality enum's key value from EnumsHelper is converted to a short;
                    // Criticality.All is sent this way too, not omitted.
                    searchRequest.IsCritical = Convert.ToInt16(
                        EnumsHelper.GetKeyValue(this.SelectedCriticality.Value));
                }

                if (this.OriginSource != null)
                {
                    searchRequest.OriginSourceId = OriginSource.AttributeId;
                }

                try
                {
                    result =
                        await
                            this.VMService.DataService.VesselPMSService.GetJobDetail(
                                searchRequest, token);
                }
                catch (OperationCanceledException)
                {
                    // All fine continue with null data
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Each row is wrapped with this navigation context and stamped with the current
                // vessel id; the paging numbers come from the response, not from the request.
                if (result != null && result.Result != null)
                {
                    var Data = result.Result.Select(x => new SearchJobResponseViewModel(x, this.NavigationContext) { VesselId = this._vesselId }).ToList();
                    return new ScrollResult<List<SearchJobResponseViewModel>>(
                        Data,
                        result.TotalPages,
                        result.TotalRecords,
                        result.PageSize,
                        result.PageNumber);
                }


            }
            // Reached when the service call is skipped or cancelled, or when the result is null;
            // clearing the flag here ends the initial-load state, so the next load calls the
            // service.
            this._isInitialLoad = false;
            return ScrollResult<List<SearchJobResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Cleanup is called when MvvmLight wants to remove (cleanup) the resources belonging to the current view model. <br/>
        /// The view model is automatically cleaned up when the view disappears. <br/>
        /// When overriding this method, call the base version. <br/>
        /// In general, Cleanup is not needed. <br/>
        /// Also: <br/>
        /// BaseViewModel.Dispose() broadcasts that the view model should be cleaned up (this also calls Cleanup for all nested view models). <br/>
        /// VMService.ModuleUnityService.Dispose() broadcasts a hard cleanup for all modules. <br/>
        /// </summary>
        public override void Cleanup()
        {
            // The string registration from the constructor is removed first, and the bool one just
            // before the base call.
            Messenger.Default.Unregister<string>(this, this.ID, this.SetEditedJobSelected);
            if (this._contextMenu != null)
            {
                this._contextMenu.Clear();
                this._contextMenu = null;
            }

            if (this.SelectedJobDescription != null)
            {
                // The selected row is cleaned up and then cleared through the property, which
                // still sends a SelectionMessage with an empty job, re-queries the commands and
                // calls SelectedItemChanged before that delegate is dropped below.
                this.SelectedJobDescription.Cleanup();
                this.SelectedJobDescription = null;
            }

            if (this.SelectedCriticality.HasValue)
            {
                // Setting null through the property also re-queries the commands.
                this.SelectedCriticality = null;
            }

            // Command fields are nulled only after the property resets above, because those resets
            // read the command properties, which would recreate any missing command.
            if (this._searchCommand != null)
            {
                this._searchCommand = null;
            }

            if (this._retrieveJobsCommand != null)
            {
                this._retrieveJobsCommand = null;
            }

            if (this._originSource != null)
            {
                this._originSource = null;
            }

            if (this.OnClearAction != null)
            {
                this.OnClearAction = null;
            }
            this._editJobCommand = null;
            this._viewJobCommand = null;
            this._changeSystemAreaCommand = null;
            this._deleteJobCommand = null;
            this._clearCommand = null;
            this.SelectedItemChanged = null;

            Messenger.Default.Unregister<bool>(this, this.ID, this.RefreshJob);
            base.Cleanup();
        }
        #endregion
    }
}
