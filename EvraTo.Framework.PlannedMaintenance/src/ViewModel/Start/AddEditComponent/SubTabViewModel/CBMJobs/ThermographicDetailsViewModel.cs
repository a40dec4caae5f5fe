/*
 * Backs the details view of a scheduled job: it wraps a schedule-task view model, loads that job's
 * dropdown lists and documents in the background, and keeps an editable collection of conditional
 * triggers in step with the job's entity. The runtime constructor prepares the job, and
 * OnInitialised then starts the dropdown load. When that load finishes, InitialiseValues builds
 * the trigger collection from the entity's non-deleted triggers, and image loading begins. Changes
 * from the job, the triggers and the dirty state are forwarded through the ExternalChanges action.
 * SetSave copies trigger edits back into the entity, and Cleanup unhooks handlers and releases the
 * child view models.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs
{
    public class ThermographicDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Hides the base member of the same name. Its listener is called from OnIsDirtyChanged,
        /// from the job's own ExternalChanges event and from the trigger collection's
        /// ConditionalValuesChanged callback.
        /// </summary>
        public new Action ExternalChanges;
        private string _vesselId;
        private string _componentId;
        #region Properties

        #region JobCode

        private bool _isJObCodeVisible;

        public bool IsJobCodeVisible
        {
            get { return _isJObCodeVisible; }
            set
            {
                Set(() => IsJobCodeVisible, ref _isJObCodeVisible, value);
            }
        }
        #endregion JobCode

        #region JobsList

        private SpecialisedObservableCollection<JobsToTriggerViewModel> _jobsList;
        public SpecialisedObservableCollection<JobsToTriggerViewModel> JobsList
        {
            get { return _jobsList; }
            set
            {
                Set(() => JobsList, ref _jobsList, value);
            }
        }
        #endregion JobsList

        #region OfficeJobDescription

        private string _officeJobDescription;
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set
            {
                Set(() => OfficeJobDescription, ref _officeJobDescription, value);
            }
        }

        #endregion OfficeJobDescription

        #region SelectedJob

        private ComponentScheduleTaskViewModel _selectedJob;

        public ComponentScheduleTaskViewModel SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                Set(() => SelectedJob, ref _selectedJob, value);
            }
        }

        #endregion SelectedJob

        #region IsUpdateScheduleTaskEnable

        private bool _isUpdateScheduleTaskEnable = false;

        public bool IsUpdateScheduleTaskEnable
        {
            get { return _isUpdateScheduleTaskEnable; }
            set
            {
                Set(() => IsUpdateScheduleTaskEnable, ref _isUpdateScheduleTaskEnable, value);
            }
        }

        #endregion IsUpdateScheduleTaskEnable

        #region DecriptionOfEvent
        private bool _isDecriptionOfEventVisible;

        public bool IsDecriptionOfEventVisible
        {
            get { return _isDecriptionOfEventVisible; }
            set
            {
                Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value);
            }
        }
        #endregion DecriptionOfEvent

        #region IsIntervalTypeEnable
        /// <summary>
        /// Starts true, unlike the other flags here, which start false.
        /// </summary>
        private bool _isIntervalTypeEnable = true;

        public bool IsIntervalTypeEnable
        {
            get { return _isIntervalTypeEnable; }
            set
            {
                Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value);
            }
        }
        #endregion IsIntervalTypeEnable

        #region Conditions

        private ConditionalJobAddEditViewModel _cbmConditionalTriggers;
        public ConditionalJobAddEditViewModel CBMConditionalTriggers
        {
            get { return _cbmConditionalTriggers; }
            set
            {
                Set(() => CBMConditionalTriggers, ref _cbmConditionalTriggers, value);
            }
        }
        #endregion Conditions

        #region CBMStandardList
        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
        {
            get { return _cBMStandardList; }
            set
            {
                Set(() => CBMStandardList, ref _cBMStandardList, value);
            }
        }
        #endregion CBMStandardList

        #region regionImagesProperties

        private DocumentDetailCollectionViewModel _images;
        public DocumentDetailCollectionViewModel Images
        {
            get { return _images; }
            set
            {
                Set(() => Images, ref _images, value);
            }
        }
        #endregion regionImagesProperties

        #region IsInviewMode
        private bool _isInViewMode;

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        #endregion IsInviewMode
        #endregion Properties

        #region Constructor
        /// <summary>
        /// A null selectedJob is accepted and replaced by a new job in OnInitialised, but only a
        /// job passed in here gets SetIntervalValues and SetScheduleTaskExtraInfo.
        /// </summary>
        public ThermographicDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, ComponentScheduleTaskViewModel selectedJob, string vesselId, string componentId)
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
            OnInitialised();

        }
        #endregion Constructor
        /// <summary>
        /// Designer constructor. Outside design mode it sets nothing and starts no loading, so
        /// SelectedJob stays null and SetSave does nothing.
        /// </summary>
        public ThermographicDetailsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                OfficeJobDescription = "*********This is office job description";
                JobsList = new SpecialisedObservableCollection<JobsToTriggerViewModel>()
               {

                new JobsToTriggerViewModel(new JobsToTrigger(){ ConditionColor = "#FF4500", ConditionDescription="Unsatisfactory", JobClassShortCode = "CBM", JobName="Thermographic",IntervalName="M",IntervalValue=3},EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                new JobsToTriggerViewModel(new JobsToTrigger(){ ConditionColor = "#00A86B", ConditionDescription="Good", JobClassShortCode = "CBM", JobName="Test",IntervalName="W",IntervalValue=2},EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
               };
                SelectedJob = new ComponentScheduleTaskViewModel(new ComponentScheduleTask()
                {
                    ResponsibleDepartment = "Electronics",
                    LastCompleteDate = DateTime.Now,
                    JobIntervalType = "Calendar based"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                { Calendar = 5, IsCalendarBased = true };
            }
        }


        /// <summary>
        /// Listeners are told about the dirty-state change before the base class handles it.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }

            base.OnIsDirtyChanged();
        }

        private void OnInitialised()
        {
            ReleaseCurrentCancelationToken();
            // The same token goes to the dropdown load and, through it, to the image load.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // The task is not awaited, so the constructor returns while the dropdowns are still
            // loading, and the rest of this method runs in the meantime.
            // Makes sure a job object exists, so the dropdown load and the department and approver
            // calls below have a target.
            GetThermographicDetails();
            var getDropdownsTask = GetDropdownValues(cancelToken);
            // Because the load above is not awaited, department and approver are set on the job
            // while its lists may still be loading.
            SelectedJob.SetResponsibleDepartment();
            SelectedJob.SetApprover();
        }

        /// <summary>
        /// Called only after the dropdown load ends. It builds a fresh trigger collection each
        /// time, so triggers are read from the entity at that point and not earlier.
        /// </summary>
        private void InitialiseValues()
        {
            CBMConditionalTriggers = new ConditionalJobAddEditViewModel(NavigationContext)
            {
                ConditionalValuesChanged = () => RaiseExternalChanges()
            };

            if (_selectedJob != null)
            {
                if (SelectedJob.JobDescription != null)
                {
                    // For example, guideline "Check" and description "Scan" give "Check", a line
                    // break, then "Scan". If JobDescription is null, the property keeps its
                    // earlier value.
                    OfficeJobDescription = SelectedJob.JobDescription.GuidelineText +Environment.NewLine+SelectedJob.JobDescription.Description;
                }

                // Removed again in CleanupObjects, which must unhook it before the job is cleaned
                // up.
                _selectedJob.ExternalChanges += RaiseExternalChanges;
                // Only triggers not flagged as deleted are shown. Each is wrapped with the job's
                // own jobs list, standards list and PjbId.
                if (SelectedJob.Entity != null && SelectedJob.Entity.CBMConditionalTriggerJob != null && SelectedJob.Entity.CBMConditionalTriggerJob.Any(x => !x.IsDeleted))
                {
                    CBMConditionalTriggers.AddRange(SelectedJob.Entity.CBMConditionalTriggerJob.Where(x => !x.IsDeleted).Select(condition => new CBMConditionalTriggerJobViewModel(condition, NavigationContext, SelectedJob.JobsList, SelectedJob.CBMStandardList, SelectedJob.PjbId, false)));
                }
            }
        }

        #region GetThermographicDetails
        /// <summary>
        /// Ensures SelectedJob is non-null before the loads that dereference it. Going through the
        /// property raises a change notification.
        /// </summary>
        private void GetThermographicDetails()
        {
            if (SelectedJob == null)
            {
                SelectedJob = new ComponentScheduleTaskViewModel(NavigationContext);
            }
        }
        #endregion GetThermographicDetails

        #region GetDropdownValues
        /// <summary>
        /// Marks the view busy for the whole load and always clears that mark in finally, even when
        /// the load fails.
        /// </summary>
        private async Task GetDropdownValues(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                // Both requests run in parallel. A cancellation is swallowed, so control falls
                // through to InitialiseValues.
                await Task.WhenAll(SelectedJob.GetSelectedStandardValues(cancelToken), SelectedJob.GetJobList(cancelToken));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after both loads, or after a cancelled load. Any other exception leaves the
            // method at the finally block, so neither this nor the image load runs, and the
            // exception stays on the task that OnInitialised does not await.
            InitialiseValues();            
            // Not awaited. The images load after the triggers are built, and this method returns
            // at once.
            var getImagesTask = GetReportedImages(cancelToken);
        }
        #endregion GetDropdownValues
        #region GetReportedImages
        /// <summary>
        /// Only forwards to the job's document load with the shared token.
        /// </summary>
        private async Task GetReportedImages(CancellationToken cancelToken)
        {
            await SelectedJob.GetDocuments(cancelToken);
        }
        #endregion GetReportedImages
        /// <summary>
        /// Shared handler for the job and for trigger changes. It does nothing when no listener is
        /// set.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        /// <summary>
        /// Merges the trigger collection into the entity's trigger list. For example, with entity
        /// triggers A and B and a view holding edited A plus one new item, A gets the new values,
        /// the new item's entity is appended, and B is left unchanged. If the collection is still
        /// null, for instance before the dropdown load has finished, nothing changes.
        /// </summary>
        public void SetSave()
        {
            if (CBMConditionalTriggers != null && CBMConditionalTriggers.Any())
            {
                if (SelectedJob != null && SelectedJob.Entity != null)
                {
                    if (SelectedJob.Entity.CBMConditionalTriggerJob == null)
                    {
                        // A new list is created only when there is something to add or update.
                        SelectedJob.Entity.CBMConditionalTriggerJob = new System.Collections.Generic.List<CBMConditionalTriggerJob>();
                    }
                    foreach (var item in CBMConditionalTriggers)
                    {
                        // A non-blank CtjId marks a trigger that already exists in the entity
                        // list. It is matched by that id, and if no match is found the item is
                        // skipped without error. A blank id marks a new trigger, whose entity
                        // object is added as is.
                        if (!string.IsNullOrWhiteSpace(item.CtjId))
                        {
                            var toUpdate = SelectedJob.Entity.CBMConditionalTriggerJob.FirstOrDefault(x => x.CtjId == item.CtjId);
                            if (toUpdate != null)
                            {
                                // Only the condition, the triggered job and the deleted flag are
                                // copied. Other fields on the existing entity keep their values.
                                toUpdate.TcmId = item.TcmId;

                                if (item != null && item.SelectedJob != null)
                                {
                                    toUpdate.PstIdTrigger = item.SelectedJob.PstId;
                                }
                                toUpdate.IsDeleted = item.IsDeleted;
                            }
                        }
                        else
                        {
                            SelectedJob.Entity.CBMConditionalTriggerJob.Add(item.Entity);
                        }
                    }
                }
            }
            else if (CBMConditionalTriggers != null)
            {
                if (SelectedJob != null && SelectedJob.Entity != null && SelectedJob.Entity.CBMConditionalTriggerJob != null && SelectedJob.Entity.CBMConditionalTriggerJob.Any())
                {
                    // An empty collection means every trigger was removed. The entity triggers are
                    // flagged deleted rather than taken out of the list.
                    SelectedJob.Entity.CBMConditionalTriggerJob.ForEach(x => x.IsDeleted = true);
                }
            }
        }
        /// <summary>
        /// Child objects are released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            base.Cleanup();
        }

        private void CleanupObjects()
        {
            #region CBMJobsList
            // The list is emptied before the reference is dropped, so any view still bound to it
            // sees no items.
            if (_jobsList != null)
            {
                _jobsList.Clear();
                _jobsList = null;
            }
            #endregion CBMJobsList
            #region CBMJob
            if (_selectedJob != null)
            {
                // Unhooked before cleanup so that the job can no longer call back into this view
                // model.
                _selectedJob.ExternalChanges -= RaiseExternalChanges;
                _selectedJob.Cleanup();
                _selectedJob = null;
            }
            #endregion CBMJob
            #region Images
            // The handler is detached before the collection is cleaned up and dropped.
            if (_images != null)
            {
                _images.OnDocumentCollectionChanged -= RaiseExternalChanges;
                _images.Cleanup();
                _images = null;
            }
            #endregion Images
            #region Conditions
            // The trigger view model is cleaned up here, so its callback to RaiseExternalChanges
            // stops with it.
            if (_cbmConditionalTriggers != null)
            {
                _cbmConditionalTriggers.Cleanup();
                _cbmConditionalTriggers = null;
            }
            #endregion
            #region CBMStandardList
            if (_cBMStandardList != null)
            {
                _cBMStandardList.Cleanup();
                _cBMStandardList = null;
            }
            #endregion CBMStandardList
        }
    }

}
