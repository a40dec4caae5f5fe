/*
 * Drives a screen for adding, copying, viewing or editing a planned maintenance job on one vessel.
 * RefreshDetails reads a parameter dictionary to pick the mode. It then creates or loads a
 * MaintenanceJobViewModel as SharedObject, loads the system area path and vessel header in
 * parallel, and builds tabs that all receive that same SharedObject. Save validates every tab and
 * the job, tells the tabs to push their values, and saves the job. The job's SaveExecuted event
 * then starts the attachment and component image uploads, after which the screen clears its dirty
 * state and closes. A messenger registration lets other view models push a new system area id, and
 * Cleanup removes it.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Events;
using System.IO;
using JobType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    /// <summary>
    /// Busy state, cancellation tokens, Title, NavigationContext and CloseAfterSave come from
    /// BaseNavigationViewModel. The async methods here pair each AddIsBusy with a RemoveIsBusy in a
    /// finally block, or with a final ClearIsBusy.
    /// </summary>
    [Obsolete]
    public class AddMaintenanceJobsViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Typed references to three of the tabs also held in Items, so edit mode and tab selection
        /// can be set without searching the collection; InitialiseTabs replaces them on each
        /// refresh.
        /// </summary>
        private JobDetailsTabViewModel _jobDetailsTab;
        private JobResourceRequiredTabViewModel _jobResourceTabView;
        private JobReportFormTabViewModel _jobReport;
        /// <summary>
        /// Vessel id from the refresh parameter; it is stamped on the job and on every component
        /// document before saving.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Used as the messenger token when a saved job id is sent out, so only receivers
        /// registered on that token get it.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Last refresh parameter, kept so Cancel can reload the screen from the same input.
        /// </summary>
        private Dictionary<string, object> _parameter;
        private string _vesselName;
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        private bool _isNewJob;

        /// <summary>
        /// Null or empty means a blank job is created; RefreshDetails clears it when the screen
        /// opens in add mode, unless a copy is being made.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// When true, the loaded job is turned into a copy and its id is cleared just before
        /// saving.
        /// </summary>
        private bool _createCopy;
        /// <summary>
        /// Starts from the parameter and is overwritten by the loaded job's PgrId when that is set;
        /// the area path lookup and two of the tabs read it.
        /// </summary>
        private string _selectedSystemAreaId;
        private bool _isInEditMode;
        /// <summary>
        /// True when an existing job was opened read-only; it enables the edit toggle and makes the
        /// tabs read-only until ToggleEdit clears it.
        /// </summary>
        private bool _isInViewMode;

        #endregion

        public string VesselName { get => _vesselName; set => Set(() => VesselName, ref _vesselName, value); }
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList { get => _systemAreaHierarchyList; set => Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        /// <summary>
        /// The job being edited; every tab receives this same instance, so edits in one tab are
        /// seen by the others and by CanSave.
        /// </summary>
        public MaintenanceJobViewModel SharedObject { get => _sharedObject; set => Set(() => SharedObject, ref _sharedObject, value); }

        private MaintenanceJobViewModel _sharedObject;

        public TabCollectionViewModel Items { get => _items; private set => Set(() => Items, ref _items, value); }
        private TabCollectionViewModel _items;
        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Built lazily on first read, but RefreshDetails replaces the cached value when permission
        /// is granted, so the menu follows the mode loaded last; null when no button applies.
        /// </summary>
        public MenuItem ToggleEditModeButton => _toggleEditModeButton ?? (_toggleEditModeButton = GetToggleEditModeButton());

        private MenuItem _toggleEditModeButton;
        #region Job Specific
        public bool IsNewJob { get => _isNewJob; set => Set(() => IsNewJob, ref _isNewJob, value); }
        #endregion
        #region Commands
        /// <summary>
        /// CanSave is re-queried by RaiseCommandChanges whenever the job or a tab reports a change.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        private RelayCommand _saveCommand;

        public RelayCommand CancelCommand { get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); } }
        private RelayCommand _cancelCommand;

        public RelayCommand ToggleEditCommand
        {
            // Asks for confirmation first; only a positive answer reaches ToggleEdit, through
            // Confirm.
            get { return _toggleEditCommand ?? (_toggleEditCommand = new RelayCommand(() => VMService.DialogService.Confirm("Do you want to switch to edit mode?", Confirm), CanToggleEdit)); }
        }
        private RelayCommand _toggleEditCommand;
        #endregion
        #region Constructors
        public AddMaintenanceJobsViewModel() : base("Job", "Job", new ResourceIcon("JobsGeometry"))
        {
            // Other view models send a system area id on this token to reload the area path shown
            // for the job.
            Messenger.Default.Register<string>(this, Constant.AddJobSystemAreaToken, SetSystemAreaPath);
            // Sample data so the designer shows a vessel name and a two-level area path without
            // any service calls.
            if (IsInDesignMode)
            {
                EvraTo.Framework.Common.Services.INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                VesselName = "Champion Prince";
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponse>();
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse()
                {
                    SystemArea = "Main Engine"
                });
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse()
                {
                    SystemArea = "Cylinder Units"
                });
            }
        }
        #endregion
        #region Event Handling Methods

        private void SetSystemAreaPath(string systemAreaId)
        {
            // The task is not awaited and GetSystemAreaPath swallows cancellation, so the
            // messenger callback returns at once.
            var dummyTask = GetSystemAreaPath(systemAreaId, GetCurrentCancellationToken());
        }
        /// <summary>
        /// Discards edits by clearing every dirty flag and then reloading from the stored
        /// parameter, which creates or fetches the job again and rebuilds the tabs.
        /// </summary>
        private void Cancel()
        {
            AddIsBusy();
            if (Items != null)
            {
                foreach (TabItemViewModel item in Items)
                {
                    item.ClearIsDirty();
                }
                // The navigation context is cleared only when tabs exist.
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
            }
            RemoveIsBusy();
            Refresh(_parameter);
        }
        private void Save()
        {
            bool validationResult = true;
            foreach (TabItemViewModel item in Items)
            {
                // Validate is called before the &&, so every tab is validated even after one
                // fails, and each tab can show its own errors in one pass.
                validationResult = item.Validate() && validationResult;
            }
            validationResult = Validate() && validationResult;

            // The job itself is validated last; the save starts only when all checks pass, and its
            // task is not awaited.
            if (SharedObject.Validate() && validationResult)
            {
                var saveTask = SaveJob();
            }
        }
        /// <summary>
        /// Enabled when a job exists and anything is dirty: the job, any tab, or any attachment
        /// item of the details tab. This is the same rule as CanSave.
        /// </summary>
        private bool CanCancel()
        {
            bool isTabDirty = false;
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    if (item.IsDirty)
                    {
                        isTabDirty = true;
                        break;
                    }
                }
            }
            return SharedObject != null &&
                        (SharedObject.IsDirty || isTabDirty ||
                        (_jobDetailsTab != null && _jobDetailsTab.Items != null && _jobDetailsTab.Items.Any(x => x.IsDirty)));
        }
        /// <summary>
        /// Same rule as CanCancel, so Save and Cancel are enabled and disabled together.
        /// </summary>
        private bool CanSave()
        {
            bool isTabDirty = false;
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    if (item.IsDirty)
                    {
                        isTabDirty = true;
                        break;
                    }
                }
            }
            return SharedObject != null &&
                        (SharedObject.IsDirty || isTabDirty ||
                        (_jobDetailsTab != null && _jobDetailsTab.Items != null && _jobDetailsTab.Items.Any(x => x.IsDirty)));
        }
        /// <summary>
        /// Tabs are told to push their pending values before the job is saved. Only the details and
        /// resource tabs get SetSave, matched by exact runtime type.
        /// </summary>
        private async Task SaveJob()
        {
            AddIsBusy();
            foreach (TabItemViewModel item in Items)
            {
                if (item.GetType() == typeof(JobDetailsTabViewModel))
                {
                    ((JobDetailsTabViewModel)item).SetSave();
                }
                else if (item.GetType() == typeof(JobResourceRequiredTabViewModel))
                {
                    ((JobResourceRequiredTabViewModel)item).SetSave();
                }
            }
            // A copy must not carry the source job's id into the save.
            if (_createCopy)
            {
                this.SharedObject.PjbId = null;
            }
            SharedObject.VesId = _vesselId;
            try
            {
                // The outcome arrives through SaveExecuted rather than here; the finally keeps the
                // busy count balanced even if the save throws.
                await SharedObject.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Runs after the job save. Only a successful save that produced a job id publishes that id
        /// on the parent's token and starts the attachment upload, which is the step that closes
        /// the screen; otherwise the screen stays open.
        /// </summary>
        private void SharedObject_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                if (SharedObject != null && (!string.IsNullOrWhiteSpace(SharedObject.PjbId)))
                {
                    Messenger.Default.Send<string>(SharedObject.PjbId, _parentId);
                    var saveTask = SaveAttachments();
                }
            }
        }
        /// <summary>
        /// Uploads files tied to the saved job. Details-tab attachments go straight to the upload
        /// call, while resource-tab component documents and images are gathered into one batch
        /// save. A success alert is shown once at the end if the batch result held a new file or a
        /// removed cloud file.
        /// </summary>
        private async Task SaveAttachments()
        {
            AddIsBusy();
            try
            {
                if (Items != null && Items.Any())
                {
                    bool showSuccessmessage = false;
                    foreach (TabItemViewModel item in Items)
                    {
                        if (item.GetType() == typeof(JobDetailsTabViewModel))
                        {
                            JobDetailsTabViewModel detailsTab = (JobDetailsTabViewModel)item;
                            // Uploading needs the header's vessel id and the saved job id; a
                            // cancelled upload is ignored and the loop moves on to the next tab.
                            if (detailsTab != null && detailsTab.Items != null && detailsTab.Items.Any()
                            && _vesselHeaderDetail != null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId)
                            && SharedObject != null && (!string.IsNullOrWhiteSpace(SharedObject.PjbId)))
                            {
                                AddIsBusy();
                                try
                                {
                                    await detailsTab.Items.UploadAttachments(_vesselHeaderDetail.VesselId, SharedObject.PjbId, DocumentCategory.TaskDocument);
                                }
                                catch (OperationCanceledException)
                                {

                                }
                                finally
                                {
                                    RemoveIsBusy();
                                }
                            }
                        }
                        else if (item.GetType() == typeof(JobResourceRequiredTabViewModel))
                        {
                            List<DocumentDetail> documents = new List<DocumentDetail>();
                            JobResourceRequiredTabViewModel componentsMappedTab = (JobResourceRequiredTabViewModel)item;
                            if (componentsMappedTab != null && componentsMappedTab.ComponentMappedList != null && componentsMappedTab.ComponentMappedList.Any())
                            {
                                // Only loaded components are used. Each is matched to the job's
                                // schedule task with the same PtrId, and that task's PstId becomes
                                // the document source; components without a match are skipped.
                                foreach (var component in componentsMappedTab.ComponentMappedList.Where(x => x.IsLoaded))
                                {
                                    string pstId = null;
                                    if (SharedObject != null && this.SharedObject.Entity != null
                                        && SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any())
                                    {
                                        pstId = SharedObject.Entity.ScheduleTask.Where(x => component.PtrId == x.PtrId).FirstOrDefault()?.PstId;
                                    }
                                    if (!string.IsNullOrWhiteSpace(pstId))
                                    {
                                        if (component.Items != null && component.Items.Any(x => x.IsDirty))
                                        {
                                            // Every item gets the source and vessel ids, but only
                                            // dirty items are added to the batch.
                                            component.Items.ToList().ForEach(x => { x.SourceId = pstId; x.VesId = _vesselId; });
                                            documents.AddRange(component.Items.Where(y => y.IsDirty).Select(x => x.Entity));
                                        }
                                        // A changed image is sent as a new component image
                                        // document keyed by the component ID; new Guid throws
                                        // FormatException when that ID is not in GUID form. The
                                        // image it replaces is sent again, flagged as deleted.
                                        if (!string.IsNullOrWhiteSpace(component.ImagePath) && component.IsImageChanged)
                                        {
                                            documents.Add(new DocumentDetail
                                            {
                                                VesId = this._vesselId
                                                ,
                                                SsmId = SubModule.PlannedMaintenance.GetKeyValue<SubModule>()
                                                        ,
                                                DctId = DocumentCategoryType.ComponentImage.GetKeyValue<DocumentCategoryType>(),
                                                SourceId = pstId,
                                                FilePath = component.ImagePath,
                                                UniqueIdentifier = new Guid(component.ID),
                                                IsDeleted = false,
                                                Title = Path.GetFileName(component.ImagePath),
                                                RequiredToSync = true
                                            });
                                            if (component.PreviousComponentImage != null)
                                            {
                                                component.PreviousComponentImage.IsDeleted = true;
                                                documents.Add(component.PreviousComponentImage);
                                            }
                                        }

                                    }
                                }
                                if (documents != null && documents.Any())
                                {
                                    // A fresh token replaces the current one for this batch call.
                                    ReleaseCurrentCancelationToken();
                                    CancellationToken cancellationToken = CreateCurrentCancelationToken();
                                    // refetchAfterSave asks the service to return the saved rows,
                                    // which the loop below inspects.
                                    SaveDocumentRequest saveDocumentRequest = new SaveDocumentRequest
                                    {
                                        saveObject = documents,
                                        isAuditLog = false,
                                        refetchAfterSave = true
                                    };
                                    DataServices.Shared.Contracts.UpdateResponse<List<DocumentDetail>> response = null;
                                    try
                                    {
                                        response = await this.VMService.DataService.SSMarineDocumentAPI.SaveDocumentDetails(saveDocumentRequest, cancellationToken);
                                    }
                                    catch (OperationCanceledException)
                                    {
                                    }
                                    // A cancelled save leaves response null, so nothing is
                                    // inspected and no alert is raised for this tab.
                                    if (response != null && response.Result != null && response.Result.Any())
                                    {
                                        DocumentCategory category;
                                        try
                                        {
                                            foreach (DocumentDetail doc in response.Result)
                                            {
                                                // A document counts as a condition monitoring
                                                // document when the job is a CBM task or the
                                                // document belongs to the planned maintenance
                                                // sub-module; otherwise it counts as a planned
                                                // maintenance document.
                                                category = (this.SharedObject.CbtId == ConditionBasedMonitoringParameters.ConditionBasedMonitoring.GetKeyValue<ConditionBasedMonitoringParameters>()
                                                || doc.SsmId == SubModule.PlannedMaintenance.GetKeyValue<SubModule>())
                                                ? DocumentCategory.ConditionMonitoringTaskDocument
                                                : DocumentCategory.PlannedMaintenanceDocument;

                                                // A row with a file path, no EttId and no delete
                                                // flag is a newly added file.
                                                if (string.IsNullOrWhiteSpace(doc.EttId) && !string.IsNullOrWhiteSpace(doc.FilePath)
                                                    && !doc.IsDeleted)
                                                {
                                                    showSuccessmessage = true;

                                                }
                                                else if (!string.IsNullOrWhiteSpace(doc.EttId) && doc.IsDeleted && !string.IsNullOrWhiteSpace(doc.CloudFileName))
                                                {
                                                    // For a deleted row already in cloud storage, a
                                                    // delete request is built. Its file type is the enum
                                                    // value whose key equals the extension including the
                                                    // dot: a CloudFileName ending in .pdf matches the
                                                    // key .pdf, and the enum default is used when
                                                    // nothing matches.
                                                    CloudDocumentDeleteRequest request = new CloudDocumentDeleteRequest();
                                                    request.Identifier = doc.EttId;
                                                    request.DocumentCategory = category;
                                                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>()
                                                                                .Where(x => x.GetKeyValue<DocumentFileType>() == Path.GetExtension(doc.CloudFileName)).FirstOrDefault();
                                                    showSuccessmessage = true;
                                                }
                                            }
                                        }
                                        catch (OperationCanceledException)
                                        {

                                        }
                                    }
                                    response = null;
                                }
                            }
                        }
                    }
                    // Shown once after all tabs, not once per document.
                    if (showSuccessmessage)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Document(s) saved successfully.");
                    }
                }

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // ClearIsBusy resets the whole busy count, covering the outer AddIsBusy and the
                // nested ones.
                ClearIsBusy();
            }
            // These steps run after the finally, so the screen closes even when an upload was
            // cancelled; an exception other than cancellation skips them.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            CloseAfterSave();
        }
        /// <summary>
        /// Any job property change re-evaluates Save, Cancel and ToggleEdit.
        /// </summary>
        private void SharedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        #endregion
        /// <summary>
        /// Fetches the job for editing with a fresh token. A cancelled or empty fetch leaves
        /// SharedObject unchanged.
        /// </summary>
        private async Task GetJobDetails()
        {
            AddIsBusy();
            MaintenanceJob job = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                job = await VMService.DataService.VesselServiceCoreAPI.GetJobDetailForEdit(_jobId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (job != null)
            {
                // For a copy, the fetched entity is placed in a new view model and SetCopyDetails
                // prepares it; otherwise the entity is passed to the constructor.
                if (_createCopy)
                {
                    SharedObject = new MaintenanceJobViewModel(NavigationContext) { Entity = job, ApproverRequiredChanged = OnApproverRequiredChanged };
                    SharedObject.SetCopyDetails();
                }
                else
                {
                    SharedObject = new MaintenanceJobViewModel(job, NavigationContext) { ApproverRequiredChanged = OnApproverRequiredChanged };
                }
                // The loaded job's system area replaces the one given in the parameter.
                if (!string.IsNullOrWhiteSpace(SharedObject.PgrId))
                {
                    _selectedSystemAreaId = SharedObject.PgrId;
                }
                // Subscribed here and in the new-job branch of RefreshDetails, because both paths
                // create a new SharedObject.
                SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                SharedObject.PropertyChanged += SharedObject_PropertyChanged;
            }
        }
        private void OnApproverRequiredChanged()
        {
            if (SharedObject != null && this.SharedObject.Entity != null)
            {
                foreach (TabItemViewModel item in Items)
                {
                    if (item.GetType() == typeof(JobResourceRequiredTabViewModel))
                    {
                        JobResourceRequiredTabViewModel resourcesTab = (JobResourceRequiredTabViewModel)item;
                    }
                }
            }
        }
        private void OnValuesChanged()
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// An empty id skips the call, and an empty, null or cancelled result sets the list to
        /// null. Results are sorted by Index in descending order, so indices 0, 1, 2 come out as 2,
        /// 1, 0.
        /// </summary>
        private async Task GetSystemAreaPath(string componentCategoryId, CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(componentCategoryId))
                {
                    areaPathList = await this.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(componentCategoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            if (areaPathList != null && areaPathList.Any())
            {
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                SystemAreaHierarchyList = null;
            }
        }
        /// <summary>
        /// The header view model is created once and reused; later refreshes only change its
        /// VesselId and reload it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        /// <summary>
        /// Only a job opened in view mode can switch to edit; once ToggleEdit has run, this returns
        /// false.
        /// </summary>
        private bool CanToggleEdit()
        {
            return _isInViewMode;
        }
        /// <summary>
        /// A null result (dialog dismissed) or false leaves the mode unchanged.
        /// </summary>
        private void Confirm(bool? confirmEditMode)
        {
            if (confirmEditMode.HasValue && confirmEditMode.Value)
            {
                ToggleEdit();
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Switches a view-mode job to edit: the title, the mode flags and each tab that exists.
        /// </summary>
        private void ToggleEdit()
        {
            Title = Constant.EditJobTitle;
            _isInViewMode = false;
            _isInEditMode = true;
            if (_jobDetailsTab != null)
            {
                _jobDetailsTab.SetEditMode();
            }
            if (_jobResourceTabView != null)
            {
                _jobResourceTabView.SetEditMode();
            }
            if (_jobReport != null)
            {
                _jobReport.SetEditMode();
            }
        }
        /// <summary>
        /// Returns a menu with one Edit entry bound to ToggleEditCommand for an existing job in
        /// view mode, and null otherwise, such as for a new job.
        /// </summary>
        private MenuItem GetToggleEditModeButton()
        {
            if (!string.IsNullOrWhiteSpace(_jobId) && _isInViewMode)
            {
                MenuItem menu = new MenuItem();
                MenuItem item = new MenuItem("Edit", "Edit", new ResourceIcon("EditGeometry"), ToggleEditCommand) { DisplaySize = DisplaySize.Normal };
                menu.Items.Add(item);
                return menu;
            }
            return null;
        }
        /// <summary>
        /// Not awaited, so callers such as Cancel return before loading has finished.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var task = RefreshDetails(parameter);
        }
        private async Task RefreshDetails(object parameter)
        {
            // Dirty state from before the reload is discarded first.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // A parameter that is not a string-to-object dictionary is ignored and nothing loads.
            // All seven keys must be present, because the indexer throws KeyNotFoundException; a
            // null value becomes an empty string or false through Convert.
            _parameter = parameter as Dictionary<string, object>;
            if (_parameter != null)
            {
                VesselName = Convert.ToString(_parameter["VesselName"]);
                _vesselId = Convert.ToString(_parameter["VesselId"]);
                _parentId = Convert.ToString(_parameter["ParentId"]);
                _jobId = Convert.ToString(_parameter["JobId"]);
                _createCopy = Convert.ToBoolean(_parameter["CopyJobKey"]);
                _selectedSystemAreaId = Convert.ToString(_parameter["SystemAreaKey"]);
                _isInViewMode = Convert.ToBoolean(_parameter["IsInViewMode"]);
                // An id without a copy opens edit or view mode. A missing id, or a copy, opens
                // with the add title, and only a non-copy clears the id. For example, JobId set
                // with CopyJobKey true keeps the id, shows the add title and loads the job as a
                // copy.
                if (!string.IsNullOrWhiteSpace(_jobId) && !_createCopy && !_isInViewMode)
                {
                    _isInEditMode = true;
                    Title = Constant.EditJobTitle;
                }
                else if (!string.IsNullOrWhiteSpace(_jobId) && !_createCopy && _isInViewMode)
                {
                    _isInEditMode = true;
                    Title = Constant.ViewJobTitle;
                }
                else
                {
                    Title = Constant.AddJobTitle;
                    if (!_createCopy)
                    {
                        _jobId = null;
                    }
                }

                // Without an id, a blank job is created and marked new; otherwise the job is
                // fetched.
                if (string.IsNullOrWhiteSpace(_jobId))
                {
                    SharedObject = new MaintenanceJobViewModel(NavigationContext) { ApproverRequiredChanged = OnApproverRequiredChanged };
                    SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                    SharedObject.PropertyChanged += SharedObject_PropertyChanged;
                    IsNewJob = true;
                }
                else
                {
                    await GetJobDetails();
                }
                // The area path and vessel header load in parallel under one new token. The tabs
                // are built only afterwards, because the report tab reads
                // VesselHeaderDetail.VesselDetail.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    await Task.WhenAll(GetSystemAreaPath(_selectedSystemAreaId, cancelToken), GetVesselHeaderDetail(_vesselId));
                }
                finally
                {
                    RemoveIsBusy();
                }
                InitialiseTabs();

                // The edit button is rebuilt only when the security check grants permission.
                EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityKeyResponse = VMService.ModuleService.GetSecurityKey(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.MenuItems.PlannedMaintenance.ToString(), "2A4C2677-97F1-4496-A1A6-C6158657876C");
                if (securityKeyResponse.Permission)
                {
                    _toggleEditModeButton = GetToggleEditModeButton();
                    RaisePropertyChanged(() => ToggleEditModeButton);
                }
                RaiseCommandChanges();
            }
        }
        private async Task CheckForExistingPlannedMaintenanceReports(string jobId, CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                var response = await this.VMService.DataService.VesselServiceCoreAPI.CheckForExistingPlannedMaintenanceReportsByJob(jobId, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Rebuilds the tab set from scratch, cleaning up any previous tabs first. Tabs are
        /// editable for a new job or outside view mode, so an existing job opened in view mode gets
        /// read-only tabs until ToggleEdit.
        /// </summary>
        private void InitialiseTabs()
        {
            if (Items != null && Items.Any())
            {
                Items.Cleanup();
                Items.ClearIsDirty();
                Items.Clear();
                Items = null;
            }
            bool isInEditMode = IsNewJob || !_isInViewMode;
            _jobDetailsTab = new JobDetailsTabViewModel(NavigationContext, true, _vesselId, SharedObject, OnValuesChanged, _selectedSystemAreaId, _createCopy, !_isInViewMode)
            { IsInEditMode = isInEditMode };
            _jobResourceTabView = new JobResourceRequiredTabViewModel(NavigationContext, true, _vesselId, SharedObject, OnValuesChanged)
            {
                OnIsTabSelectedChanged = ValidateRequiredFields,
                IsInEditMode = isInEditMode,
                IsCreatedCopy = _createCopy
            };
            _jobReport = new JobReportFormTabViewModel(NavigationContext, true, SharedObject, VesselHeaderDetail.VesselDetail, OnValuesChanged, _selectedSystemAreaId, _vesselId)
            { IsInEditMode = isInEditMode };
            _jobResourceTabView.SetNonCBMEditMode();
            Items = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
            {
                _jobDetailsTab,_jobResourceTabView,_jobReport
            });
            // Existing jobs also get an audit tab for their id.
            if (!IsNewJob)
            {
                Items.Add(new JobAuditTabViewModel(NavigationContext, SharedObject.PjbId));
            }
        }
        /// <summary>
        /// Runs when the resource tab's selection changes. Each failed check shows a warning and
        /// moves the selection back to the details tab. The checks run in order: a blank type, then
        /// a CMT job without a task type or a failed counter check, and only when those pass, a
        /// missing interval.
        /// </summary>
        private void ValidateRequiredFields()
        {
            if (string.IsNullOrWhiteSpace(this.SharedObject.Entity.PjcId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Type cannot be blank.");
                _jobResourceTabView.IsSelected = false;
                _jobDetailsTab.IsSelected = true;
            }
            else
            {
                bool isValid = true;
                if (this.SharedObject.PjcId == JobType.ConditionMonitoringTask.GetKeyValue<JobType>() && string.IsNullOrWhiteSpace(this.SharedObject.CbtId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Select CMT task type.");
                    isValid = false;
                    _jobResourceTabView.IsSelected = false;
                    _jobDetailsTab.IsSelected = true;
                }
                else if (!_jobResourceTabView.ValidateCounter())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Select counter type.");
                    isValid = false;
                    _jobResourceTabView.IsSelected = false;
                    _jobDetailsTab.IsSelected = true;
                }
                if (isValid)
                {
                    if (this.SharedObject.Entity.JobIntervalValue == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Interval type cannot be blank.");
                        _jobResourceTabView.IsSelected = false;
                        _jobDetailsTab.IsSelected = true;
                    }
                }

            }
        }
        #region Utility Methods
        /// <summary>
        /// Re-queries the three commands so bound buttons enable or disable, then lets the base
        /// class do the same.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }
            if (CancelCommand != null) { CancelCommand.RaiseCanExecuteChanged(); }
            if (ToggleEditCommand != null) { ToggleEditCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Unregisters from the messenger first, so no area path load starts during teardown. It
        /// then cleans up and drops the job, header, area list and the three tracked tabs. The
        /// lazily created commands are dropped too, so a later read creates them again.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, Constant.AddJobSystemAreaToken, SetSystemAreaPath);
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            _toggleEditCommand = null;
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }
            if (_jobReport != null)
            {
                _jobReport.Cleanup();
                _jobReport = null;
            }
            if (_jobDetailsTab != null)
            {
                _jobDetailsTab.Cleanup();
                _jobDetailsTab = null;
            }
            if (_jobResourceTabView != null)
            {
                _jobResourceTabView.Cleanup();
                _jobResourceTabView = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
