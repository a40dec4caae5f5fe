/*
 * Copies the job details tab's choices onto the shared job object before it is saved, and keeps
 * the entity's job interval records in step as the user edits calendar, counter and interval
 * values. SetSave syncs the recommended permits first, then copies the yes/no flags, description
 * and guideline links, then drops counter intervals that have no value. The change handlers set
 * _isStandardDescriptionChanged and _isGuidelineChanged, which SetSave reads later, so those edits
 * must happen before SetSave runs. Interval records come as an unsaved one (PjvId null) and a
 * stored one (PjvId set), and each handler updates the first match of each kind.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using JobScheduleMaintenanceType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobScheduleMaintenanceType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Methods

        /// <summary>
        /// Apart from the permit sync, nothing happens when SharedObject is null.
        /// </summary>
        public void SetSave()
        {
            // Runs before the SharedObject null check because it does its own check on
            // _sharedObject and its Entity and returns early if either is missing.
            SaveRecommendedPermitList();
            //save job

            if (SharedObject != null)
            { 
                // Each Is...Yes property is copied onto the field that gets stored, so
                // IsCriticalityYes true gives Criticality true.
                SharedObject.ScheduleBasedOnId = this.ScheduleBasedOnIdentifier;
                SharedObject.Criticality = SharedObject.IsCriticalityYes;
                SharedObject.HSEAssessment = SharedObject.IsHseAssessmentYes;
                SharedObject.RequiredHODApproval = SharedObject.IsHeadofDepartmentYes;
                SharedObject.RequiredOfficeApproval = SharedObject.IsOfficeApprovalRequiredYes;
                SharedObject.ToolsAndJigsRequired = SharedObject.IsToolsJigsRequiredYes;
                SharedObject.CertificationAndTrainingRequired = SharedObject.IsCertificationRequiredYes;
                // The schedule id is set to the Planned key on every save, whatever else was
                // chosen.
                SharedObject.JobScheduleId = JobScheduleMaintenanceType.Planned.GetKeyValue();
                SharedObject.PgrId = this._selectedSystemAreaId;
                SharedObject.GoThroughControlOfWork = SharedObject.GoThroughControlOfWork;

                // Created when missing so the Description, PjdId and PgtId assignments below have
                // an object to write to.
                if (SharedObject.JobDescription == null)
                {
                    SharedObject.JobDescription = new JobDescription();
                }
                // Only rounds jobs keep a round component title; for any other job it is cleared.
                if (!SharedObject.IsRoundsJob)
                {
                    SharedObject.RoundJobComponentTitle = null;
                }
                // Null or whitespace text is stored as an empty string, so "  " becomes "".
                SharedObject.JobDescription.Description = !string.IsNullOrWhiteSpace(this.StandardDescription) ? this.StandardDescription : string.Empty;
                // If the text was not edited, the selected job description's id is linked to both
                // the job and its description. If it was edited, the description's PjdId is
                // cleared so the typed text is not tied to that id.
                if (!_isStandardDescriptionChanged)
                {
                    if (_selectedJobDescription != null)
                    {
                        SharedObject.PjdId = _selectedJobDescription.JobDescriptionId;
                        if (SharedObject.JobDescription != null)
                        {
                            SharedObject.JobDescription.PjdId = _selectedJobDescription.JobDescriptionId;
                        }

                    }

                }
                else
                {
                    if (SharedObject.JobDescription != null)
                    {
                        SharedObject.JobDescription.PjdId = null;
                    }
                }
                // This runs after the description block, so a changed guideline template clears
                // PjdId even when the standard description was not edited. The template's id goes
                // into PgtId.
                if (_isGuidelineChanged && this.SelectedGuidelineTemplate != null)
                {
                    SharedObject.JobDescription.PgtId = this.SelectedGuidelineTemplate.Identifier;
                    if (SharedObject.JobDescription != null)
                    {
                        SharedObject.JobDescription.PjdId = null;
                    }
                    

                }
                //Update New Values
                if (SelectedJobIntervalType.AttributeId == ScheduleJobIntervalType.RunningHours.GetKeyValue() || SelectedJobIntervalType.AttributeId == ScheduleJobIntervalType.Revolution.GetKeyValue())
                {
                    // For each counter that has no value, the first unsaved record is removed from
                    // the list outright. The first stored record is instead flagged IsDeleted, so
                    // its removal can still be saved.
                    if (!RevolutionValue.HasValue)
                    {
                        var revolutionJobInterval1 = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Revolution.GetKeyValue() && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
                        if (revolutionJobInterval1 != null)
                        {
                            SharedObject.Entity.JobIntervalValue.Remove(revolutionJobInterval1);
                        }
                        var revolutionJobInterval = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Revolution.GetKeyValue() && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
                        if (revolutionJobInterval != null)
                        {
                            revolutionJobInterval.IsDeleted = true;
                        }
                    }
                    // Same removal for the Events counter when EventsValue is empty.
                    if (!EventsValue.HasValue)
                    {
                        var eventJobInterval1 = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
                        if (eventJobInterval1 != null)
                        {
                            SharedObject.Entity.JobIntervalValue.Remove(eventJobInterval1);
                        }
                        var eventJobInterval = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
                        if (eventJobInterval != null)
                        {
                            eventJobInterval.IsDeleted = true;
                        }
                    }
                    // Same removal for the RunningHours counter when RunningHoursValue is empty.
                    if (!RunningHoursValue.HasValue)
                    {
                        var runningHoursInterval1 = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
                        if (runningHoursInterval1 != null)
                        {
                            SharedObject.Entity.JobIntervalValue.Remove(runningHoursInterval1);
                        }
                        var runningHoursInterval = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
                        if (runningHoursInterval != null)
                        {
                            runningHoursInterval.IsDeleted = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// First adds or restores each selected permit, then flags every list entry that is not
        /// selected. Adding comes first so new entries already match a selection when the delete
        /// pass reaches them. Example: the list holds A and B and the selection is B and C. B is
        /// restored, C is added, and A is flagged deleted.
        /// </summary>
        private void SaveRecommendedPermitList()
        {
            if (this._sharedObject == null || this._sharedObject.Entity == null)
            {
                return;
            }
            // Creates the list when it is null, so UpdateSelectedPermit can search and add without
            // a null check.
            if (this.SharedObject.Entity.RecommendedPermitList == null)
            {
                this.SharedObject.Entity.RecommendedPermitList = new List<PPMJobParameterMap>();
            }
            // A null or empty selection adds nothing here. Which entries get flagged then depends
            // on DeletePermit.
            if (this._selectedPermits != null && this._selectedPermits.Any())
            {
                this._selectedPermits.ToList().ForEach(selectedPermit => UpdateSelectedPermit(selectedPermit));
            }
            if (this.SharedObject.Entity.RecommendedPermitList != null && this.SharedObject.Entity.RecommendedPermitList.Any())
            {
                this.SharedObject.Entity.RecommendedPermitList.ForEach(permit => DeletePermit(permit));
            }
        }

        /// <summary>
        /// Entries with no PermitId are never flagged. If _selectedPermits is null, nothing is
        /// flagged. If it is empty, every entry with a PermitId is flagged, because no selection
        /// matches.
        /// </summary>
        private void DeletePermit(PPMJobParameterMap permit)
        {
            if (permit == null || string.IsNullOrWhiteSpace(permit.PermitId))
            {
               return;
            }
            if (this._selectedPermits != null && !this._selectedPermits.Any(selectedPermit => selectedPermit.Identifier == permit.PermitId))
            {
               permit.Isdeleted = true;
            }

        }

        /// <summary>
        /// The new entry takes its JobId from Entity.PjbId. This relies on
        /// SaveRecommendedPermitList having created RecommendedPermitList before calling here.
        /// </summary>
        private void UpdateSelectedPermit(Lookup selectedPermit)
        {
            if (selectedPermit == null)
                return;
            // Adding only when the PermitId is absent stops a repeated save from creating
            // duplicate entries. A flagged entry that is selected again is matched here and has its
            // deleted flag cleared.
            this.SharedObject.Entity.RecommendedPermitList.Where(permit => permit.PermitId == selectedPermit.Identifier).ToList().ForEach(permit => permit.Isdeleted = false);
            if (!this.SharedObject.Entity.RecommendedPermitList.Any(permit => permit.PermitId == selectedPermit.Identifier))
                this.SharedObject.Entity.RecommendedPermitList.Add(new PPMJobParameterMap
                {
                    JobId = this.SharedObject.Entity.PjbId,
                    PermitId = selectedPermit.Identifier
                });
        }
        /// <summary>
        /// Hiding the field also clears its value and removes its validation, so a hidden field
        /// keeps no description.
        /// </summary>
        private void OnIsDecriptionOfEventVisibleChanged()
        {
            if (!IsDecriptionOfEventVisible)
            {
                DescriptionOfEvent = null;
                RemoveDecriptionOfEventValidation();
            }
        }

        /// <summary>
        /// Only a non-null value marks the description as edited. Setting it to null does not reset
        /// the flag here, so SetSave still treats earlier typing as an edit.
        /// </summary>
        private void OnStandardDescriptionChanged()
        {
            if (this.StandardDescription != null)
            {
                this._isStandardDescriptionChanged = true;
                this.AddIsDirty();
                RaiseValueChanged();

            }

        }
        /// <summary>
        /// The guideline description is fetched even when the template becomes null. The dirty
        /// state and the _isGuidelineChanged flag are set only for a real template.
        /// </summary>
        private void OnSelectedGuidelineTemplateChanged()
        {
            this.GetSelectedGuidelineDescription();
            if (_selectedGuidelineTemplate != null)
            {
                this.AddIsDirty();
                RaiseValueChanged();
                this._isGuidelineChanged = true;

            }
        }

          
        /// <summary>
        /// Returns an error text when the interval is above the unit's maximum, and an empty string
        /// otherwise. Month with Calendar 241 gives "Months should be between 1 to 240." and Week
        /// with 7 gives the weeks text. A null Calendar compares false and passes, and the lower
        /// bound is not checked here.
        /// </summary>
        public string GetMaxValidationForCalendar()
        {
            if (SelectedCalendar != null)
            {
                if ((SelectedCalendar.Identifier == CalendarIntervalTypes.Month.GetKeyValue()) && Calendar > 240)
                {
                    return string.Format("Months should be between {0} to {1}.", 1, 240);
                }
                else if ((SelectedCalendar.Identifier == CalendarIntervalTypes.Week.GetKeyValue()) && Calendar > 6)
                {
                    return string.Format("Weeks should be between {0} to {1}.", 1, 6);
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Clearing _isCalendarFirstTimeSelect records that the user has picked a calendar unit.
        /// The unit id is written into PjiId of the first unsaved and the first stored calendar
        /// record, and SelectedJobIntervalType is sent on the component mapping tab token.
        /// </summary>
        private void OnSelectedCalendarChanged()
        {
            _isCalendarFirstTimeSelect = false;
            if (this.SelectedCalendar != null)
            {
                var calendarJobInterval = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && string.IsNullOrWhiteSpace(x.PjvId) && !x.IsDeleted);
                if (calendarJobInterval != null)
                {
                    calendarJobInterval.PjiId = this.SelectedCalendar.Identifier;
                }
                var calendarJobInterval1 = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !string.IsNullOrWhiteSpace(x.PjvId) && !x.IsDeleted);
                if (calendarJobInterval1 != null)
                {
                    calendarJobInterval1.PjiId = this.SelectedCalendar.Identifier;
                }
                Messenger.Default.Send(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            }
            this.AddIsDirty();
            this.RaiseValueChanged();
            // Raised so bindings re-read Calendar, whose allowed maximum in
            // GetMaxValidationForCalendar depends on the unit just chosen.
            RaisePropertyChanged(() => Calendar);
        }


        /// <summary>
        /// Picking the Events counter shows the description-of-event field, and any other counter
        /// hides it. The counter id is written into the first unsaved and the first stored record
        /// that is not calendar based.
        /// </summary>
        private void OnSelectedCounterChanged()
        {
            _isCounterFirstTimeSelect = false;
            if (this.SelectedCounter != null)
            {
                this.IsDecriptionOfEventVisible = this.SelectedCounter.Identifier == CounterIntervalTypes.Events.GetKeyValue();
                var counterJobInterval = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
                if (counterJobInterval != null)
                {
                    counterJobInterval.PjiId = this.SelectedCounter.Identifier;
                }
                var counterJobInterval1 = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && x.PjvId != null && !x.IsDeleted).FirstOrDefault();
                if (counterJobInterval1 != null)
                {
                    counterJobInterval1.PjiId = this.SelectedCounter.Identifier;
                }
            }
            RaisePropertyChanged(() => Counter);
            this.AddIsDirty();
            this.RaiseValueChanged();
        }


        /// <summary>
        /// A null Counter leaves the records unchanged but still marks the tab dirty.
        /// </summary>
        private void OnCounterChanged()
        {
            var counterJobInterval = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
            if (counterJobInterval != null && this.Counter.HasValue)
            {
                counterJobInterval.IntervalValue = this.Counter.Value;
            }
            var counterJobInterval1 = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && x.PjvId != null && !x.IsDeleted).FirstOrDefault();
            if (counterJobInterval1 != null && this.Counter.HasValue)
            {
                counterJobInterval1.IntervalValue = this.Counter.Value;
            }

            this.AddIsDirty();
            this.RaiseValueChanged();
        }

        /// <summary>
        /// Writes the calendar interval into both calendar records when it has a value, then sends
        /// the interval type to the component mapping tab, as a unit change does.
        /// </summary>
        private void OnCalendarChanged()
        {
            var calendarJobInterval = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
            if (calendarJobInterval != null && this.Calendar.HasValue)
            {
                calendarJobInterval.IntervalValue = this.Calendar.Value;
            }
            var calendarJobInterval1 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && x.PjvId != null && !x.IsDeleted).FirstOrDefault();
            if (calendarJobInterval1 != null && this.Calendar.HasValue)
            {
                calendarJobInterval1.IntervalValue = this.Calendar.Value;
            }
            Messenger.Default.Send(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            this.AddIsDirty();
            this.RaiseValueChanged();
        }

        /// <summary>
        /// The running hours records are matched by their PjiId rather than by the calendar flag,
        /// so only RunningHours records take RunningHoursFromValue.
        /// </summary>
        private void OnRunningHoursFromValueChanged()
        {
            var runninghoursJobInterval = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
            if (runninghoursJobInterval != null && this.RunningHoursFromValue.HasValue)
            {
                runninghoursJobInterval.IntervalValue = this.RunningHoursFromValue.Value;
            }
            var runninghoursJobInterval1 = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
            if (runninghoursJobInterval1 != null && this.RunningHoursFromValue.HasValue)
            {
                runninghoursJobInterval1.IntervalValue = this.RunningHoursFromValue.Value;
            }

            this.AddIsDirty();
            this.RaiseValueChanged();
        }

        #endregion
    }
}
