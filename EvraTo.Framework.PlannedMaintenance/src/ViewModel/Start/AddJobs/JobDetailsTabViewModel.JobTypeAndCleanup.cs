/*
 * Manages job-type changes, interval-value clearing, permission-driven edit mode and teardown for
 * the job details tab. When components are mapped and the job type moves into or out of the
 * condition monitoring task, a Yes/No dialog asks first: Yes records the new type, sets
 * IsCBMSelected and calls CheckIntervalTypes(true), while No restores the earlier type.
 * SetEditMode enables controls from security keys and from whether any components are mapped.
 * Cleanup detaches event handlers, unregisters messenger subscriptions and releases lists before
 * handing off to the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using JobType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        private void GetSelectedGuidelineDescription()
        {
            // Falls back to an empty description when no guideline template is selected.
            GuidelineDescription = SelectedGuidelineTemplate != null ? SelectedGuidelineTemplate.LongDescription : string.Empty;
        }

        /// <summary>
        /// Persisted rows (those with a PjvId) stay in the collection flagged IsDeleted, while rows
        /// that were never saved (null PjvId) are removed outright.
        /// </summary>
        private void ClearAndSetJobIntervalValues()
        {
            if (SharedObject.Entity.JobIntervalValue.Any())
            {
                SharedObject.Entity.JobIntervalValue.Where(y => y.PjvId != null).ToList().ForEach(x => x.IsDeleted = true);
            }
            var jobIntervalValues = SharedObject.Entity.JobIntervalValue.Where(x => x.PjvId == null);
            if (jobIntervalValues != null && jobIntervalValues.Any())
            {
                // Snapshots the lazy query with ToList so removing items doesn't change the
                // collection while it is being enumerated.
                foreach (var jobIntervalValue in jobIntervalValues.ToList())
                {
                    SharedObject.Entity.JobIntervalValue.Remove(jobIntervalValue);
                }
            }
        }

        
        private void OnSelectedJobTypeChanged()
        {
            // Prompts only when no confirmation has been given yet, components are mapped, both
            // types have non-blank descriptions, and exactly one of the two is the condition
            // monitoring task. For example, previous condition monitoring and selected another
            // type prompts; two non-monitoring types do not.
            if (!_isConfirmationAsked && (SharedObject.IsComponentMapped && PreviousJobType != null && !string.IsNullOrWhiteSpace(PreviousJobType.Description) && SelectedJobType != null && !string.IsNullOrWhiteSpace(SelectedJobType.Description))
                && (((PreviousJobType.Identifier == JobType.ConditionMonitoringTask.GetKeyValue()) && !(SelectedJobType.Identifier == JobType.ConditionMonitoringTask.GetKeyValue()))
                || (!(PreviousJobType.Identifier == JobType.ConditionMonitoringTask.GetKeyValue()) && SelectedJobType.Identifier == JobType.ConditionMonitoringTask.GetKeyValue()))
                )
            {
                var dialogParameters = new DialogParameters
                {
                    Content = "All data for mapped components will be removed and will be required to be updated on the  Schedule Task level. Would you like to continue with Job type change?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (bool? Value) =>
                    {
                        // Value is a nullable bool, so only an explicit Yes counts; a null result
                        // is handled like No.
                        if (Equals(Value, true))
                        {
                            PreviousJobType = SelectedJobType;

                            // While this flag stays set, later job type changes skip the prompt.
                            _isConfirmationAsked = true;
                            IsCBMSelected = (SelectedJobType != null && !string.IsNullOrWhiteSpace(SelectedJobType.Identifier) && SelectedJobType.Identifier == JobType.ConditionMonitoringTask.GetKeyValue());
                            CheckIntervalTypes(true);
                            return;
                        }

                        // Restores the earlier type through the backing field rather than the
                        // property setter, then raises the change notification by hand so the view
                        // shows the restored selection.
                        _selectedJobType = PreviousJobType;
                        RaisePropertyChanged(() => SelectedJobType);
                        // Keeps the shared job type name in step with the restored type; it
                        // becomes null when there was no earlier type.
                        SharedObject.JobTypeName = _selectedJobType?.LongDescription;
                    }
                };
                // The dialog result arrives in the Closed callback, so PreviousJobType and
                // IsCBMSelected are updated there rather than here.
                VMService.DialogService.Confirm(dialogParameters);
                return;
            }
            // Path for changes that need no confirmation: the new type becomes the baseline for
            // the next comparison.
            PreviousJobType = SelectedJobType;
            IsCBMSelected = (SelectedJobType != null && !string.IsNullOrWhiteSpace(SelectedJobType.Identifier) && SelectedJobType.Identifier == JobType.ConditionMonitoringTask.GetKeyValue());
        }

        public void SetEditMode()
        {
            IsInEditMode = true;
            // Order matters: EnableControlsWithPermissions sets CanUpdateInvervalValues, which the
            // two dropdown flags below read.
            SetCBMDropdownEnabilities();
            EnableControlsWithPermissions();
            RaiseToolbarExecuteChanges();
            // Counter and calendar dropdowns need the interval-update permission and no mapped
            // components.
            IsCounterDropDownEnable = CanUpdateInvervalValues && !_isAnyComponentsMapped;
            IsCalendarDropDownEnable = CanUpdateInvervalValues && !_isAnyComponentsMapped;
        }

        private void RaiseToolbarExecuteChanges()
        {
            // Commands that are null are skipped, so this can run before they exist.
            if (ChangeSystemAreaCommand != null)
            {
                ChangeSystemAreaCommand.RaiseCanExecuteChanged();
            }
            if (CopyDescriptionCommand != null)
            {
                CopyDescriptionCommand.RaiseCanExecuteChanged();
            }

        }

        private void EnableControlsWithPermissions()
        {
            // Interval type editing needs both its security key and no mapped components; the
            // remaining flags depend only on their own key's Permission.
            IsIntervalTypeEnable = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0").Permission && !_isAnyComponentsMapped;
            IsCriticalityEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "719A31A4-B539-4C48-8D7C-3496CC12BB42").Permission;
            IsHSEAssesmentEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "023BB7C7-AFE6-48E2-88EC-5E75BC56587C").Permission;
            IsVesselApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FED63376-8B68-4304-A2A6-969F0EA386D8").Permission;
            IsOfficeApproverEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2895E150-1D02-40EF-83E2-D4032234552E").Permission;
            CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission;
            IsScheduleTaskBasedOnEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6559AA8A-8192-465A-AC1C-91E194761273").Permission;
        }

        /// <summary>
        /// Resets all interval-type flags and the calendar, counter and running-hours values to an
        /// unset state.
        /// </summary>
        private void ClearData()
        {
            IsCalendarBased = false;
            IsCounterBased = false;
            IsCalendarVsSingleCounter = false;
            IsMultipleCounter = false;
            IsRunningHoursRange = false;
            Calendar = null;
            SelectedCalendar = null;
            Counter = null;
            SelectedCounter = null;
            RunningHoursValue = null;
            RevolutionValue = null;
            EventsValue = null;
            RunningHoursFromValue = null;
            RunningHoursToValue = null;
        }

        public override void Cleanup()
        {
            // Clears the list before dropping the reference so any other holder of the same list
            // also sees it emptied.
            if (CBMTestList != null)
            {
                CBMTestList.Clear();
                CBMTestList = null;
            }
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
            if (_copyDescriptionCommand != null)
            {
                _copyDescriptionCommand = null;
            }
            if (_changeSystemAreaCommand != null)
            {
                _changeSystemAreaCommand = null;
            }
            // Detaches collection and per-item handlers before Items.Cleanup and nulling, so the
            // released items no longer call back into this view model.
            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseValueChanged;
                Items.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Items_CollectionChanged);
                if (Items.Any())
                {
                    Items.ToList().ForEach(x => x.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Item_PropertyChanged));
                }
                Items.Cleanup();
                Items = null;
            }
            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }
            // Each unregistration must use the same message type, token and handler as its
            // registration; the interval lookup subscription is removed with
            // SelectedJobIntervalType as the recipient, not this.
            Messenger.Default.Unregister<string>(this, ID, SetCategoryId);
            Messenger.Default.Unregister<JobDescriptionResponseViewModel>(this, ID, SetCopiedStandardDescription);
            Messenger.Default.Unregister<string>(this, Constant.CopyDecriptionToken, SetJobType);
            Messenger.Default.Unregister<MaintenanceAttributeLookup>(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            Messenger.Default.Unregister<bool>(this, "CheckIntervalTypes", CheckIntervalTypes);
            // Base cleanup runs last, after this class's own state is released.
            base.Cleanup();
        }
    }
}
