/*
 * Backs the Details tab of an unplanned ship work order: it gives a view the dropdown data, the
 * job description and guideline template editors, the list of mapped components and the state of
 * each command. Refresh loads job types, guideline templates, departments and a vessel-specific
 * work-planning flag in parallel under one cancellation token, then subscribes to the work order's
 * change events so that any change re-evaluates which commands can run. Description and template
 * edits are written into Parameter.JobDescription, which is created when first needed, and mark
 * the tab dirty. Components come back from the hierarchy explorer through Messenger and are
 * removed by setting a flag, not by taking them out of the list. Deleting the whole order sends
 * its entity to the parent through Messenger and then closes the tab.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder
{
    #region using directives

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using Telerik.Windows.Documents.FormatProviders.Txt;
    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

    #endregion

    /// <summary>
    /// Tab view model whose Parameter is the work order detail. Most members read or write
    /// Parameter, so nearly every handler checks it for null first or relies on an earlier step
    /// having created Parameter.JobDescription.
    /// </summary>
    public class ShipWorkOrderDetailsTabViewModel : TabItemViewModel<UnplannedWorkOrderDetailViewModel>
    {
        /// <summary>
        /// Invoked at the end of every RaiseCommandChanges call so an owner can re-evaluate its own
        /// commands too; Cleanup clears it.
        /// </summary>
        public Action RaiseCommandAction;
        /// <summary>
        /// Supplied by the constructor and run after navigating to edit the report of work done and
        /// after a confirmed order deletion.
        /// </summary>
        private Action _closeAfterSaveAction;
        private bool _isEditable = true;
        /// <summary>
        /// Called only when IsEditable actually changes value, because Set returns false when the
        /// new value equals the old one.
        /// </summary>
        public Action<bool> OnIsEditableUpdated;
        /// <summary>
        /// Used only to build the Messenger token "{parentId}RemoveWorkOrder" when the order is
        /// deleted.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Passed as WorkOrderId when navigating to edit the report of work done; the
        /// current-report navigation uses Parameter.WorkOrderId instead.
        /// </summary>
        private string _workOrderId;
        private bool _isSelectAll;

        private List<Lookup> _jobType;

        private SpecialisedObservableCollection<Lookup> _guidelineTemplateList;
        private Lookup _selectedGuidelineTemplate;
        private string _guidelineDescription;
        private string _standardDescription;

        private List<Lookup> _departmentList;

        /// <summary>
        /// Start of the selectable due-date range, set in the constructor to today's date with no
        /// time part.
        /// </summary>
        private DateTime _selectableDueDate;
        /// <summary>
        /// End of the selectable due-date range; the constructor adds the global maximum interval
        /// in months to the current time.
        /// </summary>
        private DateTime _selectedEndDueDate;

        private bool _isViewMode;
        private bool _isWorkPlanningMenuEnabled;

        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                // Set returns true only when the value changes, so assigning the same value does
                // not push selection to the components again.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    OnIsSelectAllChanged();
                }
            }
        }

        public List<Lookup> JobType
        {
            get { return _jobType; }
            set { Set(() => JobType, ref _jobType, value); }
        }

        public SpecialisedObservableCollection<Lookup> GuidelineTemplateList
        {
            get { return _guidelineTemplateList; }
            set { Set(() => GuidelineTemplateList, ref _guidelineTemplateList, value); }
        }

        public Lookup SelectedGuidelineTemplate
        {
            get { return _selectedGuidelineTemplate; }
            set
            {
                // The change handler runs only on a real change. SetGuidelineTemplate and
                // GetJobDescription write _selectedGuidelineTemplate directly so that loading a
                // template neither rewrites PgtId nor marks the tab dirty.
                if (Set(() => SelectedGuidelineTemplate, ref _selectedGuidelineTemplate, value))
                {
                    OnSelectedGuidelineTemplateChanged();
                }
            }
        }

        public string GuidelineDescription
        {
            get { return _guidelineDescription; }
            set { Set(() => GuidelineDescription, ref _guidelineDescription, value); }
        }

        public string StandardDescription
        {
            get { return _standardDescription; }
            set
            {
                // User edits go through here and mark the tab dirty. Code that loads a description
                // writes _standardDescription directly and raises PropertyChanged by hand to avoid
                // that.
                if (Set(() => StandardDescription, ref _standardDescription, value))
                {
                    OnStandardDescriptionChanged();
                }
            }
        }

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        public DateTime SelectableDueDate
        {
            get { return _selectableDueDate; }
            set { Set(() => SelectableDueDate, ref _selectableDueDate, value); }
        }

        public DateTime SelectedEndDueDate
        {
            get { return _selectedEndDueDate; }
            set { Set(() => SelectedEndDueDate, ref _selectedEndDueDate, value); }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                // The callback is invoked only after a real change and only when a subscriber is
                // attached.
                if (Set(() => IsEditable, ref _isEditable, value))
                {
                    if (OnIsEditableUpdated != null)
                    {
                        OnIsEditableUpdated(_isEditable);
                    }
                }
            }
        }

        public bool IsWorkPlanningMenuEnabled
        {
            get { return _isWorkPlanningMenuEnabled; }
            set { Set(() => IsWorkPlanningMenuEnabled, ref _isWorkPlanningMenuEnabled, value); }
        }

        private RelayCommand _deleteSWOCommand;

        public RelayCommand DeleteSWOCommand
        {
            // Commands are created on first access and cached. Cleanup nulls the fields, so a
            // later access would build a new instance.
            get { return _deleteSWOCommand ?? (_deleteSWOCommand = new RelayCommand(DeleteSWO, CanDeleteSWO)); }
        }

        private RelayCommand _editCommand;

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(EditWorkOrder, CanEditWorkOrder)); }
        }

        private RelayCommand _editReportWorkDoneCommand;
        public RelayCommand EditReportWorkDoneCommand
        {
            get { return _editReportWorkDoneCommand ?? (_editReportWorkDoneCommand = new RelayCommand(NavigateEditReportWorkDone, CanNavigateEditReportWorkDone)); }
        }

        private RelayCommand _currentRWDCommand;
        public RelayCommand CurrentRWDCommand
        {
            get { return _currentRWDCommand ?? (_currentRWDCommand = new RelayCommand(NavigateCurrentReportWorkDone, CanNavigateCurrentRWD)); }
        }

        private RelayCommand _hierarchyExplorerCommand;
        public RelayCommand HierarchyExplorerCommand
        {
            get { return _hierarchyExplorerCommand ?? (_hierarchyExplorerCommand = new RelayCommand(HierarchyExplorer, CanOpenHierarchyExplorer)); }
        }

        private RelayCommand _deleteComponentCommand;
        public RelayCommand DeleteComponentCommand
        {
            get { return _deleteComponentCommand ?? (_deleteComponentCommand = new RelayCommand(ConfirmDelete, CanDeleteComponent)); }
        }

        private RelayCommand _copyDescriptionCommand;

        public RelayCommand CopyDescriptionCommand => _copyDescriptionCommand ?? (_copyDescriptionCommand = new RelayCommand(NavigateCopyDescription, CanCopyDescription));

        public ShipWorkOrderDetailsTabViewModel(INavigationContext navigationContext, Action closeAfterSaveAction, string parentId, string workOrderId)
            : base(navigationContext, "Details", true, true)
        {
            // Job description responses are accepted only when sent with this tab's ID as the
            // token, so other open tabs do not receive them.
            Messenger.Default.Register<JobDescriptionResponseViewModel>(this, ID, GetJobDescription);
            // The token joins ID with the description of the MappedComponent selection.
            // HierarchyExplorer passes the same ID and selection to the explorer, so the
            // components picked there arrive at RecieveObject.
            Messenger.Default.Register<object>(this, $"{ID}{HierarchySelection.MappedComponent.GetDescription()}", RecieveObject);

            SelectableDueDate = DateTime.Now.Date;
            // For example, a setting of 6 gives a date six months from now. Unlike
            // SelectableDueDate, this value keeps the current time of day.
            SelectedEndDueDate = DateTime.Now.AddMonths(VMService.ModuleService.GlobalSettings.SWOScheduleMaxIntervalValueMonths);

            // Each rule is added only if its key is absent, so a repeated call does not throw on a
            // duplicate key.
            CreateValidations();
            _parentId = parentId;
            _workOrderId = workOrderId;
            _closeAfterSaveAction = closeAfterSaveAction;
        }

        public override void Refresh(UnplannedWorkOrderDetailViewModel parameter)
        {
            // Starts the load without awaiting it, so Refresh returns before the dropdowns are
            // filled. The loaders read the Parameter property.
            var task = this.GetDropdownValues();
        }

        private async Task GetDropdownValues()
        {
            // The finally block pairs RemoveIsBusy with this call, so the busy count is restored
            // even when a load is cancelled.
            AddIsBusy();

            // Cancels the token of any load still running before a new one is created, so a second
            // Refresh abandons the first load.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The four loads run concurrently. Each one catches its own cancellation, so the
                // catch below only covers a cancellation that escapes them.
                await Task.WhenAll(GetJobType(cancelToken), GetDescriptionGuideline(cancelToken), GetDepartments(cancelToken), CheckWorkPlanningMenuEnabled(cancelToken));
            }
            catch (OperationCanceledException)
            {
                // Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs after every load has finished, and also after a cancellation, so
            // SetGuidelineTemplate can match the stored PgtId against the guideline list just
            // loaded.
            SetWorkOrderDetails();
        }

        private async Task GetJobType(CancellationToken cancelToken)
        {
            try
            {
                // If the call is cancelled, JobType keeps its previous value and the default below
                // is still applied to whatever list is there.
                JobType = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.PlannedMaintenanceCalendar, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing
            }

            if (Parameter != null)
            {
                // Orders raised from a break-in-passage or a port-call event default to the Repair
                // job type, but only when the loaded list contains it; otherwise JobTypeId is left
                // alone.
                if ((Parameter.IsFromBreakInPassage || Parameter.IsFromPortCallEvent) && JobType != null && JobType.Any())
                {
                    var selectedJob = JobType.FirstOrDefault(x => x.Identifier == Data.Enumerations.JobType.Repair.GetKeyValue());

                    if (selectedJob != null)
                    {
                        Parameter.JobTypeId = selectedJob.Identifier;
                    }
                }
            }
        }

        private async Task GetDescriptionGuideline(CancellationToken cancelToken)
        {
            List<Lookup> guidelineList = null;

            try
            {
                // Stays null when the call is cancelled; the check below then leaves the current
                // list and selection unchanged.
                guidelineList = await VMService.DataService.VesselServiceCoreAPI.GetJobDescriptionGuideline(cancelToken);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing
            }

            if (guidelineList != null && guidelineList.Any())
            {
                if (Parameter != null)
                {
                    // Preselects a fixed template for those two sources, unless the order is in
                    // view mode. This assignment goes through the setter, so
                    // OnSelectedGuidelineTemplateChanged writes PgtId and the guideline text and
                    // marks the tab dirty. If the identifier is missing from the list, the
                    // selection becomes null.
                    if ((Parameter.IsFromBreakInPassage || Parameter.IsFromPortCallEvent) && !Parameter.IsViewMode)
                    {
                        SelectedGuidelineTemplate = guidelineList.FirstOrDefault(x => x.Identifier == "GLAS00000004");
                    }
                }

                // The list is replaced only when the service returns at least one item; an empty
                // or cancelled result keeps the previous list.
                GuidelineTemplateList = new SpecialisedObservableCollection<Lookup>(guidelineList);
            }
        }

        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;

            // Requests only departments flagged as used in marine.
            DepartmentFilter deptFilter = new DepartmentFilter { IsUsedInMarine = true };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing
            }

            if (departments != null && departments.Any())
            {
                // A copy of the returned list is stored. An empty or cancelled result leaves
                // DepartmentList as it was.
                DepartmentList = new List<Lookup>(departments);

                if (Parameter != null)
                {
                    if (Parameter.IsFromBreakInPassage || Parameter.IsFromPortCallEvent)
                    {
                        // For break-in-passage and port-call orders, the responsible department
                        // defaults to a fixed identifier, and only if the loaded list contains it.
                        var selectedDept = DepartmentList.FirstOrDefault(x => x.Identifier == "ENGNRG");

                        if (selectedDept != null)
                        {
                            Parameter.ResponsibleDepartmentId = selectedDept.Identifier;
                        }
                    }
                }
            }
        }

        private void SetWorkOrderDetails()
        {
            if (Parameter != null)
            {
                // From here on, any property change on the work order or on its job descriptions
                // re-evaluates every command's CanExecute.
                Parameter.PropertyChanged += UnplannedWorkOrder_PropertyChanged;

                // Creates JobDescriptions when it is missing, so the subscription on the next line
                // always has an object to attach to.
                if (Parameter.JobDescriptions == null)
                {
                    Parameter.JobDescriptions = new JobDescriptionViewModel(NavigationContext);
                }

                Parameter.JobDescriptions.PropertyChanged += JobDescriptions_PropertyChanged;

                // The description is loaded first, then the template that is matched against
                // GuidelineTemplateList.
                SetStandardDescription();

                SetGuidelineTemplate();
            }
        }

        private void CreateValidations()
        {
            if (!ValidationRules.ContainsKey(GetPropertyName(() => SelectedGuidelineTemplate)))
            {
                // A rule returns an error message, or an empty string to mean the value is valid.
                ValidationRules.Add(GetPropertyName(() => SelectedGuidelineTemplate), () =>
                 {
                     if (SelectedGuidelineTemplate == null)
                     {
                         return "Guideline template cannot be blank.";
                     }

                     return string.Empty;
                 });
            }

            if (!ValidationRules.ContainsKey(GetPropertyName(() => StandardDescription)))
            {
                // Registered under StandardDescription but judged on the visible text, so an HTML
                // body with no text still fails.
                ValidationRules.Add(GetPropertyName(() => StandardDescription), () =>
                {
                    if (this.IsJobDescriptionBlank())
                    {
                        return "Job description cannot be blank.";
                    }

                    return string.Empty;
                });
            }
        }

        /// <summary>
        /// Re-evaluates the commands whose state depends on the work order. DeleteSWOCommand and
        /// HierarchyExplorerCommand are not refreshed here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Each getter creates its command when needed, so the null-conditional call always
            // reaches a command.
            DeleteComponentCommand?.RaiseCanExecuteChanged();
            EditCommand?.RaiseCanExecuteChanged();
            EditReportWorkDoneCommand?.RaiseCanExecuteChanged();
            CopyDescriptionCommand?.RaiseCanExecuteChanged();
            CurrentRWDCommand?.RaiseCanExecuteChanged();

            if (RaiseCommandAction != null)
            {
                RaiseCommandAction();
            }
        }

        /// <summary>
        /// Handler attached in SetWorkOrderDetails; any property change on the work order refreshes
        /// command states.
        /// </summary>
        private void UnplannedWorkOrder_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurrede)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Handler attached in SetWorkOrderDetails to the JobDescriptions object; it has the same
        /// effect for job description changes.
        /// </summary>
        private void JobDescriptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void SetStandardDescription()
        {
            if (Parameter != null)
            {
                if (Parameter.JobDescription != null)
                {
                    // Writes the backing field directly, so loading an existing description does
                    // not mark the tab dirty or clear PjdId.
                    _standardDescription = Parameter.JobDescription.Description;

                    // Non-blank text that does not already start with "<!DOCTYPE html" is wrapped
                    // into HTML by SharedFunctions. HTML and blank values are kept as they are.
                    if (!string.IsNullOrWhiteSpace(_standardDescription) && !_standardDescription.StartsWith("<!DOCTYPE html"))
                    {
                        _standardDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(_standardDescription);
                    }

                    RaisePropertyChanged(() => StandardDescription);
                }
            }
        }

        private void SetGuidelineTemplate()
        {
            if (Parameter != null)
            {
                if (Parameter.JobDescription != null)
                {
                    if (!string.IsNullOrWhiteSpace(Parameter.JobDescription.PgtId))
                    {
                        // Writes the backing field directly so OnSelectedGuidelineTemplateChanged
                        // does not run. When no template matches, the selection becomes null and
                        // GuidelineDescription keeps its earlier value.
                        _selectedGuidelineTemplate = GuidelineTemplateList.FirstOrDefault(guideline => guideline.Identifier == Parameter.JobDescription.PgtId);
                        RaisePropertyChanged(() => SelectedGuidelineTemplate);
                        if (_selectedGuidelineTemplate != null)
                        {
                            _guidelineDescription = _selectedGuidelineTemplate.LongDescription;
                            RaisePropertyChanged(() => GuidelineDescription);
                        }
                    }
                }
            }
        }

        private void OnStandardDescriptionChanged()
        {
            // Only null is skipped; an empty string is still written through and marks the tab
            // dirty.
            if (StandardDescription != null)
            {
                InitialiseJobDescription();

                // A manual edit sets PjdId to null, so the text is no longer tied to the stored
                // job description it may have been picked from.
                Parameter.JobDescription.Description = StandardDescription;
                Parameter.JobDescription.PjdId = null;

                AddIsDirty();
                RaiseCommandChanges();
            }
        }

        private void OnSelectedGuidelineTemplateChanged()
        {
            // Updates GuidelineDescription first, and clears it when no template is selected. With
            // a null template, PgtId is left unchanged and the tab is not marked dirty.
            GetSelectedGuidelineDescription();

            if (_selectedGuidelineTemplate != null)
            {
                InitialiseJobDescription();
                Parameter.JobDescription.PgtId = _selectedGuidelineTemplate.Identifier;
                Parameter.JobDescription.PjdId = null;

                AddIsDirty();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Handles a job description response received on this tab's ID token. It fills the
        /// description and template without going through their setters and then records the
        /// selected description's ID.
        /// </summary>
        private void GetJobDescription(JobDescriptionResponseViewModel selectedJobDescription)
        {
            if (selectedJobDescription != null)
            {
                InitialiseJobDescription();

                // Uses the same HTML rule as SetStandardDescription: plain, non-blank text is
                // wrapped and existing HTML or blank text is kept.
                if (!string.IsNullOrWhiteSpace(selectedJobDescription.JobDescription) && !selectedJobDescription.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    _standardDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(selectedJobDescription.JobDescription);
                }
                else
                {
                    _standardDescription = selectedJobDescription.JobDescription;
                }

                RaisePropertyChanged(() => StandardDescription);

                // InitialiseJobDescription has already run, so JobDescription is not null here.
                Parameter.JobDescription.Description = _standardDescription;

                // The template is matched on the response's template ID. If nothing matches, the
                // selection becomes null, GuidelineDescription is cleared below and PgtId keeps
                // its old value.
                _selectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == selectedJobDescription.JobGuidelineTemplateId).FirstOrDefault();
                RaisePropertyChanged(() => SelectedGuidelineTemplate);

                GetSelectedGuidelineDescription();

                if (_selectedGuidelineTemplate != null)
                {
                    Parameter.JobDescription.PgtId = _selectedGuidelineTemplate.Identifier;
                }

                if (Parameter != null)
                {
                    if (Parameter.JobDescription != null)
                    {
                        // Unlike a manual edit, which clears PjdId, a picked description records
                        // its ID both on JobDescription and on the work order itself.
                        Parameter.JobDescription.PjdId = selectedJobDescription.JobDescriptionId;
                    }

                    Parameter.JobDescriptionId = selectedJobDescription.JobDescriptionId;
                }

                // Marks the tab dirty and refreshes command states once, after all fields have
                // been written.
                AddIsDirty();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Copies the selected template's long description into GuidelineDescription and into
        /// JobDescription.GuidelineText. When nothing is selected, only GuidelineDescription is
        /// cleared and GuidelineText is left unchanged.
        /// </summary>
        private void GetSelectedGuidelineDescription()
        {
            if (SelectedGuidelineTemplate != null)
            {
                GuidelineDescription = SelectedGuidelineTemplate.LongDescription;
                InitialiseJobDescription();
                Parameter.JobDescription.GuidelineText = GuidelineDescription;
            }
            else
            {
                GuidelineDescription = null;
            }
        }

        /// <summary>
        /// Creates JobDescription when it is missing. Callers then use Parameter.JobDescription
        /// directly, so Parameter must not be null when this runs.
        /// </summary>
        private void InitialiseJobDescription()
        {
            if (Parameter.JobDescription == null)
            {
                Parameter.JobDescription = new EvraTo.Contracts.Custom.PlannedMaintenance.JobDescription();
            }
        }

        /// <summary>
        /// Treats a description as blank when it is whitespace or null, or when its HTML converts
        /// to whitespace-only plain text. The HTML is imported with the Telerik HtmlFormatProvider
        /// and exported with the TxtFormatProvider, so markup such as "&lt;p&gt; &lt;/p&gt;" counts
        /// as blank.
        /// </summary>
        private bool IsJobDescriptionBlank()
        {
            if (string.IsNullOrWhiteSpace(StandardDescription))
            {
                return true;
            }
            else
            {
                var txtFormatProvider = new TxtFormatProvider();
                var html = new Telerik.Windows.Documents.FormatProviders.Html.HtmlFormatProvider();

                var formattedText = txtFormatProvider.Export(html.Import(StandardDescription));

                return string.IsNullOrWhiteSpace(formattedText);
            }
        }

        private void OnIsSelectAllChanged()
        {
            // Only components not marked deleted are changed; deleted ones keep their IsSelected
            // value.
            if (Parameter != null && Parameter.MappedComponents != null && Parameter.MappedComponents.Any(component => !component.IsDeleted))
            {
                Parameter.MappedComponents.Where(component => !component.IsDeleted).ToList().ForEach(component => component.IsSelected = _isSelectAll);
            }
        }

        /// <summary>
        /// Receives the components picked in the hierarchy explorer. IDs already mapped are dropped
        /// and the rest are added as new mapped components.
        /// </summary>
        private void RecieveObject(object recievedObject)
        {
            if (recievedObject is List<HierarchyExplorerMappingDetailViewModel>)
            {
                var recievedList = recievedObject as List<HierarchyExplorerMappingDetailViewModel>;

                if (recievedList != null)
                {
                    // Removes received components whose ID belongs to a mapped component that is
                    // not deleted. Deleted components are not in that ID list, so picking one
                    // again adds a new entry. For example, with A mapped, B mapped but deleted,
                    // and A, B, C received, B and C are added.
                    if (recievedList.Any(rComponent => GetMappedComponentIds().Contains(rComponent.PtrId)))
                    {
                        var deleteComponents = recievedList.Where(rComponent => GetMappedComponentIds().Contains(rComponent.PtrId)).ToList();

                        if (deleteComponents != null && deleteComponents.Any())
                        {
                            // Entries are removed from the received list itself, which the sender
                            // also holds.
                            deleteComponents.ToList().ForEach(deleteComponent => recievedList.Remove(deleteComponent));
                        }
                    }

                    if (recievedList.Any())
                    {
                        recievedList.ToList().ForEach(newComponent => Parameter.MappedComponents.Add(CreateComponent(newComponent)));
                    }
                }

                // The count is refreshed only when the message carried a component list; the dirty
                // flag below is set for any received object.
                Parameter.UpdateMappedComponentCount();
            }

            AddIsDirty();
            RaiseCommandChanges();
        }

        private MappedComponentDetailViewModel CreateComponent(HierarchyExplorerMappingDetailViewModel component)
        {
            var newComponent = new MappedComponentDetailViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.MappedComponentDetail
            {
                ComponentId = component.PtrId,
                ComponentName = component.ComponentName,
                Designer = component.Designer,
                Maker = component.Maker,
                ModelType = component.Model,
                Position = component.Position,
                SystemArea = component.SystemArea,
                SystemAreaId = component.PgrId,
            }, NavigationContext);

            // Gives each new component the command-refresh callback, so selecting it can enable
            // the delete-component command.
            newComponent.ExternalChanges = RaiseCommandChanges;

            return newComponent;
        }

        /// <summary>
        /// Returns a new list on every call. RecieveObject calls it once per received item inside
        /// its filters.
        /// </summary>
        private List<string> GetMappedComponentIds()
        {
            List<string> componentIds = new List<string>();

            if (Parameter != null && Parameter.MappedComponents != null && Parameter.MappedComponents.Any(component => !component.IsDeleted))
            {
                Parameter.MappedComponents.Where(component => !component.IsDeleted).ToList().ForEach(component => componentIds.Add(component.ComponentId));
            }

            return componentIds;
        }

        /// <summary>
        /// Asks for confirmation first; the actual deletion happens in OnConfirmDeleteClosed.
        /// </summary>
        private void ConfirmDelete()
        {
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to delete component(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };

            VMService.DialogService.Confirm(parameters);
        }

        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // Equals on a boxed bool? is true only when the dialog returned true; a null result or
            // false deletes nothing.
            if (Equals(shouldDelete, true))
            {
                DeleteComponent();
            }
        }

        /// <summary>
        /// Enabled while at least one component is selected. DeleteComponent clears IsSelected on
        /// the components it removes, so they no longer count.
        /// </summary>
        private bool CanDeleteComponent()
        {
            return Parameter != null && Parameter.MappedComponents != null && Parameter.MappedComponents.Any(component => component.IsSelected);
        }

        private void DeleteComponent()
        {
            if (Parameter != null && Parameter.MappedComponents != null && Parameter.MappedComponents.Any(component => component.IsSelected))
            {
                // A soft delete: components stay in the collection with IsDeleted set and are left
                // out by the non-deleted filters elsewhere.
                Parameter.MappedComponents.Where(component => component.IsSelected).ToList().ForEach(component =>
                {
                    component.IsDeleted = true;
                    component.IsSelected = false;
                });

                Parameter.UpdateMappedComponentCount();

                // Goes through the setter. If select-all was on, OnIsSelectAllChanged clears the
                // selection on every remaining component.
                IsSelectAll = false;
            }
        }

        /// <summary>
        /// Editing is allowed only for a saved order that has no work history ID yet and whose
        /// status is still NEW.
        /// </summary>
        private bool CanEditWorkOrder()
        {
            return Parameter != null
                && !Parameter.IsAddMode
                && string.IsNullOrWhiteSpace(Parameter.WorkOrderHistoryId)
                && Parameter.WorkOrderStatus == JobStatus.NEW;
        }

        /// <summary>
        /// Switches the order from view mode to editing and turns IsEditable off, which notifies
        /// OnIsEditableUpdated. The checkbox for reporting work done is shown according to a
        /// security key permission in the module service.
        /// </summary>
        private void EditWorkOrder()
        {
            Parameter.IsViewMode = false;

            IsEditable = false;

            Parameter.IsRWDCheckboxVisible = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "06a27351-c8b5-40ab-b4d6-7906d8575803").Permission;

            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled only once a work history exists and its status is PENDINGCOMMENT.
        /// </summary>
        private bool CanNavigateEditReportWorkDone()
        {
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.WorkOrderHistoryId) && Parameter.WorkOrderStatus == JobStatus.PENDINGCOMMENT;
        }

        private void NavigateEditReportWorkDone()
        {
            string workOrderHistoryId = null;

            UserMenuItem userMenuItem = new UserMenuItem
            {
                Identifier = Parameter.VesselId,
            };

            if (Parameter != null)
            {
                workOrderHistoryId = Parameter.WorkOrderHistoryId;
            }

            // ParentId here is this tab's ID, not _parentId. The vessel detail carries only the
            // vessel ID.
            var parameter = new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "WorkOrderId", _workOrderId },
                { "WorkOrderHistoryId", workOrderHistoryId },
                { "EditReportWorkDone", true },
                { "VesselDetail", userMenuItem }
            };

            // After navigating, the close action runs so this tab closes.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(parameter);

            if (_closeAfterSaveAction != null)
            {
                _closeAfterSaveAction();
            }
        }

        private bool CanOpenHierarchyExplorer()
        {
            // The hierarchy explorer is not offered for orders raised from a break-in-passage or a
            // port-call event.
            return Parameter != null && !Parameter.IsFromBreakInPassage && !Parameter.IsFromPortCallEvent;
        }

        private void HierarchyExplorer()
        {
            if (Parameter != null)
            {
                // Passes ID and the MappedComponent selection, which match the Messenger token
                // registered in the constructor. The current non-deleted components are sent as
                // the preselection.
                var hierarchyExplorerParameter = new HierarchyExplorerParameter(Parameter.VesselId, Parameter.VesselName, ID, HierarchySelection.MappedComponent)
                {
                    IsDisableComponent = true,
                    SelectedComponents = GetSelectedComponents(),
                    PopupOriginModule = VesselModules.WorkRequest.GetKeyValue(),
                    HierarchyTemplateId = Parameter.HierarchyTemplateId
                };

                VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, hierarchyExplorerParameter);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no non-deleted component; otherwise it
        /// converts each mapped component back into the explorer's mapping shape.
        /// </summary>
        private List<HierarchyExplorerMappingDetailViewModel> GetSelectedComponents()
        {
            List<HierarchyExplorerMappingDetailViewModel> selectedComponents = null;

            if (Parameter != null && Parameter.MappedComponents != null && Parameter.MappedComponents.Any(component => !component.IsDeleted))
            {
                selectedComponents = new List<HierarchyExplorerMappingDetailViewModel>();

                Parameter.MappedComponents.Where(component => !component.IsDeleted).ToList().ForEach(component => selectedComponents.Add(new HierarchyExplorerMappingDetailViewModel(new HierarchyExplorerMappingDetail
                {
                    ComponentName = component.ComponentName,
                    Designer = component.Designer,
                    Maker = component.Maker,
                    Model = component.ModelType,
                    PgrId = component.SystemAreaId,
                    Position = component.Position,
                    PtrId = component.ComponentId,
                    SystemArea = component.SystemArea,
                }, NavigationContext)));
            }

            return selectedComponents;
        }

        private bool CanNavigateCurrentRWD()
        {
            // Enabled when a work history exists and its status is PENDINGCOMMENT or DONE.
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.WorkOrderHistoryId) && (Parameter.WorkOrderStatus == JobStatus.PENDINGCOMMENT || Parameter.WorkOrderStatus == JobStatus.DONE);
        }

        private void NavigateCurrentReportWorkDone()
        {
            string currentWoId = null;
            string currentWoHistoryId = null;
            string currentComponentId = null;

            if (Parameter != null)
            {
                currentWoId = Parameter.WorkOrderId;
                currentWoHistoryId = Parameter.WorkOrderHistoryId;
                currentComponentId = Parameter.ComponentId;
            }

            // Carries the vessel ID and name into the work history detail navigation, together
            // with the order, history and component IDs read above.
            UserMenuItem userMenuItem = new UserMenuItem
            {
                Identifier = Parameter.VesselId,
                DisplayText = Parameter.VesselName
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, userMenuItem, currentWoId, currentWoHistoryId, null, currentComponentId, null, false, null, false, false);
        }

        private bool CanDeleteSWO()
        {
            // Always executable; the confirmation dialog is the only gate.
            return true;
        }

        private void DeleteSWO()
        {
            VMService.DialogService.Confirm(GetDeleteDialogParameters());
        }

        private DialogParameters GetDeleteDialogParameters()
        {
            return new DialogParameters
            {
                CancelButtonContent = "No",
                Closed = OnDeleteConfirmationClosed,
                Content = "Are you sure you want to delete Ships Work Order?",
                OkButtonContent = "Yes"
            };
        }

        private void OnDeleteConfirmationClosed(bool? shouldDelete)
        {
            // Comparing a bool? to true is false for null, so dismissing the dialog deletes
            // nothing.
            if (shouldDelete == true && Parameter != null)
            {
                // Sends the work order's entity on the parent's token, then closes this tab.
                Messenger.Default.Send(Parameter.Entity, $"{_parentId}RemoveWorkOrder");

                if (_closeAfterSaveAction != null)
                {
                    _closeAfterSaveAction();
                }
            }
        }

        private bool CanCopyDescription()
        {
            // Copying a description is allowed only while no work history ID exists.
            return Parameter != null && string.IsNullOrWhiteSpace(Parameter.WorkOrderHistoryId);
        }

        private void NavigateCopyDescription()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCopyDescriptionDialog(NavigationContext, Parameter.VesselId, ID, Parameter.JobTypeId, null, false);
        }

        /// <summary>
        /// Reads the IsWorkPlanningMenuEnabled vessel attribute for the order's vessel.
        /// </summary>
        private async Task CheckWorkPlanningMenuEnabled(CancellationToken token)
        {
            // Resets the flag first, so it stays false when there is no request, the call is
            // cancelled or the attribute is missing.
            this.IsWorkPlanningMenuEnabled = false;

            List<VesselSpecificAttribute> attributes = null;

            GetVesselSpecificAttributesRequest request = this.GetVesSpecificAttributesRequest();

            try
            {
                // The request is null when Parameter is null, and then no call is made.
                if (request != null)
                    attributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(request, token);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing.
            }

            if (attributes != null)
            {
                // Looks up the attribute by lookup code and applies it only when its nullable
                // ValueBit has a value.
                var isWorkPlanningMenuEnabled = attributes.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.IsWorkPlanningMenuEnabled.GetKeyValue());
                if (isWorkPlanningMenuEnabled != null && isWorkPlanningMenuEnabled.ValueBit != null)
                {
                    IsWorkPlanningMenuEnabled = (bool)isWorkPlanningMenuEnabled.ValueBit;
                }
            }
        }

        private GetVesselSpecificAttributesRequest GetVesSpecificAttributesRequest()
        {
            if (this.Parameter != null)
            {
                return new GetVesselSpecificAttributesRequest()
                {
                    VesselId = this.Parameter.VesselId,
                    AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.IsWorkPlanningMenuEnabled }
                };
            }

            return null;
        }

        /// <summary>
        /// Releases the dropdown data, selection, callbacks and cached commands without raising
        /// change notifications. The guideline list gets its own Cleanup call before the base class
        /// cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_jobType != null)
            {
                _jobType = null;
            }

            if (_guidelineTemplateList != null)
            {
                _guidelineTemplateList.Cleanup();
                _guidelineTemplateList = null;
            }

            if (_selectedGuidelineTemplate != null)
            {
                _selectedGuidelineTemplate = null;
            }

            if (_departmentList != null)
            {
                _departmentList = null;
            }

            if (_selectedGuidelineTemplate != null)
            {
                _selectedGuidelineTemplate = null;
            }
            _closeAfterSaveAction = null;
            RaiseCommandAction = null;

            _deleteSWOCommand = null;
            _editCommand = null;
            _editReportWorkDoneCommand = null;
            _currentRWDCommand = null;
            _hierarchyExplorerCommand = null;
            _deleteComponentCommand = null;
            _copyDescriptionCommand = null;

            base.Cleanup();
        }
    }
}
