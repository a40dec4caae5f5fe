/*
 * Handles part of the job-details tab: it rebuilds the interval-type choices from the selected job
 * kind, opens the permit and report-eform dialogs, resets interval fields and tears the view model
 * down. SetIntervalTypes filters JobIntervalTypeList using the _isCertificateSelected and
 * _isCBMSelected flags and SharedObject.CbtId. Permit selection is a round trip:
 * FetchSelectedPermits gives the dialog the current identifiers, and the dialog's callback,
 * OnEpermitsSelected, marks the matching _permitTypeList entries before SetSelectedPermits runs.
 * The eform dialog works the same way, writing the chosen id into SharedObject.EtpId. Cleanup
 * detaches attachment events and messenger registrations and releases the collections before
 * calling base.Cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Private...
        /// <summary>
        /// IntervalTypes is always replaced or refilled. On the first call the empty collection
        /// made here is reused only by the CBM branch. On later calls the old collection is emptied
        /// and dropped, and each branch below supplies a new one.
        /// </summary>
        private void SetIntervalTypes()
        {
            if (this.IntervalTypes == null)
            {
                this.IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(this.NavigationContext);
            }
            else
            {
                // The old instance is cleared before its reference is dropped, so anything still
                // bound to it ends up empty rather than stale.
                this.IntervalTypes.Clear();
                this.IntervalTypes = null;
            }

            // Certificate wins over CBM: if both flags are set, only Calendar and CalendarRange
            // entries are offered.
            if (_isCertificateSelected)
            {
                var reissueCertificateTasks = JobIntervalTypeList.Where(x =>
                    x.AttributeId == ScheduleJobIntervalType.Calendar.GetKeyValue() || x.AttributeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue());
                this.IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(this.NavigationContext);
                this.IntervalTypes.AddRange(reissueCertificateTasks);
            }
            else if (_isCBMSelected && (SharedObject.CbtId == ConditionBasedMonitoringParameters.Hours.GetKeyValue() || SharedObject.CbtId == ConditionBasedMonitoringParameters.Starts.GetKeyValue()))
            {
                // For CBM with Hours or Starts, Calendar entries come first and
                // CounterWithCalendar entries after them. Any other CBM type falls through to the
                // full list in the last branch.
                var cbmHourList = JobIntervalTypeList.Where(x => x.AttributeId == ScheduleJobIntervalType.Calendar.GetKeyValue());
                var cbmStartsIntervalTypecReportList = JobIntervalTypeList.Where(x => x.AttributeId == ScheduleJobIntervalType.CounterWithCalendar.GetKeyValue());
                // IntervalTypes is still set here only on a first call, where the collection from
                // the top of the method is kept. After a later call it was nulled above.
                if (this.IntervalTypes == null)
                {
                    this.IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(this.NavigationContext);
                }
                this.IntervalTypes.AddRange(cbmHourList);
                this.IntervalTypes.AddRange(cbmStartsIntervalTypecReportList);
            }
            else
            {
                // In this branch the full JobIntervalTypeList is handed to the new collection,
                // unfiltered.
                this.IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(this.NavigationContext, this.JobIntervalTypeList);
            }
        }

        private void SelectRecommendedPermits()
        {
            // The dialog opens in multi-select mode, not to create a permit. It gets the current
            // selection so it can pre-mark entries, and it reports back through
            // OnEpermitsSelected.
            var input = new PMSNavigationParameter
            {
                ParentId = this.ID,
                VesselId = _vesselId,
                IsCreateEPermit = false,
                OnEpermitsSelected = OnEpermitsSelected,
                IsMultiSelectEnabled = true,
                SelectedPermitTypes = FetchSelectedPermits(),
                IsInViewMode = this.IsInViewMode
            };

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDialog(this.NavigationContext, input);
        }

        private List<string> FetchSelectedPermits()
        {
            // If the permit list is not loaded yet, the method returns null, not an empty list.
            if (_permitTypeList != null)
            {
                List<string> permitTypes = _permitTypeList.Where(permit => permit.IsSelected).Select(permit => permit.Symptom.Identifier).ToList();
                return permitTypes;
            }

            return null;
        }

        private void OnEpermitsSelected(List<string> permitTypes)
        {
            if (permitTypes != null && _permitTypeList != null && _permitTypeList.Any())
            {
                // Every entry is set from the returned list, so entries missing from it are
                // deselected. Example: entries A, B, C with A selected and a result of [B, C]
                // leave A false and B and C true. A null result changes no flags, but
                // SetSelectedPermits still runs.
                _permitTypeList.ForEach(x => x.IsSelected = permitTypes.Any(y => y == x.Symptom.Identifier));
            }

            SetSelectedPermits();
        }

        private void SetAdditionalParameterEnabilities()
        {
            if (this.SharedObject != null)
            {
                // Additional parameters can be edited only outside view mode, for jobs that are
                // neither rounds jobs nor CBM.
                SharedObject.IsAdditionalParameterEnable = !_isInViewMode && !SharedObject.IsRoundsJob && !_isCBMSelected;
            }
        }

        private bool CanMapReportEform()
        {
            return true;
        }

        private void MapReportEform()
        {
            // The current EtpId goes to the dialog so it can show the existing mapping. The choice
            // comes back through OnEformSelected.
            var input = new EformNavigationParameter
            {
                VesselId = _vesselId,
                SelectedReportFormEtpId = this.SharedObject?.EtpId,
                OnEformSelectedToMap = OnEformSelected
            };

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMapReportEform(this.NavigationContext, input);
        }

        private void OnEformSelected(string etpId)
        {
            if (this.SharedObject != null)
            {
                // Whatever id the dialog returns overwrites the existing mapping.
                this.SharedObject.EtpId = etpId;
            }
        }

        private void OnReportEformRequiredChanged()
        {
            if (SharedObject != null)
            {
                // The head-of-department flag follows the report-eform-required flag. The radio
                // buttons are then refreshed so their enabled state matches the new value.
                SharedObject.IsHeadofDepartmentYes = SharedObject.PJBEFomRequired;
            }

            SetRadioButtonsEnability();
        }

        /// <summary>
        /// Clears every interval mode flag and every calendar, counter, running-hours and range
        /// value, so no earlier interval choice carries over.
        /// </summary>
        private void ClearData()
        {
            IsCalendarBased = false;
            IsCounterBased = false;
            IsCalendarVsSingleCounter = false;
            IsMultipleCounter = false;
            IsRunningHoursRange = false;
            IsCalendarRange = false;
            Calendar = null;
            SelectedCalendar = null;
            Counter = null;
            SelectedCounter = null;
            RunningHoursValue = null;
            RevolutionValue = null;
            EventsValue = null;
            RunningHoursFromValue = null;
            RunningHoursToValue = null;
            CalendarFromValue = null;
            CalendarToValue = null;
        }
        #endregion

        #region Public
        public override void Cleanup()
        {
            #region Model fields
            if (_selectedCbmTest != null)
            {
                _selectedCbmTest = null;
            }
            if (_selectedJobType != null)
            {
                _selectedJobType = null;
            }
            if (SelectedSchedule != null)
            {
                SelectedSchedule = null;
            }
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            if (SelectedGuidelineTemplate != null)
            {
                SelectedGuidelineTemplate = null;
            }
            #endregion
            #region Command
            if (_copyDescriptionCommand != null)
            {
                _copyDescriptionCommand = null;
            }
            if (_changeSystemAreaCommand != null)
            {
                _changeSystemAreaCommand = null;
            }
            if (Attachments != null)
            {
                // Handlers are detached before Attachments.Cleanup and before the reference is
                // dropped, so attachment events no longer call back into this tab.
                Attachments.OnDocumentCollectionChanged -= RaiseValueChanged;
                Attachments.OnPropertyValuesChanged -= RaiseValueChanged;
                Attachments.OnRefreshComplete -= OnRefreshComplete;
                Attachments.Cleanup();
                Attachments = null;
            }
            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }
            #endregion
            // Permit collections are cleaned up before their references are dropped, so their own
            // resources are released first.
            if (_selectedPermits != null)
            {
                _selectedPermits.Cleanup();
                _selectedPermits = null;
            }
            if (_permitTypeList != null)
            {
                _permitTypeList.Cleanup();
                _permitTypeList = null;
            }
            _originalSourceList?.Cleanup();
            _originalSourceList = null;
            _selectRecommendedPermitsCommand = null;
            _mapReportEformCommand = null;
            // Each registration is removed with the same message type, token and handler used to
            // identify it. The interval-type registration is removed for SelectedJobIntervalType
            // as recipient, not for this.
            Messenger.Default.Unregister<string>(this, this.ID, SetCategoryId);
            Messenger.Default.Unregister<JobDescriptionResponseViewModel>(this, this.ID, SetCopiedStandardDescription);
            Messenger.Default.Unregister<string>(this, Constant.CopyDecriptionToken, SetJobType);
            Messenger.Default.Unregister<MaintenanceAttributeLookup>(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            Messenger.Default.Unregister<bool>(this, "CheckIntervalTypes", CheckIntervalTypes);
            // The base cleanup runs last, after this tab's own state has been released.
            base.Cleanup();
        }
        #endregion
    }
}
