/*
 * Keeps the validation rules, control enable flags and initial values for the job details tab of
 * the add/edit job screen. Rules live in the shared ValidationRules map, keyed by property name,
 * and each rule returns an error message or an empty string when the value is valid. Counter,
 * multi-counter and calendar-range rules are added and removed as the chosen interval type
 * changes. OnInitialised runs the setup in a fixed order: permissions first, then messenger
 * registration, base rules, the description, and the drop-down state that reads those permissions.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using CommonEnums = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using GlobalEnums = EvraTo.DataServices.Shared.Enumerations;
using PlannedMaintenanceEnums = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// </summary>
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Validation

        /// <summary>
        /// Removing a rule does not refresh the view, so change notifications are raised afterwards
        /// to make bound controls ask again and drop stale counter error messages.
        /// </summary>
        private void RemoveValidationsForCounter()
        {
            string propertyName = PropertyName<JobDetailsTabViewModel>(x => x.Counter);
            if (this.ValidationRules.ContainsKey(propertyName))
            {
                this.ValidationRules.Remove(propertyName);
            }

            string secondPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCounter);
            if (this.ValidationRules.ContainsKey(secondPropertyName))
            {
                this.ValidationRules.Remove(secondPropertyName);
            }

            RaisePropertyChanged(() => Counter);
            RaisePropertyChanged(() => SelectedCounter);
        }

        /// <summary>
        /// Each rule is added only when its property has no rule yet, so calling this again keeps
        /// one rule per property.
        /// </summary>
        private void CreateValidations()
        {
            if (!this.ValidationRules.ContainsKey(PropertyName<JobDetailsTabViewModel>(x => x.SelectedGuidelineTemplate)))
            {
                this.AddPropertyValidation(() => SelectedGuidelineTemplate, () => SelectedGuidelineTemplate == null ? "Guidelines option cannot be blank." : string.Empty);
            }

            if (!ValidationRules.ContainsKey(PropertyName<JobDetailsTabViewModel>(x => x.ScheduleBasedOnIdentifier)))
            {
                AddPropertyValidation(() => ScheduleBasedOnIdentifier, () => string.IsNullOrWhiteSpace(ScheduleBasedOnIdentifier) ? "Schedule based on cannot be blank." : string.Empty);
            }

            if (!ValidationRules.ContainsKey(PropertyName<JobDetailsTabViewModel>(x => x.OriginSourceId)))
            {
                AddPropertyValidation(() => OriginSourceId, () => string.IsNullOrWhiteSpace(OriginSourceId) ? string.Format("{0} cannot be blank", "Originated by") : string.Empty);
            }

            // The description rule counts markup with no visible text as blank, so an editor
            // holding only empty tags still fails.
            if (!ValidationRules.ContainsKey(GetPropertyName(() => StandardDescription)))
            {
                ValidationRules.Add(GetPropertyName(() => StandardDescription), () =>
                {
                    if (IsJobDescriptionBlank())
                    {
                        return "Job description cannot be blank.";
                    }

                    return string.Empty;
                });
            }
        }

        /// <summary>
        /// A null or whitespace value is blank without parsing. Otherwise the HTML is imported into
        /// a Telerik document and exported as plain text, so a value such as "&lt;p&gt; &lt;/p&gt;"
        /// becomes whitespace and counts as blank.
        /// </summary>
        private bool IsJobDescriptionBlank()
        {
            if (string.IsNullOrWhiteSpace(StandardDescription))
            {
                return true;
            }
            else
            {
                ITextBasedDocumentFormatProvider textFormatProvider = new TxtFormatProvider();
                HtmlFormatProvider htmlFormatProvider = new HtmlFormatProvider();
                string textDescription = textFormatProvider.Export(htmlFormatProvider.Import(StandardDescription));
                return string.IsNullOrWhiteSpace(textDescription);
            }
        }

        #endregion

        #region Custom Functions 

        /// <summary>
        /// Does nothing when SharedObject is null. A non-blank PjbId marks an existing job.
        /// </summary>
        private void SetDropDownEnabilities()
        {
            if (SharedObject != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.PjbId))//In edit mode
                {
                    // PreviousJobType keeps the loaded job type, and clearing both first-time
                    // flags treats the calendar and counter selections from the loaded job as
                    // already made.
                    PreviousJobType = SelectedJobType;
                    _isCalendarFirstTimeSelect = false;
                    _isCounterFirstTimeSelect = false;
                    _isAnyComponentsMapped = SharedObject.Entity != null && SharedObject.Entity.ScheduleTask != null &&
                        SharedObject.Entity.ScheduleTask.Any();

                    SetIntervalTypeEnablity();
                    // CanUpdateInvervalValues is set by SetControlEnabilities, which OnInitialised
                    // runs before this method, so these flags see the computed permission.
                    IsCounterDropDownEnable = CanUpdateInvervalValues && !_isInViewMode;
                    IsCalendarDropDownEnable = CanUpdateInvervalValues && !_isInViewMode;
                    _jobTypeId = SharedObject.PjcId;

                    SetCBMDropdownEnabilities();

                    if (!string.IsNullOrWhiteSpace(SharedObject.ScheduleBasedOnId))
                    {
                        // The backing field is written directly. A blank stored value keeps
                        // whatever the field already holds.
                        _scheduleBasedOnIdentifier = SharedObject.ScheduleBasedOnId;
                    }
                }
                else
                {
                    // A new job defaults to the Both option. The single change notification below
                    // covers both branches.
                    _scheduleBasedOnIdentifier = EnumsHelper.GetKeyValue(CommonEnums.JobScheduleBasedOn.Both);
                }
                RaisePropertyChanged(() => ScheduleBasedOnIdentifier);
            }
        }

        /// <summary>
        /// Only existing jobs with a stored description are loaded. Text that does not start with
        /// an HTML doctype goes through SharedFunctions.GetJobDescriptionInHtmlFormat, so the
        /// editor and IsJobDescriptionBlank both receive HTML.
        /// </summary>
        private void SetStandardDescription()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId) && SharedObject.JobDescription != null)//In edit mode
            {
                _standardDescription = SharedObject.JobDescription.Description;
                if (!string.IsNullOrWhiteSpace(_standardDescription) && !_standardDescription.StartsWith("<!DOCTYPE html"))
                {
                    _standardDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(_standardDescription);
                }
                RaisePropertyChanged(() => StandardDescription);
            }
        }
        /// <summary>
        /// Reads SharedObject without a null check. Its only caller here is inside a non-null
        /// branch. The CBM task is required only when the job already has a CbtId.
        /// </summary>
        private void SetCBMDropdownEnabilities()
        {
            IsJobTypeEnable = !_isInViewMode;
            IsCbmTaskEnable = !_isInViewMode;
            JobTypeRequired = true;
            IsCbmTaskRequired = !string.IsNullOrWhiteSpace(SharedObject.CbtId);
        }

        /// <summary>
        /// Each counter rule skips a null value and reports no error. Only an entered number is
        /// range-checked by the matching method below.
        /// </summary>
        private void CreateValidationForMultipleCounters()
        {
            string runningolurCounterPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursValue);
            if (!this.ValidationRules.ContainsKey(runningolurCounterPropertyName))
            {
                this.AddPropertyValidation(() => RunningHoursValue, () => RunningHoursValue.HasValue ? RunningHoursValueValidation() : string.Empty);
            }

            string revolutionCounterPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.RevolutionValue);
            if (!this.ValidationRules.ContainsKey(revolutionCounterPropertyName))
            {
                this.AddPropertyValidation(() => RevolutionValue, () => RevolutionValue.HasValue ? RevolutionValueValidation() : string.Empty);
            }

            string eventsCounterPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.EventsValue);
            if (!this.ValidationRules.ContainsKey(eventsCounterPropertyName))
            {
                this.AddPropertyValidation(() => EventsValue, () => EventsValue.HasValue ? EventsValueValidation() : string.Empty);
            }
        }

        /// <summary>
        /// Reads RunningHoursValue.Value directly, which throws on an empty nullable. The rule
        /// above calls it only when a value exists. For example, 0 gives the greater-than-zero
        /// message, 100000 gives the 1 to 99,999 message, and 500 passes.
        /// </summary>
        public string RunningHoursValueValidation()
        {
            if (RunningHoursValue.Value <= 0)
            {
                return ("Hours should be greater than zero.");
            }
            else if (RunningHoursValue.Value > 99999)
            {
                return ("Hours should be between 1 to 99,999.");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same pattern as the hours check with an upper limit of 999,999,999. For example,
        /// 1000000000 fails and 1 passes.
        /// </summary>
        public string RevolutionValueValidation()
        {
            if (RevolutionValue.Value <= 0)
            {
                return ("Revolution should be greater than zero.");
            }
            else if (RevolutionValue.Value > 999999999)
            {
                return ("Revolution should be between 1 to 999,999,999.");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same pattern with an upper limit of 9,999. For example, -3 gives the greater-than-zero
        /// message and 10000 gives the range message.
        /// </summary>
        public string EventsValueValidation()
        {
            if (EventsValue.Value <= 0)
            {
                return ("Event should be greater than zero.");
            }
            else if (EventsValue.Value > 9999)
            {
                return ("Events should be between 1 to 9,999.");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Does the reverse of CreateValidationForMultipleCounters, then raises change
        /// notifications so any shown counter errors are cleared.
        /// </summary>
        private void RemoveValidationForMultipleCounters()
        {
            string runningHourscounterPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursValue);
            if (this.ValidationRules.ContainsKey(runningHourscounterPropertyName))
            {
                this.ValidationRules.Remove(runningHourscounterPropertyName);
            }

            string revolutioncounterPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.RevolutionValue);
            if (this.ValidationRules.ContainsKey(revolutioncounterPropertyName))
            {
                this.ValidationRules.Remove(revolutioncounterPropertyName);
            }

            string eventscounterPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.EventsValue);
            if (this.ValidationRules.ContainsKey(eventscounterPropertyName))
            {
                this.ValidationRules.Remove(eventscounterPropertyName);
            }

            RaisePropertyChanged(() => RunningHoursValue);
            RaisePropertyChanged(() => RevolutionValue);
            RaisePropertyChanged(() => EventsValue);
        }

        /// <summary>
        /// Calendar is only required when the job is calendar-versus-single-counter or
        /// calendar-based. If it is null otherwise, the lifted comparison null &lt;= 0 is false, so
        /// GetMaxValidationForCalendar decides. A value of 0 gives the greater-than-zero message in
        /// every mode.
        /// </summary>
        private void CreateValidationsForCalendar()
        {
            if (!this.ValidationRules.ContainsKey(PropertyName<JobDetailsTabViewModel>(x => x.Calendar)))
            {
                this.AddPropertyValidation(() => Calendar, () => ((IsCalendarVsSingleCounter || IsCalendarBased) && Calendar == null) ? "Calendar value cannot be blank." : (Calendar <= 0 ? "Calendar value should be greater than zero." : GetMaxValidationForCalendar()));
            }

            // SelectedCalendar is only added when absent. If CreateCalendarRangeValidations ran
            // first, its narrower range-only rule stays in place instead of this one.
            if (!this.ValidationRules.ContainsKey(PropertyName<JobDetailsTabViewModel>(x => x.SelectedCalendar)))
            {
                this.AddPropertyValidation(() => SelectedCalendar, () => ((IsCalendarVsSingleCounter || IsCalendarBased || IsCalendarRange) && SelectedCalendar == null) ? "Calendar type cannot be blank." : string.Empty);
            }
        }

        /// <summary>
        /// Both range rules return no error unless IsCalendarRange is set. This lets them stay
        /// registered while another interval mode is active.
        /// </summary>
        private void CreateCalendarRangeValidations()
        {
            if (!this.ValidationRules.ContainsKey(PropertyName<JobDetailsTabViewModel>(x => x.CalendarFromValue)))
            {
                this.AddPropertyValidation(() => CalendarFromValue, () => IsCalendarRange ? CalendarFromValidation() : string.Empty);
            }

            if (!this.ValidationRules.ContainsKey(PropertyName<JobDetailsTabViewModel>(x => x.CalendarToValue)))
            {
                this.AddPropertyValidation(() => CalendarToValue, () => IsCalendarRange ? (CalendarToValidaton()) : string.Empty);
            }

            if (!this.ValidationRules.ContainsKey(PropertyName<JobDetailsTabViewModel>(x => x.SelectedCalendar)))
            {
                this.AddPropertyValidation(() => SelectedCalendar, () => (IsCalendarRange && SelectedCalendar == null) ? "Calendar type cannot be blank." : string.Empty);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: blank, not positive, not below
        /// the to value, then the unit limit. For example, from 5 to 5 gives the less-than message
        /// here, while from 250 to 300 in months passes the ordering check and gives the 240-month
        /// message.
        /// </summary>
        private string CalendarFromValidation()
        {
            if (CalendarFromValue == null)
            {
                return "Calendar from cannot be blank.";
            }
            else if (CalendarFromValue <= 0)
            {
                return "Calendar from value should be greater than zero.";
            }
            else if (CalendarToValue != null && (CalendarFromValue >= CalendarToValue))
            {
                return "Calendar from value should be less than Calendar to value.";
            }
            else if (SelectedCalendar != null && SelectedCalendar.Identifier == GlobalEnums.EnumsHelper.GetKeyValue(JobIntervalType.Months) && CalendarFromValue > 240)
            {
                return string.Format("Months should be between 1 to {0}.", 240);
            }
            else if (SelectedCalendar != null && SelectedCalendar.Identifier == GlobalEnums.EnumsHelper.GetKeyValue(JobIntervalType.Weeks) && CalendarFromValue > 6)
            {
                return "Weeks should be between 1 to 6.";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Mirrors CalendarFromValidation, so an equal pair makes both fields report an error. For
        /// example, from 3 to 8 in weeks passes the ordering check but fails here on the 6-week
        /// limit, while the from field shows no error.
        /// </summary>
        private string CalendarToValidaton()
        {
            if (CalendarToValue == null)
            {
                return "Calendar to cannot be blank.";
            }
            else if (CalendarToValue <= 0)
            {
                return "Calendar to value should be greater than zero.";
            }
            else if (CalendarFromValue != null && (CalendarToValue <= CalendarFromValue))
            {
                return "Calendar to value should be greater than Calendar from value.";
            }
            else if (SelectedCalendar != null && SelectedCalendar.Identifier == GlobalEnums.EnumsHelper.GetKeyValue(JobIntervalType.Months) && CalendarToValue > 240)
            {
                return string.Format("Months should be between 1 to {0}.", 240);
            }
            else if (SelectedCalendar != null && SelectedCalendar.Identifier == GlobalEnums.EnumsHelper.GetKeyValue(JobIntervalType.Weeks) && CalendarToValue > 6)
            {
                return "Weeks should be between 1 to 6.";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes only the from and to rules. The SelectedCalendar rule stays registered, but it
        /// returns no error outside the modes it checks.
        /// </summary>
        private void RemoveCalendarRangeValidations()
        {
            string calendarFromPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.CalendarFromValue);
            if (this.ValidationRules.ContainsKey(calendarFromPropertyName))
            {
                this.ValidationRules.Remove(calendarFromPropertyName);
            }

            string calendarToPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.CalendarToValue);
            if (this.ValidationRules.ContainsKey(calendarToPropertyName))
            {
                this.ValidationRules.Remove(calendarToPropertyName);
            }

            RaisePropertyChanged(() => CalendarFromValue);
            RaisePropertyChanged(() => CalendarToValue);
        }

        /// <summary>
        /// A null selected vessel leaves _vesselId unchanged before it is copied into Parameter.
        /// </summary>
        private void OnInitialised()
        {
            if (_selectedVessel != null)
            {
                _vesselId = _selectedVessel.Identifier;
            }

            Parameter = _vesselId;

            if (SharedObject != null)
            {
                // The rounds handler is added with +=, while the JSA and permit handlers are
                // assigned with =, which replaces any handler already stored there.
                SharedObject.IsRoundsJobChanged += OnIsRoundsChanged;
                SharedObject.IsJsaRequiredChanged = OnIsJsaRequiredChanged;
                SharedObject.IsPermitRequiredChanged = OnIsPermitRequiredChanged;
            }

            CanSelectRoundsJob = !_isInViewMode;
            CanSelectCertificationRequired = !_isInViewMode;
            CanSelectToolsRequired = !_isInViewMode;
            // Edit mode means an existing job that is not being copied, so a copy of an existing
            // job is treated as new.
            IsInEdit = !_createCopy && (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId));//If this is not added(created) record then ispinedit is true/

            // Order matters here: SetControlEnabilities computes the permission flags that
            // SetDropDownEnabilities reads, and CreateValidations registers the description rule
            // before SetStandardDescription raises its change notification.
            SetControlEnabilities();
            RegisterMessengers();
            CreateValidations();
            SetStandardDescription();
            SetDropDownEnabilities();
            InitialseAttachments();
            SetRecommendPermitsVisibility();            
        }

        /// <summary>
        /// The collection is created on first use, then cleared and refilled with the Symptom of
        /// each selected permit. A null permit list leaves it empty and leaves the count untouched.
        /// </summary>
        private void SetSelectedPermits()
        {
            if (_selectedPermits == null) { SelectedPermits = new SpecialisedObservableCollection<Lookup>(NavigationContext); }
            SelectedPermits.Clear();
            if (_permitTypeList != null && _permitTypeList.Any(permit => permit.IsSelected))
            {
                SelectedPermits.AddRange(_permitTypeList.Where(permit => permit.IsSelected).Select(permit => permit.Symptom));
            }

            if (_permitTypeList != null)
            {
                _permitTypeList.SelectedItemCount = _permitTypeList.Count(permit => permit.IsSelected);
            }

        }

        /// <summary>
        /// Messenger.Default routes by message type and token. The two registrations keyed by
        /// this.ID only receive messages sent with this tab's ID, and the two string registrations
        /// are told apart by their tokens.
        /// </summary>
        private void RegisterMessengers()
        {
            Messenger.Default.Register<string>(this, this.ID, SetCategoryId);
            Messenger.Default.Register<JobDescriptionResponseViewModel>(this, this.ID, SetCopiedStandardDescription);
            Messenger.Default.Register<string>(this, Constant.CopyDecriptionToken, SetJobType);
            Messenger.Default.Register<bool>(this, "CheckIntervalTypes", CheckIntervalTypes);
        }

        #region Enable Controls

        /// <summary>
        /// Each flag combines a PlannedMaintenance security-key permission with not being in view
        /// mode. The approver and schedule-based-on flags are also off for rounds jobs.
        /// </summary>
        private void SetControlEnabilities()
        {
            SetIntervalTypeEnablity();
            // Criticality can also be edited without the permission while creating a job, meaning
            // SharedObject exists with a blank PjbId. View mode still disables it.
            IsCriticalityEnabled = (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "719A31A4-B539-4C48-8D7C-3496CC12BB42").Permission || SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PjbId)) && !_isInViewMode;
            IsHSEAssesmentEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "023BB7C7-AFE6-48E2-88EC-5E75BC56587C").Permission && !_isInViewMode;
            IsVesselApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FED63376-8B68-4304-A2A6-969F0EA386D8").Permission && !SharedObject.IsRoundsJob && !_isInViewMode;
            IsOfficeApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2895E150-1D02-40EF-83E2-D4032234552E").Permission && !SharedObject.IsRoundsJob && !_isInViewMode;
            CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission && !_isInViewMode;
            IsScheduleTaskBasedOnEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6559AA8A-8192-465A-AC1C-91E194761273").Permission && !SharedObject.IsRoundsJob && !_isInViewMode;
            // The backing field is set directly, so the change is raised by hand on the next line.
            _isGoThroughControlOfWorkEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D5C85C5B-1327-42E6-9DC6-9EA621233280").Permission && !_isInViewMode;
            RaisePropertyChanged(() => IsGoThroughControlOfWorkEnabled);

            SetJsaEnabilities();
            SetAdditionalParameterEnabilities();
        }

        /// <summary>
        /// A permit can only be flagged once JSA is required. JSA stays disabled for the Other
        /// interval type, when a certificate is selected (a null value counts as not selected), or
        /// for a condition monitoring task job type.
        /// </summary>
        private void SetJsaEnabilities()
        {
            IsPermitRequiredEnabled = !_isInViewMode && SharedObject.IsJsaRequired == true;
            IsJsaRequiredEnabled = !_isInViewMode && ((SelectedJobIntervalType == null || SelectedJobIntervalType.AttributeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Other)) && _isCertificateSelected != true && _selectedJobType?.Identifier != EnumsHelper.GetKeyValue(PlannedMaintenanceEnums.JobType.ConditionMonitoringTask));
        }

        /// <summary>
        /// Does nothing while no CBM test is selected.
        /// </summary>
        private void SetIntervalForFuelAndLubeOil()
        {
            if (SelectedCbmTest != null)
            {
                // Fuel and lube-oil analysis tests force the head-of-department flag, lock the
                // vessel approver, and narrow the existing IntervalTypes collection in place to
                // the months entries followed by the running-hour entries.
                if (SelectedCbmTest.CbtId == EnumsHelper.GetKeyValue(CommonEnums.ConditionBasedMonitoringParameters.Fuel) || SelectedCbmTest.CbtId == EnumsHelper.GetKeyValue(CommonEnums.ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
                {
                    SharedObject.IsHeadofDepartmentYes = true;
                    IsVesselApproverEnabled = false;

                    if (IntervalTypes == null) { IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext); }

                    var months = JobIntervalTypeList.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Months));
                    var runningHours = JobIntervalTypeList.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHour));
                    IntervalTypes.Clear();
                    IntervalTypes.AddRange(months);
                    IntervalTypes.AddRange(runningHours);
                }
                else
                {
                    // Any other test recomputes the vessel approver flag by the same rule as
                    // SetControlEnabilities. It then replaces IntervalTypes with a new collection
                    // built from the full list, or keeps the current one if that list is null.
                    IsVesselApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FED63376-8B68-4304-A2A6-969F0EA386D8").Permission && !SharedObject.IsRoundsJob && !_isInViewMode;
                    if (JobIntervalTypeList != null) { IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, JobIntervalTypeList); }
                }
            }
        }

        #endregion

        #endregion
    }
}
