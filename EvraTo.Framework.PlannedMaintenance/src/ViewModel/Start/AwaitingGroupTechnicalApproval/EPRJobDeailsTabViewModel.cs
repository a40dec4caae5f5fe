/*
 * Drives the job details tab of a maintenance edit request by wrapping a child
 * EditWorkOrderRequestViewModel and supplying it with lookup lists. The constructor builds the
 * child from the shared request and points the shared object's change callback at this tab. It
 * then starts loading job types, interval types and calendar and counter lists without awaiting
 * them, and registers its validation rules. When the load finishes, the lists are filtered, handed
 * to the child, and the child's components are set from the shared entity. Edits in the child, the
 * shared object, the review action or the comments mark the tab dirty and are forwarded through
 * ExternalChanges. SetSave writes the child's entity and change statuses back into the shared
 * entity, and Cleanup releases every list, the child and the shared object.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
    using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

    public class EPRJobDeailsTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Invoked after this tab marks itself dirty so the owner can react to edits here or in the
        /// child; set to null by Cleanup.
        /// </summary>
        public Action ExternalChanges;

        private EditWorkOrderRequestViewModel _jobDetails;
        private PMSRequestViewModel _sharedObject;
        private List<Lookup> _actionReviewList;
        private Lookup _selectedActionReview;
        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private string _comments;
        /// <summary>
        /// Written directly by the SelectedActionReview setter rather than through
        /// IsCommentMandatory, so that setter raises the change notification itself.
        /// </summary>
        private bool _isCommentMandatory;
       
        /// <summary>
        /// Holds only the interval kinds accepted by IsRequiredIntervalType, sorted by SortOrder.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

        #endregion

        #region Parameters

        public EditWorkOrderRequestViewModel JobDetails
        {
            get
            {
                return _jobDetails;
            }

            set
            {
                Set(() => JobDetails, ref _jobDetails, value);
            }
        }

        public PMSRequestViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }

            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get
            {
                return _jobTypeList;
            }

            set
            {
                Set(() => JobTypeList, ref _jobTypeList, value);
            }
        }

        public List<Lookup> CalendarBasedList
        {
            get
            {
                return _calendarBasedList;
            }

            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }

        public List<Lookup> CounterBasedList
        {
            get
            {
                return _counterBasedList;
            }

            set
            {
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get
            {
                return _jobIntervalTypeList;
            }

            set
            {
                Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
            }
        }

        public List<Lookup> ActionReviewList
        {
            get
            {
                return _actionReviewList;
            }

            set
            {
                Set(() => ActionReviewList, ref _actionReviewList, value);
            }
        }

        public Lookup SelectedActionReview
        {
            get
            {
                return _selectedActionReview;
            }

            set
            {
                // The dirty marking and the comment rule update run only when Set returns true.
                if (Set(() => SelectedActionReview, ref _selectedActionReview, value))
                {
                    MakeTabDirty();
                    // Choosing Reject makes comments mandatory and any other action clears that;
                    // setting null leaves the previous flag unchanged.
                    if (SelectedActionReview != null)
                    {
                        this._isCommentMandatory = SelectedActionReview.Identifier == EnumsHelper.GetKeyValue(EditJobReviewAction.Reject);
                        RaisePropertyChanged(() => IsCommentMandatory);
                        // Comments is re-announced because its validation rule depends on
                        // IsCommentMandatory.
                        RaisePropertyChanged(() => Comments);
                    }
                }
            }
        }

        public string Comments
        {
            get
            {
                return _comments;
            }

            set
            {
                if (Set(() => Comments, ref _comments, value))
                {
                    MakeTabDirty();
                }
            }
        }

        public bool IsCommentMandatory
        {
            get
            {
                return _isCommentMandatory;
            }

            set
            {
                Set(() => IsCommentMandatory, ref _isCommentMandatory, value);
            }
        }

        #endregion

        public EPRJobDeailsTabViewModel(INavigationContext navigationContext, PMSRequestViewModel sharedObject)
            : base(navigationContext, "JOB DETAILS", true, true)
        {
            this.SharedObject = sharedObject;
            // Runs after SharedObject is assigned because ExtractJobDetails and the callback
            // hookup both read it.
            OnInitialised();
        }

        private void AddValidation()
        {
            // Fails only when comments are mandatory and blank; for example, Reject with "  "
            // gives the error, while any other action with an empty comment passes.
            AddPropertyValidation(() => Comments, () =>
            {
                return (IsCommentMandatory && string.IsNullOrWhiteSpace(Comments) ? "Comments cannot be blank." : string.Empty);
            });

            AddPropertyValidation(() => SelectedActionReview, () =>
            {
                return (SelectedActionReview == null ? "Please select a action for approved job details." : string.Empty);
            });
        }

        /// <summary>
        /// The child is validated first, and the tab is valid only if both this tab's rules and the
        /// child pass; without a child, only this tab's rules count.
        /// </summary>
        public override bool Validate()
        {
            var childValidate = true;
            if (_jobDetails != null)
            {
                childValidate = _jobDetails.Validate();
            }

            IsTabValid = base.Validate() & childValidate;
            return IsTabValid;
        }

        private void OnInitialised()
        {
            // The child must exist before GetDetailsAsync starts, because that method fills in the
            // child's lists once they load.
            ExtractJobDetails();

            if (SharedObject != null)
            {
                // This assignment replaces any handler already on the shared object, so
                // shared-object changes mark only the tab that assigned last.
                SharedObject.ExternalChanges = MakeTabDirty;
            }


            // The load is started and not awaited, so the constructor returns before any lookup
            // arrives, and validation is registered in the meantime.
            Task init = GetDetailsAsync();
            AddValidation();
        }



        /// <summary>
        /// Job types are filtered before they reach the child, and all four lists are assigned
        /// before SetProcessRequestDetails so the child has them when it applies the request
        /// details.
        /// </summary>
        private async Task GetDetailsAsync()
        {
            await GetDropDowns();

            RemoveCbmFromJobTypes();
            RemoveCertificateFromJobTypes();

            if (_jobDetails != null)
            {
                _jobDetails.CalendarBasedList = CalendarBasedList;
                _jobDetails.JobIntervalTypeList = JobIntervalTypeList;
                _jobDetails.CounterBasedList = CounterBasedList;
                _jobDetails.JobTypeList = JobTypeList;
                _jobDetails.SetProcessRequestDetails();

                // Components are set on the child only when the shared object carries an entity;
                // otherwise the child keeps whatever it already has.
                if (_sharedObject != null && _sharedObject.Entity != null)
                {
                    _jobDetails.SetOtherComponents(_sharedObject.Entity.OtherMappedComponents);

                    _jobDetails.SetDefaultComponent(_sharedObject.Entity.SourceId);
                }
            }
        }

        /// <summary>
        /// The four lookups share one cancellation token and run concurrently; the action list
        /// needs no service call, so it is built after they all complete.
        /// </summary>
        private async Task GetDropDowns()
        {
            var token = GetCurrentCancellationToken();

            await Task.WhenAll(
                              GetJobTypes(token),
                              GetJobIntervalTypeList(token),
                              GetCounterBasedList(token),
                              GetCalendarBasedList(token)
                              );

            GetActionDropDown();

        }
        private void GetActionDropDown()
        {
            List<EditJobReviewAction> values = new List<EditJobReviewAction>();
            // Produces one Lookup per EditJobReviewAction value, using its description and key
            // value; entries are appended to any existing list without removing duplicates.
            values = EnumsHelper.GetValues<EditJobReviewAction>().ToList();

            if (values.Any())
            {
                if(ActionReviewList == null)
                {
                    ActionReviewList = new List<Lookup>();
                }
                
                values.ForEach((reviewAction => {
                    ActionReviewList.Add(new Lookup()
                    {
                        Description = reviewAction.GetDescription(),
                        Identifier = reviewAction.GetKeyValue()
                    });
                }));
            }
        }

        /// <summary>
        /// Each loader follows the same pattern: it raises the busy count, always lowers it in
        /// finally, and swallows cancellation. It replaces the public list only when the result is
        /// non-empty, so a cancelled or empty call keeps the previous value, which is null at
        /// first.
        /// </summary>
        private async Task GetJobTypes(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> jobTypeList = new List<Lookup>();
            try
            {
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.PlannedMaintenance, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobTypeList != null && jobTypeList.Any())
            {
                JobTypeList = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobTypeList);
            }
        }

        /// <summary>
        /// The child is seeded from the shared EditRequest when one exists, otherwise it starts
        /// blank; in both cases its edits mark this tab dirty.
        /// </summary>
        private void ExtractJobDetails()
        {
            if (_sharedObject != null && _sharedObject.EditRequest != null)
            {
                JobDetails = new EditWorkOrderRequestViewModel(_sharedObject.EditRequest, NavigationContext)
                {
                    ExternalChanges = MakeTabDirty
                };
            }
            else
            {
                JobDetails = new EditWorkOrderRequestViewModel(NavigationContext)
                {
                    ExternalChanges = MakeTabDirty
                };
            }
        }

        /// <summary>
        /// The call with true supplies the calendar-based list and the one with false the
        /// counter-based list; each stores a copy of the returned list.
        /// </summary>
        private async Task GetCalendarBasedList(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> calenderBasedList = null;
            try
            {
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (calenderBasedList != null && calenderBasedList.Any())
            {
                CalendarBasedList = new List<Lookup>(calenderBasedList);
            }
        }

        private async Task GetCounterBasedList(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> counterBasedList = null;
            try
            {
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (counterBasedList != null && counterBasedList.Any())
            {
                CounterBasedList = new List<Lookup>(counterBasedList);
            }
        }

        /// <summary>
        /// Only the Interval attribute code is requested, and the results are filtered again by
        /// that code before the kind check.
        /// </summary>
        private async Task GetJobIntervalTypeList(CancellationToken token)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> jobAttributeList = null;
            var lookupCodes = new List<JobAttributeEnum>();
            lookupCodes.Add(JobAttributeEnum.Interval);
            try
            {
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobAttributeList != null && jobAttributeList.Any())
            {
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);

                foreach (var intervalType in jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.Interval.GetKeyValue())).OrderBy(x => x.SortOrder).ToList())
                {
                    if (IsRequiredIntervalType(intervalType))
                    {
                        JobIntervalTypeList.Add(intervalType);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the four listed interval kinds; since every condition is joined by OR, the inner
        /// parentheses do not change the result.
        /// </summary>
        private bool IsRequiredIntervalType(MaintenanceAttributeLookup intervalType)
        {
            return (intervalType.AttributeId == ScheduleJobIntervalType.SpecificDay.GetKeyValue()
                                    || intervalType.AttributeId == ScheduleJobIntervalType.SpecificWeek.GetKeyValue()
                                    || intervalType.AttributeId == ScheduleJobIntervalType.SpecificYear.GetKeyValue())
                                    || intervalType.AttributeId == ScheduleJobIntervalType.Miscellaneous.GetKeyValue();
        }

        /// <summary>
        /// Removes only the first condition-monitoring entry and does nothing if job types never
        /// loaded.
        /// </summary>
        private void RemoveCbmFromJobTypes()
        {
            // JobType is fully qualified because two JobType enums are in scope, one from the
            // static import and one from the Vessel namespace.
            if (_jobTypeList != null && _jobTypeList.Any(type => type.Identifier == EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType.ConditionMonitoringTask.GetKeyValue()))
            {
                var item = _jobTypeList.FirstOrDefault(type => type.Identifier == EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType.ConditionMonitoringTask.GetKeyValue());
                _jobTypeList.Remove(item);
            }
        }

        private void RemoveCertificateFromJobTypes()
        {
            if (_jobTypeList != null && _jobTypeList.Any(type => type.Identifier == EvraTo.DataServices.Shared.Enumerations.Vessel.JobType.Certificates.GetKeyValue()))
            {
                var item = _jobTypeList.FirstOrDefault(type => type.Identifier == EvraTo.DataServices.Shared.Enumerations.Vessel.JobType.Certificates.GetKeyValue());
                _jobTypeList.Remove(item);
            }
        }

        /// <summary>
        /// Every change source routes here, so the dirty flag and the ExternalChanges forward
        /// always happen together.
        /// </summary>
        private void MakeTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// The child finalises its entity first. Each change status is then set to Edited when the
        /// matching CanUpdate flag is true and to null otherwise. For example, only a name change
        /// gives JobNameChangedStatus Edited and leaves the interval and type statuses null.
        /// </summary>
        public void SetSave()
        {
            if (_jobDetails != null)
            {
                _jobDetails.SetSave();
                if (_jobDetails.Entity != null)
                {

                    _jobDetails.IntervalChangedStatus = _jobDetails.CanUpdateInterval ? PMSRequestStatus.Edited.GetKeyValue() : null;

                    _jobDetails.JobNameChangedStatus = _jobDetails.CanUpdateName ? PMSRequestStatus.Edited.GetKeyValue() : null;

                    _jobDetails.JobTypeChangedStatus = _jobDetails.CanUpdateType ? PMSRequestStatus.Edited.GetKeyValue() : null;
                }
            }

            if (_sharedObject != null && _sharedObject.Entity != null && _jobDetails != null)
            {
                // The edit request is copied only when the shared object has an Entity.
                _sharedObject.Entity.EditRequest = _jobDetails.Entity;
            }
        }

        /// <summary>
        /// This tab also calls Cleanup on the shared object it received. Lists are cleared before
        /// being released, and the child is cleaned up last, before the base.
        /// </summary>
        public override void Cleanup()
        {
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }

            if(_selectedActionReview != null)
            {
                _selectedActionReview = null;
            }

            if(_actionReviewList != null)
            {
                _actionReviewList.Clear();
                _actionReviewList = null;
            }

            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Clear();
                _jobIntervalTypeList = null;
            }

            if (_counterBasedList != null)
            {
                _counterBasedList.Clear();
                _counterBasedList = null;
            }

            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }

            if (_jobTypeList != null)
            {
                _jobTypeList.Clear();
                _jobTypeList = null;
            }

            if (_jobDetails != null)
            {
                _jobDetails.Cleanup();
                _jobDetails = null;
            }

            base.Cleanup();
        }
    }
}
