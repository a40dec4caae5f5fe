/*
 * Edits the vibration-analysis details of one condition-based maintenance job in a WPF editor:
 * measurement points grouped by location, threshold standards, conditional triggers and an
 * attached image. The constructor prepares the job, registers messenger handlers keyed by the
 * job's ID and attaches a measurement-point collection to it. It then starts the asynchronous
 * loads of standards, job lists and documents; only after the dropdown loads finish does
 * InitialiseValues build the trigger list. Changes from child collections, the job and the image
 * all go through RaiseExternalChanges to the ExternalChanges action. SetSave writes the edited
 * state back into SelectedJob.Entity, Validate checks the measurement points, and Cleanup must
 * unregister the messengers before the job reference is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Windows;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Model;
using System.IO;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using VibrationAnalysisParameters = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs
{
    public class VibrationDetailsViewModel : BaseViewModel
    {
        #region Variables

        private string _vesselId;
        /// <summary>
        /// Passed to a new ComponentScheduleTaskViewModel in GetVibrationDetails when the
        /// constructor receives no job.
        /// </summary>
        private string _componentId;

        private bool _isJObCodeVisible;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

        private List<JobsToTriggerViewModel> _conditionalTriggers;

        private string _officeJobDescription;
        private ComponentScheduleTaskViewModel _selectedJob;
        private bool _isUpdateScheduleTaskEnable = false;
        private bool _isIntervalTypeEnable = true;
        private bool _isDecriptionOfEventVisible;
        private MaintenanceAttributeLookup _selectedJobIntervalType;
        private ConditionalJobAddEditViewModel _cbmConditionalTriggers;
        private SpecialisedObservableCollection<JobsToTriggerViewModel> _jobsList;

        private SpecialisedObservableCollection<Lookup> _vibrationStandards;
        /// <summary>
        /// After SetVibrationValues this is the same collection instance that the selected job
        /// holds in its VibrationList, so edits made here are visible through the job.
        /// </summary>
        private VibrationParamterAddEditCollection _vibrationList;
        private bool _isCbmEdit;
        /// <summary>
        /// Download progress for ViewDocument; it is created and cleared together with its
        /// ProgressComplete subscription.
        /// </summary>
        private ProgressIndicator _progress;
        private bool _isInViewMode;

        #endregion

        #region Public\Internal Properties
        /// <summary>
        /// Invoked whenever the dirty state changes and whenever a child collection, the trigger
        /// list, the job or the image reports a change. Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;

        public bool IsJobCodeVisible
        {
            get { return _isJObCodeVisible; }
            set { Set(() => IsJobCodeVisible, ref _isJObCodeVisible, value); }
        }
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        public List<JobsToTriggerViewModel> ConditionalTriggers
        {
            get { return _conditionalTriggers; }
            set { Set(() => ConditionalTriggers, ref _conditionalTriggers, value); }
        }

        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public ComponentScheduleTaskViewModel SelectedJob
        {
            get { return _selectedJob; }
            set { Set(() => SelectedJob, ref _selectedJob, value); }
        }

        public bool IsUpdateScheduleTaskEnable
        {
            get { return _isUpdateScheduleTaskEnable; }
            set { Set(() => IsUpdateScheduleTaskEnable, ref _isUpdateScheduleTaskEnable, value); }
        }

        public bool IsIntervalTypeEnable
        {
            get { return _isIntervalTypeEnable; }
            set { Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value); }
        }
        public bool IsDecriptionOfEventVisible
        {
            get { return _isDecriptionOfEventVisible; }
            set { Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value); }
        }

        public MaintenanceAttributeLookup SelectedJobIntervalType
        {
            get { return _selectedJobIntervalType; }
            set { Set(() => SelectedJobIntervalType, ref _selectedJobIntervalType, value); }
        }

        public ConditionalJobAddEditViewModel CBMConditionalTriggers
        {
            get { return _cbmConditionalTriggers; }
            set { Set(() => CBMConditionalTriggers, ref _cbmConditionalTriggers, value); }
        }

        public SpecialisedObservableCollection<JobsToTriggerViewModel> JobsList
        {
            get { return _jobsList; }
            set { Set(() => JobsList, ref _jobsList, value); }
        }

        public SpecialisedObservableCollection<Lookup> VibrationStandards
        {
            get { return _vibrationStandards; }
            set { Set(() => VibrationStandards, ref _vibrationStandards, value); }
        }

        public VibrationParamterAddEditCollection VibrationList
        {
            get { return _vibrationList; }
            set { Set(() => VibrationList, ref _vibrationList, value); }
        }
        public bool IsCbmEdit
        {
            get { return _isCbmEdit; }
            set { Set(() => IsCbmEdit, ref _isCbmEdit, value); }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }
        #endregion


        #region Initialisation - Startup

        /// <summary>
        /// The order of steps matters: the messenger registration and SetVibrationValues need the
        /// job, and OnInitialised reads VibrationList, which SetVibrationValues has already
        /// attached to the job. With a null job, both of those steps are skipped, and
        /// GetVibrationDetails then creates a job.
        /// </summary>
        public VibrationDetailsViewModel(INavigationContext navigationContext, ComponentScheduleTaskViewModel selectedJob, string vesselId, string componentId)
            : base(navigationContext)
        {
            _selectedJob = selectedJob;
            if (_selectedJob != null)
            {
                _selectedJob.SetIntervalValues();
                SelectedJob.SetScheduleTaskExtraInfo();
            }
            _vesselId = vesselId;
            _componentId = componentId;
            RegisterMessengers();
            SetVibrationValues();
            OnInitialised();
        }

        /// <summary>
        /// Design-time constructor; it fills sample triggers, a description and a calendar-based
        /// job only when IsInDesignMode is true, so at run time the view model stays empty.
        /// </summary>
        public VibrationDetailsViewModel()
            : base(DefaultNavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                OfficeJobDescription = "*********This is office job description";
                ConditionalTriggers = new List<JobsToTriggerViewModel>();
                ConditionalTriggers.Add(new JobsToTriggerViewModel(new JobsToTrigger
                {
                    ConditionColor = "#FF4500",
                    ConditionDescription = "Unsatisfactory",
                    JobClassShortCode = "CBM",
                    JobName = "Thermographic",
                    IntervalName = "M",
                    IntervalValue = 3
                }, DefaultNavigationContext.DesignContext()));
                ConditionalTriggers.Add(new JobsToTriggerViewModel(new JobsToTrigger
                {
                    ConditionColor = "#00A86B",
                    ConditionDescription = "Good",
                    JobClassShortCode = "CBM",
                    JobName = "Test",
                    IntervalName = "W",
                    IntervalValue = 2
                }, DefaultNavigationContext.DesignContext()));

                SelectedJob = new ComponentScheduleTaskViewModel(new ComponentScheduleTask
                {
                    ResponsibleDepartment = "Electronics",
                    LastCompleteDate = DateTime.Now,
                    JobIntervalType = "Calendar based",
                }, DefaultNavigationContext.DesignContext()) { Calendar = 5, IsCalendarBased = true };
            }

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Notifies the owner before the base handler runs, so a parent view can react to every
        /// dirty-state change on this tab.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Runs three mutually exclusive checks, so at most one alert appears for the measurement
        /// points. In edit mode (IsCbmEdit) an empty point list passes the first check. The
        /// invalid-value check looks at every item, including deleted ones. Because of the
        /// &amp;&amp; short circuit, base.Validate runs only when these checks pass. If
        /// VibrationList is null, only the base validation applies.
        /// </summary>
        public override bool Validate()
        {
            bool valid = true;
            if (VibrationList != null)
            {
                if (!VibrationList.Any(x => !x.IsDeleted) && !IsCbmEdit)
                {
                    valid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "At least one measurement points should be added at some location.");
                }
                else if (VibrationList.Any(x => !x.IsValid))
                {
                    valid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Measurement points has some invalid values");
                }
                else if (VibrationList != null && VibrationList.Any(x => !x.IsDeleted))
                {
                    // Example: with two live locations where the second has no parameter ticked,
                    // valid turns false on the second item, the loop breaks and one alert names
                    // the rule.
                    foreach (var item in VibrationList.Where(x => !x.IsDeleted).ToList())
                    {
                        // Valid is true when at least one of the ten axis/parameter checkboxes of
                        // this location is ticked.
                        valid = !(!item.AxialDisp.IsParamterChecked && !item.AxialAcce.IsParamterChecked && !item.AxialVelocity.IsParamterChecked && !item.HorizontalDisp.IsParamterChecked && !item.HorizontalAcce.IsParamterChecked && !item.HorizontalVelocity.IsParamterChecked && !item.VerticalDisp.IsParamterChecked && !item.VerticalAcce.IsParamterChecked && !item.VerticalVelocity.IsParamterChecked && !item.RmsVelocity.IsParamterChecked);
                        if (!valid)
                        {
                            break;
                        }
                    }
                    if (!valid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "At least one measurement point should be selected for each location.");

                    }
                }
            }

            return valid && base.Validate();
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// A job with a PstId is treated as already saved, which turns on edit mode. A collection
        /// that the job already holds is reused, so points entered earlier survive when this view
        /// model is created again. That reused collection keeps whatever
        /// ParamterCheckedValueChanged callback it already had. Otherwise a new collection is
        /// created and stored back on the job.
        /// </summary>
        private void SetVibrationValues()
        {
            IsCbmEdit = _selectedJob != null && !string.IsNullOrWhiteSpace(_selectedJob.PstId);
            if (_selectedJob != null && _selectedJob.VibrationList != null && _selectedJob.VibrationList is VibrationParamterAddEditCollection)
            {
                VibrationList = _selectedJob.VibrationList as VibrationParamterAddEditCollection;
            }
            else if (_selectedJob != null)
            {

                VibrationList = new VibrationParamterAddEditCollection(NavigationContext, false) { ParamterCheckedValueChanged = RaiseExternalChanges };
                _selectedJob.VibrationList = VibrationList;
            }
        }

        /// <summary>
        /// Uses the job's ID as the token, so only messages sent for this job reach these handlers;
        /// AddImage and EditImage pass the same ID to the image editor navigation. The flag on the
        /// job stops a second registration for that job until UnregisterMessengers resets it.
        /// </summary>
        private void RegisterMessengers()
        {
            if (_selectedJob != null && !_selectedJob.IsMessengerRegistered)
            {
                // A string message carries a new image file path and is handled by
                // SetImageLocation.
                Messenger.Default.Register<string>(this, SelectedJob.ID, SetImageLocation);
                // An ImageSource message carries the edited image and is handled by SetImage.
                Messenger.Default.Register<ImageSource>(this, SelectedJob.ID, SetImage);
                _selectedJob.IsMessengerRegistered = true;

            }
        }

        /// <summary>
        /// A fresh cancellation token is created before any load starts. GetVibrationDetails runs
        /// synchronously first so that SelectedJob exists before the async calls dereference it.
        /// The dropdown and document tasks are started without awaiting and share the token.
        /// SetResponsibleDepartment and SetApprover therefore run as soon as the loads have
        /// started, not after they finish.
        /// </summary>
        private void OnInitialised()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            GetVibrationDetails();
            var selectedStandardValues = GetDropdownValues(cancelToken);
            var documents = GetDocuments(cancelToken);
            SelectedJob.SetResponsibleDepartment();
            SelectedJob.SetApprover();
        }

        /// <summary>
        /// Builds a new trigger collection each time it runs. The trigger view models receive
        /// SelectedJob.JobsList and CBMStandardList, so this runs from GetDropdownValues only after
        /// the job list and standard loads have been awaited.
        /// </summary>
        private void InitialiseValues()
        {
            CBMConditionalTriggers = new ConditionalJobAddEditViewModel(NavigationContext) { ConditionalValuesChanged = RaiseExternalChanges };
            if (_selectedJob != null)
            {
                if (SelectedJob.JobDescription != null)
                {
                    // Joins the guideline text and the description with a line break into one
                    // read-only text block.
                    OfficeJobDescription = SelectedJob.JobDescription.GuidelineText + Environment.NewLine + SelectedJob.JobDescription.Description;
                }

                // Detached again in CleanupObjects before the job is cleaned up.
                _selectedJob.ExternalChanges += RaiseExternalChanges;
                if (_selectedJob.Entity != null && _selectedJob.Entity.CBMConditionalTriggerJob != null && _selectedJob.Entity.CBMConditionalTriggerJob.Any(condition => !condition.IsDeleted))
                {
                    // Only triggers not flagged deleted are shown; deleted ones stay in the entity
                    // untouched.
                    CBMConditionalTriggers.AddRange(_selectedJob.Entity.CBMConditionalTriggerJob.Where(condition => !condition.IsDeleted).Select(condition => new CBMConditionalTriggerJobViewModel(condition, NavigationContext, SelectedJob.JobsList, SelectedJob.CBMStandardList, SelectedJob.PjbId, false)));
                }
                // A stored PttId restores the standard previously chosen for this job, together
                // with its threshold values.
                if (SelectedJob.Entity != null && !string.IsNullOrWhiteSpace(SelectedJob.Entity.PttId))
                {
                    SelectedJob.SetPreviousStandardId(SelectedJob.Entity.PttId);
                    var standardValues = SelectedJob.SetCBMStandardValues();
                }
            }
        }

        public async Task GetDocuments(CancellationToken cancelToken)
        {
            await SelectedJob.GetDocuments(cancelToken);
        }

        /// <summary>
        /// Loads the stored standard values, the job list and the threshold standards in parallel
        /// while the busy indicator is raised. Cancellation is swallowed, so InitialiseValues still
        /// runs afterwards. Any other exception leaves the method after RemoveIsBusy, and
        /// InitialiseValues is skipped.
        /// </summary>
        private async Task GetDropdownValues(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                await Task.WhenAll(SelectedJob.GetSelectedStandardValues(cancelToken), SelectedJob.GetJobList(cancelToken), GetStandards(SelectedJob.CbtId));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            InitialiseValues();

        }

        /// <summary>
        /// When no job was supplied, a job with a null entity is created for the current component,
        /// so the rest of the view model can always dereference SelectedJob.
        /// </summary>
        private void GetVibrationDetails()
        {

            if (SelectedJob == null)
            {
                SelectedJob = new ComponentScheduleTaskViewModel(null, NavigationContext, _componentId);
            }
            InitialiseMeasurementPoints();
        }

        /// <summary>
        /// For a saved job (PstId set), an existing list is cleared and rebuilt from the entity.
        /// For an unsaved job, the points already in memory are kept.
        /// </summary>
        private void InitialiseMeasurementPoints()
        {
            if (VibrationList == null)
            {
                VibrationList = new VibrationParamterAddEditCollection(NavigationContext, false) { ParamterCheckedValueChanged = RaiseExternalChanges };
            }
            else
            {
                if (SelectedJob != null && !string.IsNullOrWhiteSpace(SelectedJob.PstId))
                {
                    VibrationList.Clear();
                }
            }
            var paramterValueList = new List<List<CBMTaskParameterValue>>();
            if (SelectedJob != null && SelectedJob.Entity != null && SelectedJob.Entity.CBMTaskParameterValue != null && SelectedJob.Entity.CBMTaskParameterValue.Any())
            {
                paramterValueList = new List<List<CBMTaskParameterValue>>();
                // Each distinct (Section, SectionNumber) pair becomes one location. Example: three
                // stored values for (Motor, 1) and two for (Pump, 1) give two inner lists of 3 and
                // 2 entries, which SetVibrationList turns into two rows.
                var groupedTask = SelectedJob.Entity.CBMTaskParameterValue.ToList().GroupBy(x => new { x.Section, x.SectionNumber }).ToList();
                foreach (var group in groupedTask)
                {
                    paramterValueList.Add(group.ToList());
                }
                VibrationList.SetVibrationList(paramterValueList);
            }

        }

        /// <summary>
        /// Used as the change callback for the point collection, the trigger collection and the
        /// job. It refreshes the download command's availability before notifying the owner.
        /// </summary>
        private void RaiseExternalChanges()
        {
            RaiseCanDownloadImageChange();
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Copies the edited state into SelectedJob.Entity in three parts: threshold conditions
        /// from CBMStandardList, conditional triggers, and, for a new task only, measurement
        /// parameter values. Every threshold condition written here uses the RMS velocity parameter
        /// key as its CjpId.
        /// </summary>
        public void SetSave()
        {
            if (SelectedJob != null && SelectedJob.Entity != null)
            {
                if (SelectedJob.Entity.CBMTaskConditions == null)
                {
                    SelectedJob.Entity.CBMTaskConditions = new List<CBMTaskCondition>();
                }

                // When conditions already exist, each standard row with an entity and a
                // ConditionId updates the stored condition that matches on PstId, TcmId and
                // ConditionId. Any other row is treated as new and its entity is appended.
                if (SelectedJob.Entity.CBMTaskConditions != null && SelectedJob.Entity.CBMTaskConditions.Any())
                {
                    if (SelectedJob.CBMStandardList != null && SelectedJob.CBMStandardList.Any())
                    {

                        foreach (var item in SelectedJob.CBMStandardList)
                        {
                            if (item.Entity != null && !string.IsNullOrWhiteSpace(item.ConditionId))
                            {
                                var condition = SelectedJob.Entity.CBMTaskConditions.FirstOrDefault(x => x.PstId == SelectedJob.PstId && x.TcmId == item.TcmId && x.TtvId == item.ConditionId);
                                if (condition != null)
                                {
                                    condition.TtvId = item.ConditionId;
                                    condition.PstId = SelectedJob.PstId;
                                    // The "User Defined" entry appended in GetStandards maps to a
                                    // null PttId, so user-entered thresholds are stored without a
                                    // standard.
                                    condition.PttId = SelectedJob.SelectedStandardId == "User Defined" ? null : SelectedJob.SelectedStandardId;
                                    condition.FromValue = item.FormStandValue;
                                    condition.ToValue = item.ToStandValue;
                                    condition.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity);
                                    condition.IsDeleted = item.IsDeleted;
                                }
                            }
                            else
                            {
                                item.PttId = SelectedJob.SelectedStandardId == "User Defined" ? null : SelectedJob.SelectedStandardId;
                                item.PstId = SelectedJob.PstId;
                                item.FromValue = item.FormStandValue;
                                item.ToValue = item.ToStandValue;
                                item.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity);
                                SelectedJob.Entity.CBMTaskConditions.Add(item.Entity);
                            }

                        }
                    }
                }
                else
                {
                    // With no stored conditions, every standard row is prepared the same way and
                    // appended as a new condition.
                    if (SelectedJob.CBMStandardList != null && SelectedJob.CBMStandardList.Any())
                    {
                        foreach (var item in SelectedJob.CBMStandardList)
                        {
                            item.PttId = SelectedJob.SelectedStandardId == "User Defined" ? null : SelectedJob.SelectedStandardId;
                            item.PstId = SelectedJob.PstId;
                            item.FromValue = item.FormStandValue;
                            item.ToValue = item.ToStandValue;
                            item.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity);
                            SelectedJob.Entity.CBMTaskConditions.Add(item.Entity);
                        }
                    }
                }

                // Triggers with a CtjId update the stored trigger with the same CtjId, including
                // its deleted flag. Triggers without one are new: they are appended and the job is
                // marked dirty.
                if (CBMConditionalTriggers != null && CBMConditionalTriggers.Any())
                {
                    if (SelectedJob.Entity.CBMConditionalTriggerJob == null)
                    {
                        SelectedJob.Entity.CBMConditionalTriggerJob = new List<CBMConditionalTriggerJob>();
                    }
                    foreach (var item in CBMConditionalTriggers)
                    {
                        if (!string.IsNullOrWhiteSpace(item.CtjId))
                        {
                            var condition = SelectedJob.Entity.CBMConditionalTriggerJob.FirstOrDefault(x => x.CtjId == item.CtjId);
                            if (condition != null)
                            {
                                condition.TcmId = item.TcmId;
                                if (item.SelectedJob != null)
                                {
                                    condition.PstIdTrigger = item.SelectedJob.PstId;
                                }

                                condition.IsDeleted = item.IsDeleted;
                            }
                        }
                        else
                        {
                            SelectedJob.Entity.CBMConditionalTriggerJob.Add(item.Entity);
                            SelectedJob.AddIsDirty();
                        }
                    }
                }
                else if (CBMConditionalTriggers != null)
                {
                    if (SelectedJob.Entity.CBMConditionalTriggerJob != null && SelectedJob.Entity.CBMConditionalTriggerJob.Any())
                    {
                        SelectedJob.Entity.CBMConditionalTriggerJob.ForEach(x => x.IsDeleted = true);
                    }
                }

            }


            // Parameter values are rebuilt only for a new task; in edit mode the stored values
            // stay as loaded. The whole list is replaced, so rows deleted in the editor simply
            // drop out.
            if (!IsCbmEdit)
            {
                CBMTaskParameterValue parameter = null;

                if (VibrationList != null && VibrationList.Any())
                {
                    SelectedJob.Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
                    // Each live location yields one entry per ticked parameter. Example: location
                    // (Motor, 1) with AxialVelocity and RmsVelocity ticked adds two entries with
                    // those CjpIds, both with AcceptUserInput set.
                    foreach (var item in VibrationList.Where(x => !x.IsDeleted))
                    {
                        parameter = new CBMTaskParameterValue { Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false };

                        if (item.AxialAcce.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }

                        if (item.AxialDisp.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }

                        if (item.AxialVelocity.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }

                        if (item.HorizontalAcce.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }

                        if (item.HorizontalDisp.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }

                        if (item.HorizontalVelocity.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }

                        if (item.VerticalAcce.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }

                        if (item.VerticalDisp.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }

                        if (item.VerticalVelocity.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }
                        if (item.RmsVelocity.IsParamterChecked)
                        {
                            parameter = new CBMTaskParameterValue { CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity), Section = item.SectionName, SectionNumber = item.SectionNo, IsDeleted = false, AcceptUserInput = true };
                            SelectedJob.Entity.CBMTaskParameterValue.Add(parameter);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Fetches the threshold standards for the job class using the shared current cancellation
        /// token. On cancellation, standards stays null and VibrationStandards keeps its old value.
        /// Other exceptions propagate to the Task.WhenAll in GetDropdownValues.
        /// </summary>
        private async Task GetStandards(string jobClassId)
        {
            List<Lookup> standards = null;
            try
            {
                standards = await VMService.DataService.VesselServiceCoreAPI.GetCbmThresholdByTask(jobClassId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                
            }
            if (standards != null)
            {
                VibrationStandards = new SpecialisedObservableCollection<Lookup>(NavigationContext, standards);
                // The added entry's identifier is the value that SetSave compares against to store
                // a null PttId.
                VibrationStandards.Add(new Lookup { Description = "User Defined", Identifier = "User Defined" });
            }
        }


        /// <summary>
        /// Commands are created on first access. CleanupCommands nulls the fields, so a later
        /// access builds new instances.
        /// </summary>
        private RelayCommand _addImageCommand;
        public RelayCommand AddImageCommand
        {
            get
            {
                return _addImageCommand ?? (_addImageCommand = new RelayCommand(AddImage));
            }
        }

        RelayCommand _downloadImageCommand;
        public RelayCommand DownloadImageCommand
        {
            // The CanExecute predicate is re-queried through RaiseCanDownloadImageChange whenever
            // the image or job state changes.
            get { return _downloadImageCommand ?? (_downloadImageCommand = new RelayCommand(DownloadImage, CanDownloadImage)); }
        }

        RelayCommand _editImageCommand;
        public RelayCommand EditImageCommand
        {
            get
            {
                return _editImageCommand ?? (_editImageCommand = new RelayCommand(EditImage));
            }
        }

        /// <summary>
        /// Lets the user pick an image file, rejects unsupported, empty or long-named files, and
        /// opens the image editor for this job's ID. The result comes back through the messenger
        /// handlers.
        /// </summary>
        private void AddImage()
        {
            var dlg = new OpenFileDialog();
            dlg.Title = "Select an image.";
            dlg.Filter = "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png|All supported graphics (*.jpg;*.jpeg;*.png;*.gif)|*.jpg;*.jpeg;*.png;*.gif";
            if (dlg.ShowDialog() == true)
            {
                if (dlg.FileName != null)
                {
                    // The entries are stored as "*.ext" patterns, so the file's extension is
                    // lower-cased and prefixed with "*" before the comparison. Example:
                    // "Photo.PNG" becomes "*.png" and matches. A name without an extension becomes
                    // "*" and is rejected. The list also accepts .bmp, which no filter entry
                    // lists.
                    var validExtensions = new[]
                    {
                        "*.jpg", "*.jpeg", "*.png", "*.gif","*.bmp"
                    };

                    var fileExtension = Path.GetExtension(dlg.FileName);

                    if (validExtensions.Any(s => s.Equals("*" + fileExtension.ToLower())))
                    {
                        long fileSize = new FileInfo(dlg.FileName).Length;
                        if (fileSize == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Logo file size has to be greater than zero byte");
                        }
                        else if (Path.GetFileName(dlg.FileName).Length > 30)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Maximum logo file name length (with file extension) allowed is 30 characters.");
                        }
                        else
                        {
                            ImageSource vibrationImage = new BitmapImage(new Uri(dlg.FileName));
                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, vibrationImage, SelectedJob.ID, string.Empty, false);
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid file selected");
                    }
                   
                }
            }
        }

        /// <summary>
        /// Reopens the image editor with the job's current image under the same ID token, so the
        /// edited result arrives through SetImage and SetImageLocation.
        /// </summary>
        private void EditImage()
        {
            if (SelectedJob != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, SelectedJob.VibrationImage, SelectedJob.ID, string.Empty, false);
            }
        }

        /// <summary>
        /// Download needs both an image and a saved job (PstId set).
        /// </summary>
        private bool CanDownloadImage()
        {
            return SelectedJob != null && SelectedJob.VibrationImage != null && !string.IsNullOrWhiteSpace(SelectedJob.PstId);
        }

        /// <summary>
        /// Starts the download without awaiting it, so the command returns immediately.
        /// </summary>
        private void DownloadImage()
        {
            var x = ViewDocument();
        }

        /// <summary>
        /// Downloads only when the job has a PreviousImageEttId; otherwise documentPath stays null
        /// and nothing happens. The call replaces the shared current token that OnInitialised and
        /// GetStandards also use. A cancelled download leaves documentPath null, so nothing is
        /// shown. A downloaded file is opened with the program Windows associates with its type.
        /// </summary>
        async Task ViewDocument()
        {
            if (CanDownloadImage())
            {
                string documentPath = null;
                if (!string.IsNullOrWhiteSpace(SelectedJob.PreviousImageEttId))
                {
                    AddIsBusy();
                    var request = new CloudDocumentDownloadRequest();
                    request.Identifier = SelectedJob.PreviousImageEttId;
                    request.DocumentCategory = DocumentCategory.LINKED_DOCUMENT;
                    request.DocumentFileType = DocumentFileType.DATA_SERVICE_DOCUMENT;
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    CleanupProgess();
                    CreateProgress();
                    try
                    {
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, new ProgressIndicator(), cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (System.IO.File.Exists(documentPath))
                    {
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. File does not exist.");
                    }
                }

            }

        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so the indicator keeps no handler pointing
        /// back at this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Creates an indicator only when none exists, so the completion handler is subscribed at
        /// most once.
        /// </summary>
        private void CreateProgress()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Completion clears the indicator, so the next download starts with a fresh one.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        /// <summary>
        /// Messenger handler for an edited image. It stores the image on the job, refreshes whether
        /// download is possible and reports the change to the owner.
        /// </summary>
        private void SetImage(ImageSource image)
        {
            if (SelectedJob != null)
            {
                SelectedJob.VibrationImage = image;
            }
            RaiseCanDownloadImageChange();
            RaiseExternalChanges();
        }

        void RaiseCanDownloadImageChange()
        {
            if (DownloadImageCommand != null)
            {
                DownloadImageCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Messenger handler for a new image path. The file at the previous path is deleted before
        /// the new path is stored, so each replacement leaves only the latest image file on disk.
        /// </summary>
        private void SetImageLocation(string filePath)
        {
            if (!string.IsNullOrWhiteSpace(SelectedJob.ImagePath))
            {
                if (File.Exists(SelectedJob.ImagePath))
                {
                    File.Delete(SelectedJob.ImagePath);
                }
            }

            SelectedJob.ImagePath = filePath;
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// UnregisterMessengers must run first because it reads SelectedJob.ID, and CleanupObjects
        /// later sets the job to null. The progress handler is detached before the objects are
        /// released, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            UnregisterMessengers();
            CleanupProgess();
            CleanupObjects();
            CleanupActions();
            CleanupCommands();
            base.Cleanup();
        }

        /// <summary>
        /// Releases child view models and collections and drops the references. The job's
        /// ExternalChanges handler is detached before the job itself is cleaned up.
        /// </summary>
        private void CleanupObjects()
        {
            if (_conditionalTriggers != null)
            {
                _conditionalTriggers.Clear();
                _conditionalTriggers = null;
            }

            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Cleanup();
                _jobIntervalTypeList = null;
            }

            if (_conditionalTriggers != null)
            {
                _conditionalTriggers.Clear();
                _conditionalTriggers = null;
            }
            if (_selectedJob != null)
            {
                _selectedJob.ExternalChanges -= RaiseExternalChanges;
                _selectedJob.Cleanup();
                _selectedJob = null;
            }

            if (_cbmConditionalTriggers != null)
            {
                _cbmConditionalTriggers.Cleanup();
                _cbmConditionalTriggers = null;
            }
            if (_jobsList != null)
            {
                _jobsList.Cleanup();
                _jobsList = null;
            }
            if (_vibrationStandards != null)
            {
                _vibrationStandards.Clear();
                _vibrationStandards = null;
            }
            if (_vibrationList != null)
            {
                _vibrationList.Cleanup();
                _vibrationList = null;
            }
            if (_progress != null)
            {
                _progress = null;
            }
        }

        private void CleanupActions()
        {

            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
        }

        private void CleanupCommands()
        {
            _addImageCommand = null;
            _editImageCommand = null;
            _downloadImageCommand = null;

        }

        /// <summary>
        /// Uses the same token and handler pairs as RegisterMessengers. Resetting the flag allows a
        /// later view model for the same job to register again.
        /// </summary>
        private void UnregisterMessengers()
        {
            Messenger.Default.Unregister<ImageSource>(this, SelectedJob.ID, SetImage);
            Messenger.Default.Unregister<string>(this, SelectedJob.ID, SetImageLocation);
            SelectedJob.IsMessengerRegistered = false;
        }
        #endregion
    }
}
