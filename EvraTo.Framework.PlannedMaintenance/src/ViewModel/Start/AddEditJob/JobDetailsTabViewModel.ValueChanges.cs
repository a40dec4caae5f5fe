/*
 * Copies values edited on the job details tab into the interval records of the shared job entity,
 * and also holds dialog navigation and selection helpers. Each counter or event handler looks at
 * the records of one interval type. It takes the first non-deleted record whose PjvId is null and
 * the first whose PjvId is set, writes the new value onto whichever exist, then marks the tab
 * dirty and raises ValueChanged. These handlers read SharedObject.Entity, so it must be set before
 * any value change fires. The other helpers restore the interval type and guideline template from
 * SharedObject and set which inputs are enabled.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Private Methods

        /// <summary>
        /// The record with a null PjvId and the record with a PjvId are looked up separately, and
        /// only the first match of each is written, so any later non-deleted duplicates keep their
        /// old value. If neither record exists, the tab is still marked dirty.
        /// </summary>
        private void OnRunningHoursToValueChanged()
        {
            var jobIntervals = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
            if (jobIntervals != null)
            {
                // Only ToIntervalValue is written here; IntervalValue for the same records is set
                // by OnRunningHoursValueChanged.
                jobIntervals.ToIntervalValue = RunningHoursToValue;
            }

            var jobIntervalVessels = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
            if (jobIntervalVessels != null)
            {
                jobIntervalVessels.ToIntervalValue = RunningHoursToValue;
            }

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnRunningHoursValueChanged()
        {
            var jobIntervals = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
            if (jobIntervals != null)
            {
                jobIntervals.IntervalValue = RunningHoursValue;
            }

            var jobIntervalVessels = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
            if (jobIntervalVessels != null)
            {
                jobIntervalVessels.IntervalValue = RunningHoursValue;
            }

            AddIsDirty();
            RaiseValueChanged();
        }

        /// <summary>
        /// Same two-record update as the running-hours handlers, applied to the Revolution interval
        /// type.
        /// </summary>
        private void OnRevolutionValueChanged()
        {
            var jobIntervals = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Revolution.GetKeyValue() && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
            if (jobIntervals != null)
            {
                jobIntervals.IntervalValue = RevolutionValue;
            }
            var jobIntervalVessels = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Revolution.GetKeyValue() && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
            if (jobIntervalVessels != null)
            {
                jobIntervalVessels.IntervalValue = RevolutionValue;
            }

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnEventsValueChanged()
        {
            // A null, zero or negative EventsValue hides the event description. For example, 3
            // shows it and switches both scope names to the event-description scope, while 0 keeps
            // the shared calendar and counter scope.
            IsDecriptionOfEventVisible = (EventsValue.HasValue && EventsValue.Value > 0);

            if (!IsDecriptionOfEventVisible)
            {
                CalendarSharedScopeSizeName = EvraTo.Framework.PlannedMaintenance.Constant.CalendarAndMultipleCounterSharedScopeName;
                CalendarAndMultipleCounterSharedScopeSizeName = EvraTo.Framework.PlannedMaintenance.Constant.CalendarAndMultipleCounterSharedScopeName;
            }
            else
            {
                CalendarSharedScopeSizeName = EvraTo.Framework.PlannedMaintenance.Constant.CalendarWithEventDescriptionSharedScopeName;
                CalendarAndMultipleCounterSharedScopeSizeName = EvraTo.Framework.PlannedMaintenance.Constant.CalendarWithEventDescriptionSharedScopeName;
            }

            // The Events records are written whether or not the description is visible, so a null
            // EventsValue is stored on them as null.
            var jobIntervals = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
            if (jobIntervals != null)
            {
                jobIntervals.IntervalValue = EventsValue;
            }
            var jobIntervalVessels = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && x.PjvId != null && !x.IsDeleted).FirstOrDefault();
            if (jobIntervalVessels != null)
            {
                jobIntervalVessels.IntervalValue = EventsValue;
            }

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnDescriptionEventsValueChanged()
        {
            var jobIntervals = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
            // A blank or whitespace-only description is not written, so clearing the text leaves
            // the earlier EventDescription on the records even though the tab is marked dirty.
            if (jobIntervals != null && !string.IsNullOrWhiteSpace(DescriptionOfEvent))
            {
                jobIntervals.EventDescription = DescriptionOfEvent;
            }

            var jobIntervalVessels = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && x.PjvId != null && !x.IsDeleted).FirstOrDefault();

            if (jobIntervalVessels != null && !string.IsNullOrWhiteSpace(DescriptionOfEvent))
            {
                jobIntervalVessels.EventDescription = DescriptionOfEvent;
            }

            AddIsDirty();
            RaiseValueChanged();
        }

        /// <summary>
        /// A null selection returns at once, without changing any state or marking the tab dirty.
        /// </summary>
        private void SetCopiedStandardDescription(JobDescriptionResponseViewModel selectedJobDescription)
        {
            if (selectedJobDescription != null)
            {
                _selectedJobDescription = selectedJobDescription;
                StandardDescription = selectedJobDescription.JobDescription;
                // The prefix check is case-sensitive. Text that does not begin with "<!DOCTYPE
                // html" is converted by SharedFunctions.GetJobDescriptionInHtmlFormat, and text
                // that already begins that way is kept as is.
                if (!string.IsNullOrWhiteSpace(StandardDescription) && !StandardDescription.StartsWith("<!DOCTYPE html"))
                    StandardDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(StandardDescription);
                // If no template has a matching Identifier, SelectedGuidelineTemplate becomes
                // null.
                SelectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == selectedJobDescription.JobGuidelineTemplateId).FirstOrDefault();
                // Reset only after StandardDescription has been assigned, so the flag is false
                // once the copied text is in place.
                _isStandardDescriptionChanged = false;
                AddIsDirty();
                RaiseValueChanged();
            }
        }

        private void NavigateSystemArea()
        {
            // In edit mode the saved SharedObject.PgrId is passed as the current area; otherwise
            // the locally held _selectedSystemAreaId is passed.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateSystemAreaTreeDialog(
            NavigationContext,
            _selectedVessel,
            ID,
            IsInEdit ? SharedObject.PgrId : _selectedSystemAreaId);
        }

        /// <summary>
        /// Both Can methods return false in view mode, which blocks the system-area and
        /// copy-description dialogs.
        /// </summary>
        private bool CanNavigateSystemArea() => _isInViewMode == false;

        private void NavigateCopyDescription()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCopyDescriptionDialog(NavigationContext, _vesselId, ID, _jobTypeId);
        }

        private bool CanCopDescription() => _isInViewMode == false;

        private void SetJobDetails()
        {
            if (SharedObject != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.JobIntervalTypeId))
                {
                    if (JobIntervalTypeList != null && JobIntervalTypeList.Any())
                    {
                        // The backing field is set and the notification raised by hand, so the
                        // SelectedJobIntervalType setter does not run. If no AttributeId matches,
                        // the selection becomes null.
                        _selectedJobIntervalType = JobIntervalTypeList.Where(x => x.AttributeId == SharedObject.JobIntervalTypeId).FirstOrDefault();
                        RaisePropertyChanged(() => SelectedJobIntervalType);
                    }
                }
                // The template is restored only when both PjbId and JobDescription are present.
                // GuidelineTemplateList must already be loaded at that point, because it is
                // queried without a check.
                if (SharedObject.PjbId != null && SharedObject.JobDescription != null)
                {
                    _selectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == SharedObject.JobDescription.PgtId).FirstOrDefault();
                    RaisePropertyChanged(() => SelectedGuidelineTemplate);
                    GetSelectedGuidelineDescription();
                }
            }
        }

        private void SetJobType(string jobTypeId)
        {
            _jobTypeId = jobTypeId;
        }

        /// <summary>
        /// A true result means no components are mapped, and SetIntervalTypeEnablity then decides.
        /// A false result means components are mapped, and the interval type stays editable only
        /// while none is selected.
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
                IsIntervalTypeEnable = SelectedJobIntervalType != null ? false : true;
            }

            // Both dropdowns need CanUpdateInvervalValues and must not be in view mode, whichever
            // branch ran above.
            IsCounterDropDownEnable = CanUpdateInvervalValues && !_isInViewMode;
            IsCalendarDropDownEnable = CanUpdateInvervalValues && !_isInViewMode;
        }

        /// <summary>
        /// With no subscribers this does nothing.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged.Invoke();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the member name from a lambda. For example, x =&gt; x.Name gives "Name". A
        /// value-type member such as x =&gt; x.Id is boxed to object, which wraps it in a Convert
        /// UnaryExpression, so the operand is unwrapped to still give "Id". Any other expression
        /// shape throws, either an InvalidCastException or a NullReferenceException.
        /// </summary>
        public static string PropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            var body = expression.Body as System.Linq.Expressions.MemberExpression;

            if (body == null)
            {
                body = ((System.Linq.Expressions.UnaryExpression)expression.Body).Operand as System.Linq.Expressions.MemberExpression;
            }

            return body.Member.Name;

        }

        #endregion
    }
}
