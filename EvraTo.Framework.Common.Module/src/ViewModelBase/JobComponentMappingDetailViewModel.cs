/*
 * Wraps a JobComponentMappingDetail entity for editing a job's component mapping. It exposes the
 * entity's fields as change-notifying, dirty-tracking properties, and adds three child parts: an
 * interval editor, a rank lookup and a list of mapped components. The constructor that takes an
 * entity registers the validations and builds the child parts. Edits held in the child parts stay
 * there until SetSave copies interval values, component ids and criticality back onto the entity.
 * Cleanup releases the child parts before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using Unity;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobComponentMappingDetailViewModel : BaseEntityWrapper<JobComponentMappingDetail>
    {
        /// <summary>
        /// Does no initialisation at all: validations, intervals, mapped components and rank lookup
        /// stay null, so the members below that check for null simply do nothing on an instance
        /// built this way.
        /// </summary>
        public JobComponentMappingDetailViewModel()
        {
        }

        public JobComponentMappingDetailViewModel(JobComponentMappingDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Validations are registered first. The interval editor is then built from the
            // entity's JobIntervalTypeId. The rank lookup is seeded with the entity's
            // ResponsibleDepartmentId, so the entity has to be in place before this call.
            OnInitialised();
        }

        /// <summary>
        /// Raised whenever the interval editor reports an external change, by way of
        /// RaiseExternalChanges. Subscribers assign it directly, and Cleanup clears it.
        /// </summary>
        public Action ExternalChanges;
        #region Private Fields

        /// <summary>
        /// Backs CriticalityId. It is held apart from the entity and becomes Entity.Criticality
        /// only in SetSave.
        /// </summary>
        private string _criticalityId;
        private RankLookupControlViewModel _rankLookup;
        private ImportJobIntervalDetails _intervals;
        /// <summary>
        /// Kept in step with _mappedComponentsCount only through UpdateMappedComponentsCount.
        /// Assigning MappedComponents directly leaves the count as it was.
        /// </summary>
        private List<SearchJobMapComponentResponseViewModel> _mappedComponents;
        private int _mappedComponentsCount;
        private string _vesselName;

        #endregion Private Fields

        #region Commands

        private RelayCommand _viewComponentsCommand;

        public RelayCommand ViewComponentsCommand
        {
            get { return _viewComponentsCommand ?? (_viewComponentsCommand = new RelayCommand(ViewComponents)); }
        }

        #endregion Commands

        #region Validations

        /// <summary>
        /// Both validations always run. The interval call sits left of the &amp;&amp; so it is not
        /// short-circuited away, and base.Validate is evaluated before status. Errors therefore
        /// show for both parts, and the result is true only if both pass.
        /// </summary>
        public override bool Validate()
        {
            var status = true;

            if (_intervals != null)
            {
                status = _intervals.Validate() && status;
            }

            return base.Validate() && status;
        }

        #endregion Validations

        #region Protected Methods

        private void OnInitialised()
        {
            CreateValidations();
            InitialiseIntervals();
            InitialiseMappedComponents();
            InitialiseRankLookup();
        }

        void CreateValidations()
        {
            // Each rule returns an error message, or an empty string when the value passes. The
            // counter rules check against the interval editor, so they return nothing while
            // _intervals is null.
            AddPropertyValidation(() => ResponsibleDepartmentId, () => string.IsNullOrWhiteSpace(ResponsibleDepartmentId) ? "Responsible Department cannot be blank." : string.Empty);
            AddPropertyValidation(() => ResponsibleRankId, () => string.IsNullOrWhiteSpace(ResponsibleRankId) ? "Responsibility cannot be blank." : string.Empty);
            AddPropertyValidation(() => ResponsibleRank, () => string.IsNullOrWhiteSpace(ResponsibleRank) ? "Responsibility cannot be blank." : string.Empty);
            AddPropertyValidation(() => LastCompleteDate, () => !LastCompleteDate.HasValue ? "Last completed date cannot be blank." : string.Empty);
            // Fails while the count is zero. That is its state until MapComponents adds at least
            // one component, because the count is only recalculated by the map and remove methods.
            AddPropertyValidation(() => MappedComponentsCount, () => MappedComponentsCount <= 0 ? "Components should be mapped to the job." : string.Empty);
            AddPropertyValidation(() => LastEvents, () => _intervals != null ? ValidateLastCounter("events", LastEvents, _intervals.Events) : string.Empty);
            AddPropertyValidation(() => LastRevolutions, () => _intervals != null ? ValidateLastCounter("revolutions", LastRevolutions, _intervals.Revolutions) : string.Empty);
            // Running hours are checked against the interval's RunningHoursFrom value. Events and
            // revolutions are checked against their single interval values.
            AddPropertyValidation(() => LastRunningHours, () => _intervals != null ? ValidateLastCounter("hours", LastRunningHours, _intervals.RunningHoursFrom) : string.Empty);
        }

        /// <summary>
        /// Returns an error message or an empty string. For a counter-based interval (single or
        /// multiple), a last reading is needed only when that counter's interval is filled, and it
        /// must not be negative. For any other interval type, a last reading must be left blank.
        /// Example with a counter-based interval whose Events is 500: LastEvents null gives "Last
        /// events cannot be blank.", -1 gives the greater-than-zero message, and 0 passes because
        /// only values below zero are rejected. If Events is null, no reading is required.
        /// </summary>
        string ValidateLastCounter(string eventName, int? source, int? counterFilled)
        {
            if (_intervals != null && (_intervals.IsSingleCounterBasedInterval() || _intervals.IsMultipleCounterBasedInterval()))
            {
                if (counterFilled.HasValue)
                {
                    if (!source.HasValue)
                    {
                        return $"Last {eventName} cannot be blank.";
                    }
                    else
                    {
                        if (source.Value < 0)
                        {
                            return $"Last {eventName} should be greater than zero.";
                        }
                    }
                }
            }
            else
            {
                // This branch is reached either when _intervals is null or when the interval is
                // not counter-based. The null check lets a missing interval editor pass.
                if (_intervals != null && !_intervals.IsSingleCounterBasedInterval() && !_intervals.IsMultipleCounterBasedInterval()
                    && source.HasValue)
                {
                    return $"Last {eventName} should be blank.";
                }
            }

            return string.Empty;
        }

        string ValidateIntervals()
        {
            // Returns a message only when an interval editor exists and every one of its interval
            // values is empty.
            if (_intervals != null && _intervals.AreAllIntervalsEmpty())
            { return "Interval values cannot be blank."; }
            return string.Empty;
        }

        void InitialiseIntervals()
        {
            if (_intervals == null)
            {
                // The interval editor's ExternalChanges is bound to RaiseExternalChanges rather
                // than to the ExternalChanges field itself. That way a handler assigned to this
                // view model later still receives the interval editor's notifications.
                Intervals = new ImportJobIntervalDetails(NavigationContext, JobIntervalTypeId) { ExternalChanges = RaiseExternalChanges};
            }
        }

        void RaiseExternalChanges()
        {
            if(ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Interval edits are tracked by the interval editor and reach the entity only in SetSave.
        /// Checking IsDirty alone would miss a change made only to intervals.
        /// </summary>
        public bool CheckIsDirty()
        {
            return IsDirty || (_intervals != null && _intervals.IsDirty);
        }

        /// <summary>
        /// Must run before the entity is saved. It copies state held outside the entity back onto
        /// it: interval values and type, criticality and mapped component ids. It does nothing if
        /// there is no entity.
        /// </summary>
        public void SetSave()
        {
            if (Entity != null)
            {
                if (_intervals != null)
                {
                    Entity.TaskIntervalValues = _intervals.GetTaskIntervalValues();
                    Entity.JobIntervalTypeId = _intervals != null ? _intervals.IntervalTypeId : null;
                }

                // Criticality is derived from CriticalityId, not taken from the Criticality
                // property. This overwrites any value set through that property. A null or non-Yes
                // id gives false.
                Entity.Criticality = CriticalityId == EnumsHelper.GetKeyValue(YesNo.Yes);

                // When the list is empty or null, Entity.ComponentIds keeps whatever it held
                // before, rather than being cleared.
                if (_mappedComponents != null && _mappedComponents.Any())
                {
                    Entity.ComponentIds = _mappedComponents.Select(c => c.ComponentId).ToList();
                }
            }
        }

        /// <summary>
        /// Shows the components mapped to the job in the view-only components dialog.
        /// </summary>
        private void ViewComponents()
        {
            // Opens the dialog in view mode (IsUnmapDialog false). This view model itself is
            // passed under the "SelectedVessel" key so the dialog can read its mapped components.
            VMService.DialogService.ShowInContext("PlannedMaintenance", "ViewUnmapComponentsForJobsView", new Dictionary<string, object>
            {
                { "IsUnmapDialog", false },
                { "SelectedVessel", this }
            }, NavigationContext);
        }

        void InitialiseMappedComponents()
        {
            if (_mappedComponents == null)
            {
                // Goes through the property so that bindings get a change notification.
                // MappedComponentsCount stays at its default of zero.
                MappedComponents = new List<SearchJobMapComponentResponseViewModel>();
            }
        }

        /// <summary>
        /// Recounts the components mapped to the job.
        /// </summary>
        private void UpdateMappedComponentsCount()
        {
            // Treats a null list as zero components, which makes the mapping validation fail.
            MappedComponentsCount = _mappedComponents != null ? _mappedComponents.Count : 0;
        }

        /// <summary>
        /// Appends the given components without checking for duplicates, so adding the same
        /// component twice counts it twice. The count is recalculated even when nothing was added.
        /// </summary>
        public void MapComponents(List<SearchJobMapComponentResponseViewModel> components)
        {
            if (components != null && components.Any()
                && _mappedComponents != null)
            {
                _mappedComponents.AddRange(components);
            }

            UpdateMappedComponentsCount();
        }

        /// <summary>
        /// Removes the first matching element for each given component. Components not found in the
        /// list are ignored. The count is recalculated afterwards.
        /// </summary>
        public void RemoveMappedComponents(List<SearchJobMapComponentResponseViewModel> components)
        {
            if (components != null && components.Any()
                && _mappedComponents != null)
            {
                foreach (var c in components)
                {
                    _mappedComponents.Remove(c);
                }
            }

            UpdateMappedComponentsCount();
        }

        public void RemoveAllMappedComponents()
        {
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                // Removes only the entries with a non-blank ComponentId. Entries whose id is blank
                // stay in the list and are still counted.
                _mappedComponents.RemoveAll(c => !string.IsNullOrWhiteSpace(c.ComponentId));
            }

            UpdateMappedComponentsCount();
        }

        /// <summary>
        /// Returns null, not an empty list, when nothing is mapped. Callers must check for null.
        /// </summary>
        public List<string> GetMappedComponentIds()
        {
            if (_mappedComponents != null && _mappedComponents.Any())
            {
                return _mappedComponents.Select(c => c.ComponentId).ToList();
            }
            return null;
        }

        void InitialiseRankLookup()
        {
            if (_rankLookup == null)
            {
                // OnSelectedRankChanged is passed as the callback, so choosing a rank in the
                // lookup writes the rank fields onto this job. The department filter comes from
                // ResponsibleDepartmentId as it is at construction.
                RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged)
                {
                    DepartmentId = ResponsibleDepartmentId
                };
            }
        }

        /// <summary>
        /// Clears the rank responsible for the job.
        /// </summary>
        void ClearRank()
        {
            // All three rank fields are cleared together so they cannot refer to different ranks.
            // The entity's dirty flag is set only for fields that actually change.
            ResponsibleRank = null;
            ResponsibleRankId = null;
            ResponsibleRankShortCode = null;
        }

        /// <summary>
        /// Clears first so that deselecting (null, or an item without an entity) leaves the rank
        /// blank. The responsibility validations then report that blank rank.
        /// </summary>
        void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            ClearRank();

            if (selectedItem != null && selectedItem.Entity != null)
            {
                ResponsibleRank = selectedItem.Entity.RankDescription;
                ResponsibleRankId = selectedItem.Entity.RankId;
                ResponsibleRankShortCode = selectedItem.Entity.RankShortCode;
            }
        }

        /// <summary>
        /// Passes the values straight to the interval editor. When the editor is missing, as after
        /// Cleanup or with the parameterless constructor, the call does nothing. The values reach
        /// the entity only through SetSave.
        /// </summary>
        public void SetIntervals(int? calendarFrom, int? calendarTo, int? hoursFrom, int? hoursTo,
            int? events, int? revolutions, string calenderType)
        {
            if (_intervals != null)
            {
                _intervals.SetIntervals(calendarFrom, calendarTo, hoursFrom, hoursTo, events, revolutions, calenderType);
            }
        }

        void CleanupRankLookup()
        {
            if (_rankLookup != null)
            {
                // The lookup is cleaned up before the reference is dropped, so its own resources
                // are released first.
                _rankLookup.Cleanup();
                _rankLookup = null;
            }
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Child parts are cleaned up before they are nulled: interval editor, each mapped
        /// component, then the rank lookup. ExternalChanges is cleared so subscribers are no longer
        /// held, and base.Cleanup runs last. The members above that check for null do nothing after
        /// this.
        /// </summary>
        public override void Cleanup()
        {
            if (_intervals != null)
            {
                _intervals.Cleanup();
                _intervals = null;
            }

            if (_mappedComponents != null)
            {
                if (_mappedComponents.Any())
                {
                    _mappedComponents.ForEach(m => m.Cleanup());
                }

                _mappedComponents.Clear();
                _mappedComponents = null;
            }

            CleanupRankLookup();
            ExternalChanges = null;

            _viewComponentsCommand = null;

            base.Cleanup();
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Every entity-backed property below follows the same pattern. The setter does nothing
        /// when there is no entity. It writes and marks the entity dirty only when the value
        /// actually differs. It raises PropertyChanged even for an unchanged value, so bound views
        /// refresh either way.
        /// </summary>
        public string PjbId
        {
            get { return Entity?.PjbId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }

        public string JobName
        {
            get { return Entity?.JobName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string JobTypeName
        {
            get { return Entity?.JobTypeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeName, value))
                    {
                        Entity.JobTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeName);
                }
            }
        }

        public string JobIntervalTypeName
        {
            get { return Entity?.JobIntervalTypeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeName, value))
                    {
                        Entity.JobIntervalTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeName);
                }
            }
        }

        public string PgrId
        {
            get { return Entity?.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string JobClassId
        {
            get { return Entity?.JobClassId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobClassId, value))
                    {
                        Entity.JobClassId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobClassId);
                }
            }
        }

        public string JobScheduleId
        {
            get { return Entity?.JobScheduleId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobScheduleId, value))
                    {
                        Entity.JobScheduleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobScheduleId);
                }
            }
        }

        public string ScheduleBasedOnId
        {
            get { return Entity?.ScheduleBasedOnId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleBasedOnId, value))
                    {
                        Entity.ScheduleBasedOnId = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => ScheduleBasedOnId);
                }
            }
        }

        public string PjcId
        {
            get { return Entity?.PjcId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => PjcId);
                }
            }
        }

        /// <summary>
        /// Any value set here is replaced in SetSave by the value derived from CriticalityId.
        /// </summary>
        public bool? Criticality
        {
            get { return Entity?.Criticality; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Criticality, value))
                    {
                        Entity.Criticality = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => Criticality);
                }
            }
        }

        public bool? HSEAssessment
        {
            get { return Entity?.HSEAssessment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HSEAssessment, value))
                    {
                        Entity.HSEAssessment = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => HSEAssessment);
                }
            }
        }

        public bool? RequiredOfficeApproval
        {
            get { return Entity?.RequiredOfficeApproval; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequiredOfficeApproval, value))
                    {
                        Entity.RequiredOfficeApproval = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => RequiredOfficeApproval);
                }
            }
        }

        public bool? RequiredHODApproval
        {
            get { return Entity?.RequiredHODApproval; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequiredHODApproval, value))
                    {
                        Entity.RequiredHODApproval = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => RequiredHODApproval);
                }
            }
        }

        /// <summary>
        /// Changing this does not rebuild the interval editor, which was created with the type id
        /// seen at construction. SetSave writes the editor's IntervalTypeId back over this value.
        /// </summary>
        public string JobIntervalTypeId
        {
            get { return Entity?.JobIntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        /// <summary>
        /// Required by validation: a null date reports "Last completed date cannot be blank."
        /// </summary>
        public DateTime? LastCompleteDate
        {
            get { return Entity?.LastCompleteDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastCompleteDate, value))
                    {
                        Entity.LastCompleteDate = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => LastCompleteDate);
                }
            }
        }

        /// <summary>
        /// Required by validation. The rank lookup took this value at construction and is not
        /// updated by this setter.
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get { return Entity?.ResponsibleDepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddConditionalIsDirty();
                        // Called only when the department really changes, after the new value has
                        // been stored. This partial method hook does nothing unless another part
                        // of the class gives it a body.
                        OnResponsibleDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }

        public string ResponsibleDepartment
        {
            get { return Entity?.ResponsibleDepartment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleDepartment, value))
                    {
                        Entity.ResponsibleDepartment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartment);
                }
            }
        }

        /// <summary>
        /// Set together with ResponsibleRank and ResponsibleRankShortCode by OnSelectedRankChanged.
        /// Both the id and the description are required by validation.
        /// </summary>
        public string ResponsibleRankId
        {
            get { return Entity?.ResponsibleRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        public string ResponsibleRank
        {
            get { return Entity?.ResponsibleRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        public string ResponsibleRankShortCode
        {
            get { return Entity?.ResponsibleRankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        public string CbtId
        {
            get { return Entity?.CbtId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CbtId, value))
                    {
                        Entity.CbtId = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => CbtId);
                }
            }
        }

        public bool? IsJsaRequired
        {
            get { return Entity?.IsJsaRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsJsaRequired, value))
                    {
                        Entity.IsJsaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsJsaRequired);
                }
            }
        }

        public bool? IsJsaPermit
        {
            get { return Entity?.IsJsaPermit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsJsaPermit, value))
                    {
                        Entity.IsJsaPermit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsJsaPermit);
                }
            }
        }

        public ScheduleTaskExtraInfo ExtraInfo
        {
            get { return Entity?.ExtraInfo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExtraInfo, value))
                    {
                        Entity.ExtraInfo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExtraInfo);
                }
            }
        }

        public string MlaIndicationTypeId
        {
            get { return Entity?.MlaIndicationTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIndicationTypeId, value))
                    {
                        Entity.MlaIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIndicationTypeId);
                }
            }
        }

        /// <summary>
        /// Validated against the interval editor's RunningHoursFrom by ValidateLastCounter. It must
        /// be filled and non-negative when that interval is filled, and blank for intervals that
        /// are not counter-based.
        /// </summary>
        public int? LastRunningHours
        {
            get { return Entity?.LastRunningHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastRunningHours, value))
                    {
                        Entity.LastRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastRunningHours);
                }
            }
        }

        /// <summary>
        /// Validated against the interval editor's Revolutions value, under the same rules as
        /// LastRunningHours.
        /// </summary>
        public int? LastRevolutions
        {
            get { return Entity?.LastRevolutions; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastRevolutions, value))
                    {
                        Entity.LastRevolutions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastRevolutions);
                }
            }
        }

        /// <summary>
        /// Validated against the interval editor's Events value, under the same rules as
        /// LastRunningHours.
        /// </summary>
        public int? LastEvents
        {
            get { return Entity?.LastEvents; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastEvents, value))
                    {
                        Entity.LastEvents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastEvents);
                }
            }
        }

        #endregion Public Properties


        partial void OnResponsibleDepartmentIdChanged();

        /// <summary>
        /// A plain view-model value with no dirty tracking. It is compared with the Yes key in
        /// SetSave to produce Entity.Criticality.
        /// </summary>
        public string CriticalityId
        {
            get { return _criticalityId; }
            set
            {
                _criticalityId = value;
                RaisePropertyChanged(() => CriticalityId);
            }
        }

        /// <summary>
        /// Assigned in InitialiseRankLookup and cleared by CleanupRankLookup. Replacing it here
        /// does not clean up the previous lookup.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        /// <summary>
        /// Replacing the editor here does not rewire ExternalChanges, and it does not clean up the
        /// previous editor.
        /// </summary>
        public ImportJobIntervalDetails Intervals
        {
            get { return _intervals; }
            set
            {
                _intervals = value;
                RaisePropertyChanged(() => Intervals);
            }
        }

        /// <summary>
        /// Assigning a new list raises a notification for the list only. MappedComponentsCount is
        /// not recalculated until a map or remove method runs.
        /// </summary>
        public List<SearchJobMapComponentResponseViewModel> MappedComponents
        {
            get { return _mappedComponents; }
            set
            {
                _mappedComponents = value;
                RaisePropertyChanged(() => MappedComponents);
            }
        }

        /// <summary>
        /// Recalculated by UpdateMappedComponentsCount. It exists as its own property so the
        /// "Components should be mapped" validation and bindings see a notified value, because the
        /// list itself does not notify when items are added or removed.
        /// </summary>
        public int MappedComponentsCount
        {
            get { return _mappedComponentsCount; }
            set
            {
                _mappedComponentsCount = value;
                RaisePropertyChanged(() => MappedComponentsCount);
            }
        }

        private string _vesselNameValue;

        public string VesselName
        {
            get { return _vesselNameValue; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when the value
            // differs from the current one. This is unlike the other setters, which always raise
            // it.
            set { Set(() => VesselName, ref _vesselNameValue, value); }
        }
    }
}
