/*
 * Helpers for the job-details wizard step that move values between the shared job entity and this
 * step's selections. Edits to the event description are written onto the event-type interval
 * entries. A chosen standard description is converted for the editor, and a copy-description
 * dialog can be opened. The interval type, schedule and guideline template selections are restored
 * from the shared object. Most helpers finish by marking the step dirty and raising a value
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public partial class CommonJobDetailsStepViewModel : Patterns.Wizard.WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        #region External Function

        /// <summary>
        /// Copies DescriptionOfEvent onto at most two active event-type interval entries: the first
        /// one without a PjvId and the first one with a PjvId. A blank description leaves both
        /// entries untouched, but the step is still marked dirty and a change is raised.
        /// </summary>
        private void OnDescriptionEventsValueChanged()
        {
            var counterInterval = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)
            && x.PjvId == null && !x.IsDeleted).FirstOrDefault();

            if (counterInterval != null && !string.IsNullOrWhiteSpace(DescriptionOfEvent))
            {
                counterInterval.EventDescription = DescriptionOfEvent;
            }

            var calendarInterval = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)
            && x.PjvId != null && !x.IsDeleted).FirstOrDefault();

            if (calendarInterval != null && !string.IsNullOrWhiteSpace(DescriptionOfEvent))
            {
                calendarInterval.EventDescription = DescriptionOfEvent;
            }
            AddIsDirty();
            RaiseValueChanged();
        }

        private void SetCopiedStandardDescription(GenericJobDescriptionResponseViewModel selectedJobDescription)
        {
            // A null selection changes nothing and raises nothing.
            if (selectedJobDescription != null)
            {
                _selectedJobDescription = selectedJobDescription;
                // Line breaks become HTML markup for the description editor: "\n" becomes "<br/>"
                // first, then any leftover "\r" becomes "&nbsp;", so "a\r\nb" turns into
                // "a&nbsp;<br/>b".
                StandardDescription = selectedJobDescription.JobDescription.Replace("\n", "<br/>");
                StandardDescription = StandardDescription.Replace("\r", "&nbsp;");
                // FirstOrDefault leaves the template null when no template identifier matches the
                // description's template id.
                SelectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == selectedJobDescription.JobGuidelineTemplateId).FirstOrDefault();
                // Cleared only after both properties are assigned, so the flag reads false once a
                // copy completes.
                _isStandardDescriptionChanged = false;
                AddIsDirty();
                RaiseValueChanged();
            }
        }

        private void NavigateCopyDescription()
        {
            // The job id list key is passed as null; only the parent id and the job type identify
            // the request.
            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "JobTypeId", _jobTypeId },
                { "JobIdListKey" , null}
            };

            VMService.ModuleNavigationService.MarineMaintenance.NavigateGenericCopyDescriptionDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Writes the backing fields directly and then raises PropertyChanged, so the public
        /// setters' logic is not run. If a list is null or empty, the previous selection is kept
        /// rather than cleared.
        /// </summary>
        private void SetJobDetails()
        {
            if (SharedObject != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.JobIntervalTypeId))
                {
                    if (JobIntervalTypeList != null && JobIntervalTypeList.Any())
                    {
                        // Becomes null when no entry's AttributeId matches the shared interval
                        // type id.
                        _selectedJobIntervalType = JobIntervalTypeList.Where(x => x.AttributeId == SharedObject.JobIntervalTypeId).FirstOrDefault();
                        RaisePropertyChanged(() => SelectedJobIntervalType);
                    }
                }
                if (!string.IsNullOrWhiteSpace(SharedObject.ScheduleBasedOnId))
                {
                    if (_scheduleList != null && _scheduleList.Any())
                    {
                        _selectedSchedule = _scheduleList.FirstOrDefault(s => s.AttributeId == SharedObject.ScheduleBasedOnId);
                        RaisePropertyChanged(() => this.SelectedSchedule);
                    }
                }
                // The template is restored only when the entity has both a PjbId and a job
                // description. Its description is then fetched for the restored template.
                if (SharedObject.PjbId != null && SharedObject.JobDescription != null)
                {
                    _selectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == SharedObject.JobDescription.PgtId).FirstOrDefault();
                    RaisePropertyChanged(() => SelectedGuidelineTemplate);
                    GetSelectedGuidelineDescription();
                }
            }
        }

        /// <summary>
        /// A true result means no components are mapped, so SetIntervalTypeEnablity decides whether
        /// the interval type is enabled. A false result disables it outright. The counter and
        /// calendar dropdowns are disabled in either case.
        /// </summary>
        private void CheckIntervalTypes(bool result)
        {
            if (result)
            {
                _isAnyComponentsMapped = false;
                SetIntervalTypeEnablity();
            }
            else
            {
                _isAnyComponentsMapped = true;
                IsIntervalTypeEnable = false;
            }
            IsCounterDropDownEnable = false;
            IsCalendarDropDownEnable = false;
        }

        #endregion
    }
}
