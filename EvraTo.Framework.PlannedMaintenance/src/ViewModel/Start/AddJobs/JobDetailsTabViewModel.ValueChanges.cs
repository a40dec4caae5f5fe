/*
 * These handlers keep the job details tab in step with the shared job entity. They copy the
 * revolution count, the events count and the event description into matching non-deleted
 * JobIntervalValue entries. They also switch the layout scope names when events are set, load a
 * copied standard description, restore selections from SharedObject and enable or lock the
 * interval controls. Each editing handler ends with RaiseValueChanged, which calls AddIsDirty and
 * then notifies ValueChanged subscribers.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Method
        /// <summary>
        /// Up to two Revolution entries get the value: the first non-deleted one with a null PjvId
        /// and the first with a non-null PjvId. Later matches in either group stay unchanged. A
        /// null RevolutionValue writes nothing but still raises the change.
        /// </summary>
        private void OnRevolutionValueChanged()
        {

            var jobIntervalType0 = SharedObject.Entity.JobIntervalValue
                .Where(x => x.PjiId == CounterIntervalTypes.Revolution.GetKeyValue() && !x.IsDeleted && x.PjvId == null)
                .FirstOrDefault();
            if (jobIntervalType0 != null)
                if (RevolutionValue != null)
                    jobIntervalType0.IntervalValue = RevolutionValue.Value;
            var jobIntervalType1 = SharedObject.Entity.JobIntervalValue
                .Where(x => x.PjiId == CounterIntervalTypes.Revolution.GetKeyValue() && !x.IsDeleted && x.PjvId != null)
                .FirstOrDefault();

            if (jobIntervalType1 != null)
                if (RevolutionValue != null)
                    jobIntervalType1.IntervalValue = RevolutionValue.Value;
            RaiseValueChanged();
        }
        private void OnEventsValueChanged()
        {
            // Null, zero or negative all count as no events. For example, EventsValue 3 shows the
            // description field and uses the event-description scope name for both sizes, while 0
            // hides it.
            if (EventsValue == null || EventsValue.Value <= 0)
            {
                IsDecriptionOfEventVisible = false;
                CalendarSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
            }
            else
            {
                IsDecriptionOfEventVisible = true;
                CalendarSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
            }

            // Only null is skipped when writing the interval, so an EventsValue of 0 hides the
            // description yet still stores 0 in the matching entries.
            var jobIntervalType0 = SharedObject.Entity.JobIntervalValue
                .Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && x.PjvId == null && !x.IsDeleted)
                .FirstOrDefault();
            if (jobIntervalType0 != null)
                if (EventsValue != null)
                    jobIntervalType0.IntervalValue = EventsValue.Value;

            var jobIntervalType1 = SharedObject.Entity.JobIntervalValue
                .Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && x.PjvId != null && !x.IsDeleted)
                .FirstOrDefault();
            if (jobIntervalType1 != null)
                if (EventsValue != null)
                    jobIntervalType1.IntervalValue = EventsValue.Value;
            RaiseValueChanged();
        }

        /// <summary>
        /// A blank or whitespace description is never written, so clearing the text leaves the
        /// earlier description on both entries even though a change is still raised.
        /// </summary>
        private void OnDescriptionEventsValueChanged()
        {
            var jobIntervalType0 = SharedObject.Entity.JobIntervalValue
              .Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && x.PjvId == null && !x.IsDeleted)
            .FirstOrDefault();
            if (jobIntervalType0 != null)
                if (!string.IsNullOrWhiteSpace(DescriptionOfEvent))
                    jobIntervalType0.EventDescription = DescriptionOfEvent;

            var jobIntervalType1 = SharedObject.Entity.JobIntervalValue
                .Where(x => x.PjiId == CounterIntervalTypes.Events.GetKeyValue() && x.PjvId != null && !x.IsDeleted)
            .FirstOrDefault();
            if (jobIntervalType1 != null)
                if (!string.IsNullOrWhiteSpace(DescriptionOfEvent))
                    jobIntervalType1.EventDescription = DescriptionOfEvent;
            RaiseValueChanged();
        }

        /// <summary>
        /// A null selection is ignored entirely: the stored selection, the text and the dirty state
        /// stay as they were.
        /// </summary>
        private void SetCopiedStandardDescription(JobDescriptionResponseViewModel selectedJobDescription)
        {
            if (selectedJobDescription != null)
            {
                _selectedJobDescription = selectedJobDescription;
                // Newlines become "<br/>" so the description renders as markup; the "\n" pass must
                // come first, since swapping the order would leave no difference here but
                // replacing "\r" later keeps "\r\n" pairs as "&nbsp;<br/>".
                StandardDescription = selectedJobDescription.JobDescription.Replace("\n", "<br/>");
                StandardDescription = StandardDescription.Replace("\r", "&nbsp;");
                // If no template has a matching identifier, the selection becomes null.
                SelectedGuidelineTemplate = GuidelineTemplateList
                    .Where(x => x.Identifier == selectedJobDescription.JobGuidelineTemplateId).FirstOrDefault();
                _isStandardDescriptionChanged = false;
                RaiseValueChanged();
            }
        }

        private void NavigateSystemArea()
        {
            // In edit mode the shared object's PgrId is passed as the area; otherwise the area
            // picked earlier in _selectedSystemAreaId is used.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateSystemAreaTree(this.NavigationContext,
               _vesselId, ID, IsInEdit ? SharedObject.PgrId : _selectedSystemAreaId, false, "", "", false);
        }

        private bool CanNavigateSystemArea()
        {
            return IsInEditMode;
        }

        private void NavigateCopyDescription()
        {
        }

        private bool CanCopDescription()
        {
            return IsInEditMode;
        }



        /// <summary>
        /// Nothing happens when SharedObject is null. The interval type is restored only from a
        /// non-blank id and a non-empty list, and the guideline template only when both PjbId and
        /// JobDescription are set.
        /// </summary>
        private void SetJobDetails()
        {
            if (SharedObject != null)
            {
            
                if (!string.IsNullOrWhiteSpace(SharedObject.JobIntervalTypeId))
                {
                    if (JobIntervalTypeList != null && JobIntervalTypeList.Any())
                    {
                        // Writing the backing field and then raising PropertyChanged by hand
                        // bypasses the SelectedJobIntervalType setter.
                        // SetCopiedStandardDescription instead goes through the property.
                        _selectedJobIntervalType = JobIntervalTypeList
                             .Where(x => x.AttributeId == SharedObject.JobIntervalTypeId).FirstOrDefault();
                        RaisePropertyChanged(() => SelectedJobIntervalType);
                    }
                }

                if (SharedObject.PjbId != null && SharedObject.JobDescription != null)
                {
                    _selectedGuidelineTemplate = GuidelineTemplateList
                        .Where(x => x.Identifier == SharedObject.JobDescription.PgtId).FirstOrDefault();
                    RaisePropertyChanged(() => SelectedGuidelineTemplate);
                    // This runs after the template is stored, so it works from the restored
                    // selection.
                    GetSelectedGuidelineDescription();
                }
            }
        }

        private void SetJobType(string jobTypeId)
        {
            this._jobTypeId = jobTypeId;
        }

        /// <summary>
        /// True means no components are mapped. The interval type switch then follows the security
        /// key's Permission, and both dropdowns follow CanUpdateInvervalValues. False records
        /// mapped components and locks all three controls.
        /// </summary>
        private void CheckIntervalTypes(bool result)
        {
            if (result)
            {
                this._isAnyComponentsMapped = false;
                this.IsIntervalTypeEnable = VMService.ModuleService
                    .GetSecurityKey("PlannedMaintenance", "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0").Permission;
                this.IsCounterDropDownEnable = this.CanUpdateInvervalValues;
                this.IsCalendarDropDownEnable = this.CanUpdateInvervalValues;
            }
            else
            {
                this._isAnyComponentsMapped = true;
                this.IsIntervalTypeEnable = false;
                this.IsCounterDropDownEnable = false;
                this.IsCalendarDropDownEnable = false;
            }
        }

        /// <summary>
        /// Subscribing is optional: when ValueChanged has no handlers, only AddIsDirty runs.
        /// </summary>
        private void RaiseValueChanged()
        {
            AddIsDirty();
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// A lambda such as x =&gt; x.Name yields "Name". Value-type members are boxed to object,
        /// so their body is a conversion, and the member is read from its operand. A body that is
        /// neither throws InvalidCastException. A conversion of a non-member expression fails on
        /// the null body.
        /// </summary>
        public static string PropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            MemberExpression body = expression.Body as MemberExpression;
            if (body == null)
                body = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            return body.Member.Name;
        }
        #endregion
    }
}
