/*
 * Loads the lookups and job record for one step of the copy-job-to-vessel wizard, builds the
 * permit checklist, and sets which controls the user may change. GetDropdownValues fills the CBM
 * test enum list and then loads job types and the attribute-based dropdowns in parallel.
 * GetJobDetails wraps the fetched job in SharedObject, and GetPermitsList reads SharedObject's
 * recommended permits to pre-tick its checklist. So permits built before the job is loaded start
 * unticked. The loaders share the step's current cancellation token and busy counter, and most
 * enablity setters here force their controls to disabled.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public partial class CommonJobDetailsStepViewModel : WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        #region Private Methods
        /// <summary>
        /// Awaits six lookup calls one after another on the caller's token. A cancellation skips
        /// the remaining calls, but any lists already returned are still published below.
        /// </summary>
        private async Task GetJobDropDownsBasedOnAttributes(CancellationToken token)
        {
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();
            List<Lookup> guidelineList = null;
            DepartmentFilter deptFilter = new DepartmentFilter() { IsUsedInMarine = true };
            List<CBMTask> cbmTypeList = null;
            // Only the schedule and interval-type codes are fetched here; the combined result is
            // split by LookupCode further down.
            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum> { JobAttributeEnum.JobSchedule, JobAttributeEnum.JobIntervalType };
            try
            {
                // The counter-based list is requested with false and the calendar-based list with
                // true on the same endpoint.
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
                guidelineList = await VMService.DataService.VesselServiceCoreAPI.GetJobDescriptionGuideline(token);
                // DepartmentList is assigned straight from the call, unlike the other results,
                // which are checked before being published.
                DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, token);
                cbmTypeList = await VMService.DataService.VesselServiceCoreAPI.GetCBMTasks(token);
            }
            catch (OperationCanceledException)
            {
            }
            // This is null when cancellation came before the CBM call or when the call returned
            // null; either way CbmTaskTypeList keeps its previous value.
            if (cbmTypeList is not null)
            {
                // Removes five CBM task types in place before the list is offered for selection,
                // matching each CbtId against the enum key values.
                cbmTypeList.RemoveAll(x => x.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.AcousticAnalysis) ||
                                             x.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.UltrasonicThicknessMeasurement) ||
                                             x.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.MotorAnalysis) ||
                                             x.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.EnginePerformance) ||
                                             x.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.TensionAnalysis));
                CbmTaskTypeList = new SpecialisedObservableCollection<CBMTask>(cbmTypeList);
            }

            // An empty or missing result leaves the existing property untouched rather than
            // clearing it.
            if (calenderBasedList is not null && calenderBasedList.Any())
            {
                CalendarBasedList = new List<Lookup>(calenderBasedList);
            }
            if (counterBasedList is not null && counterBasedList.Any())
            {
                CounterBasedList = new List<Lookup>(counterBasedList);
            }
            if (jobAttributeList is not null && jobAttributeList.Any())
            {
                // Splits the one attribute fetch into two collections by lookup code, each ordered
                // by SortOrder. For example, schedule rows with sort orders 3, 1 and 2 appear as
                // 1, 2, 3.
                ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(JobAttributeEnum.JobSchedule))).OrderBy(x => x.SortOrder).ToList());
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(EnumsHelper.GetKeyValue(JobAttributeEnum.JobIntervalType))).OrderBy(x => x.SortOrder).ToList());
            }
            //Guideline List
            if (guidelineList is not null && guidelineList.Any())
            {
                GuidelineTemplateList = new SpecialisedObservableCollection<Lookup>(guidelineList);
            }
        }

        /// <summary>
        /// A blank _jobId skips the fetch and yields an empty GenericJobDetailViewModel. A
        /// cancelled fetch does the same.
        /// </summary>
        private async Task GetJobDetails()
        {
            AddIsBusy();
            GenericJobDetail jobDetails = null;
            // The previous token is released before a new one is created, so this load runs under
            // its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    jobDetails = await VMService.DataService.PMSLibraryService.GetGenericJobDetailsByJobId(_jobId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally so the busy count stays balanced on cancellation or on any other
                // exception. Other exceptions still propagate and skip the code below.
                RemoveIsBusy();
            }
            if (jobDetails is not null)
            {
                SharedObject = new GenericJobDetailViewModel(jobDetails, NavigationContext);
                // Restores the selected CBM test by matching CbtId, giving null when nothing
                // matches. The backing field is written and only the change notification is
                // raised.
                if (_cbmTaskTypeList is not null && CbmTaskTypeList.Any())
                {
                    _selectedCbmTest = _cbmTaskTypeList.FirstOrDefault(cbmType => cbmType.CbtId == SharedObject.CbtId);
                    RaisePropertyChanged(() => SelectedCbmTest);
                }
                // A blank PgrId leaves _selectedSystemAreaId at its earlier value.
                if (!string.IsNullOrWhiteSpace(SharedObject.PgrId))
                {
                    _selectedSystemAreaId = SharedObject.PgrId;
                }
            }
            else
            {
                SharedObject = new GenericJobDetailViewModel(NavigationContext);
            }
            // These flags are computed from the current job, so they are re-notified after
            // SharedObject is replaced.
            RaisePropertyChanged(() => HasRoundJobParameters);
            RaisePropertyChanged(() => HasParameterAnalysisParameters);
            RaisePropertyChanged(() => HasOilParameters);
            RaisePropertyChanged(() => HasAdditionalParameters);
        }

        /// <summary>
        /// Builds one checkbox wrapper per permit parent. A wrapper starts ticked when the loaded
        /// job's RecommendedPermitList has an entry whose PermitId equals that parent's
        /// EpmParentId.
        /// </summary>
        private async Task GetPermitsList()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            // Unlike GetJobDetails, this reads the current token after the release instead of
            // creating one.
            var token = this.GetCurrentCancellationToken();
            var permits = new List<VesselEPermitHierarchyResponse>();
            var request = new VesselEPermitHierarchyRequest();
            try
            {
                permits = await VMService.DataService.VesselJSAService.GetVesselEPermitHierarchy(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (permits is not null && permits.Any())
            {
                // The list is replaced only when permits come back. With no result, the old list
                // stays and selection is still resynchronised below.
                PermitTypeList = new SpecialisedObservableCollection<SymptomsWrapper<Lookup>>(NavigationContext);
                foreach (VesselEPermitHierarchyResponse permit in permits)
                {
                    // OnSelected ties every wrapper to OnPermitSelectionChanged, so ticking a box
                    // refreshes SelectedPermits and the count.
                    SymptomsWrapper<Lookup> tempPermit = new SymptomsWrapper<Lookup>
                    {
                        IsSelected = (_sharedObject is not null && _sharedObject.Entity is not null
                        && _sharedObject.Entity.RecommendedPermitList is not null
                        && _sharedObject.Entity.RecommendedPermitList.Any(rp => rp.PermitId == permit.EpmParentId)),
                        Symptom = new Lookup
                        {
                            Identifier = permit.EpmParentId,
                            Description = permit.EpmParentName,
                        },
                        OnSelected = OnPermitSelectionChanged
                    };
                    PermitTypeList.Add(tempPermit);
                }
            }
            // Runs even when no permits were loaded, so SelectedPermits always reflects the
            // current list.
            SetSelectedPermits();
        }  

        /// <summary>
        /// Rebuilds SelectedPermits from scratch and records the tick count on the list. For
        /// example, three wrappers with two ticked give two lookups and a SelectedItemCount of 2.
        /// </summary>
        private void SetSelectedPermits()
        {
            // Created lazily once, so the Clear below always has a collection to act on.
            if (_selectedPermits is null)
            {
                SelectedPermits = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }
            SelectedPermits.Clear();
            // The Any check only avoids an empty AddRange. When nothing is ticked, the cleared
            // collection simply stays empty.
            if (_permitTypeList is not null && _permitTypeList.Any(permit => permit.IsSelected))
            {
                SelectedPermits.AddRange(_permitTypeList.Where(permit => permit.IsSelected).Select(permit => permit.Symptom));
            }
            if (_permitTypeList is not null)
            {
                _permitTypeList.SelectedItemCount = _permitTypeList.Count(permit => permit.IsSelected);
            }
        }

        /// <summary>
        /// Validations are created before loading starts. GetData is not awaited, so this returns
        /// while loading is still in progress.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            _ = GetData();
        }

        /// <summary>
        /// True for a rounds job that carries parameters.
        /// </summary>
        public bool HasRoundJobParameters => CheckIfRoundJob() && GetRoundJobParameters() != null;

        /// <summary>
        /// True for a parameter analysis job, whose template holds the parameters.
        /// </summary>
        public bool HasParameterAnalysisParameters => CheckIfParameterAnalysisJob();

        /// <summary>
        /// True for an oil analysis job, which carries a source, an analysing company and a grade.
        /// </summary>
        public bool HasOilParameters => CheckIfOilJob();

        /// <summary>
        /// The parameter view is offered only for a rounds job whose parameters exist.
        /// </summary>
        private bool CanViewParameters()
        {
            return HasRoundJobParameters;
        }

        /// <summary>
        /// Copying a description needs a loaded SharedObject to read from.
        /// </summary>
        private bool CanCopDescription()
        {
            return SharedObject != null;
        }

        /// <summary>
        /// Permit-required stays disabled on this step, as it does whenever the JSA flag changes.
        /// </summary>
        private void SetJsaEnabilities()
        {
            IsPermitRequiredEnabled = false;
        }

        /// <summary>
        /// Turns off schedule-based-on, then recomputes interval-type enablity, which this setting
        /// may affect.
        /// </summary>
        private void SetScheduleTypeEnability()
        {
            IsScheduleTaskBasedOnEnabled = false;
            SetIntervalTypeEnablity();
        }

        /// <summary>
        /// Rounds-job selection stays disabled on this step, as it starts.
        /// </summary>
        private void SetRoundsEnability()
        {
            CanSelectRoundsJob = false;
        }

        /// <summary>
        /// Marks the step as changed first, then rebuilds the selected permits and their count from
        /// the checklist.
        /// </summary>
        private void OnPermitSelectionChanged()
        {
            RaiseValueChanged();
            SetSelectedPermits();
        }

        /// <summary>
        /// The order matters: visibility follows the JSA permit answer, ticks are cleared when that
        /// answer is not yes, and only then is SelectedPermits rebuilt. Rebuilding earlier would
        /// keep stale permits.
        /// </summary>
        private void OnIsPermitRequiredChanged()
        {
            SetRecommendPermitsVisibility();
            UnselectPermits();
            SetSelectedPermits();
        }

        /// <summary>
        /// Assumes SharedObject is already loaded. Both values are set so the job and the local
        /// selection agree.
        /// </summary>
        private void SetCategoryId(string categoryId)
        {
            SharedObject.PgrId = categoryId;
            // Keeps the shared object and the local selection in step.
            _selectedSystemAreaId = categoryId;
        }

        /// <summary>
        /// Only stores the id; nothing else is recomputed here.
        /// </summary>
        private void SetJobType(string jobTypeId)
        {
            _jobTypeId = jobTypeId;
        }

        /// <summary>
        /// Recommended permits show only when a job is loaded and its JSA permit answer is yes.
        /// </summary>
        private void SetRecommendPermitsVisibility()
        {
            IsRecommendedPermitsVisible = _sharedObject is not null && _sharedObject.IsJsaPermitYes;
        }

        /// <summary>
        /// Does nothing before a job is loaded. Otherwise permit-required is forced off.
        /// </summary>
        private void OnIsJsaRequiredChanged()
        {
            if (SharedObject is null)
            {
                return;
            }
            IsPermitRequiredEnabled = false;
        }

        /// <summary>
        /// Clears every tick, but only when the JSA permit answer is not yes and at least one
        /// permit is ticked.
        /// </summary>
        private void UnselectPermits()
        {
            if (_sharedObject is not null && !_sharedObject.IsJsaPermitYes
                && _permitTypeList is not null && _permitTypeList.Any(permit => permit.IsSelected))
            {
                _permitTypeList.ToList().ForEach(permit => permit.UnselectSymptom());
            }
        }

        #region Enablity

        /// <summary>
        /// Interval-type enablity is the only one computed by logic. Each other control listed is
        /// disabled outright on this step.
        /// </summary>
        private void SetControlEnabilities()
        {
            SetIntervalTypeEnablity();

            IsCriticalityEnabled = false;

            IsHSEAssesmentEnabled = false;

            IsVesselApproverEnabled = false;

            IsOfficeApproverEnabled = false;

            CanUpdateInvervalValues = false;

            IsScheduleTaskBasedOnEnabled = false;

            SetJsaEnabilities();
        }

        /// <summary>
        /// When the job has mapped components, no confirmation has been asked, and the previous
        /// test had an id, the user must confirm. On Yes, the new test is applied and components
        /// are told to update. On No, the previous test is restored. In every other case the new
        /// test is applied directly.
        /// </summary>
        private void OnSelectedCbmTestChanged(CBMTask previousCBMTest)
        {
            // _isConfirmationAsked is only read here, so this method never changes whether the
            // dialog appears.
            if (SharedObject.IsComponentMapped && !_isConfirmationAsked && previousCBMTest is not null && !string.IsNullOrWhiteSpace(previousCBMTest.CbtId))
            {
                DialogParameters parameters = new DialogParameters()
                {
                    Content = "Mapped Components will get cleared, Do you still want to continue?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (Value) =>
                    {
                        if (Value == true)
                        {
                            SharedObject.JobSubTypeName = SelectedCbmTest?.TaskName;
                            SharedObject.CbtId = SelectedCbmTest?.CbtId;
                            if (SelectedCbmTest is not null)
                            {
                                ConditionBasedMonitoringParameters? cbmTypes = null;
                                // Maps CbtId back to the enum by comparing key values. When no
                                // member matches, null is sent on the ConditionBasedMonitoringJob
                                // channel.
                                foreach (ConditionBasedMonitoringParameters item in Enum.GetValues(typeof(ConditionBasedMonitoringParameters)))
                                {
                                    if (EnumsHelper.GetKeyValue(item) == SelectedCbmTest.CbtId)
                                    {
                                        cbmTypes = item;
                                        break;
                                    }
                                }

                                Messenger.Default.Send(cbmTypes, "ConditionBasedMonitoringJob");
                                SetStandardDescriptionBasedOnCBM();
                            }
                            else
                            {
                                StandardDescription = "";
                                SelectedGuidelineTemplate = null;
                                Messenger.Default.Send(null as Nullable<ConditionBasedMonitoringParameters>, "ConditionBasedMonitoringJob");
                            }
                            // Sent only after a confirmed change, since that is the case where
                            // mapped components get cleared.
                            Messenger.Default.Send<bool>(true, "UpdateAllComponentsToken");
                        }
                        else
                        {
                            // The previous test goes back into the field, with a notification
                            // raised instead of the property setter being used. SharedObject is
                            // then re-synced from it.
                            _selectedCbmTest = previousCBMTest;
                            RaisePropertyChanged(() => SelectedCbmTest);
                            SharedObject.JobSubTypeName = SelectedCbmTest?.TaskName;
                            SharedObject.CbtId = SelectedCbmTest?.CbtId;
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                // Without a dialog, the job's sub-type name and CbtId follow the new selection at
                // once.
                SharedObject.JobSubTypeName = SelectedCbmTest?.TaskName;
                SharedObject.CbtId = SelectedCbmTest?.CbtId;
                if (SelectedCbmTest is not null)
                {
                    ConditionBasedMonitoringParameters? cbmTypes = null;
                    foreach (ConditionBasedMonitoringParameters item in Enum.GetValues(typeof(ConditionBasedMonitoringParameters)))
                    {
                        if (EnumsHelper.GetKeyValue(item) == SelectedCbmTest.CbtId)
                        {
                            cbmTypes = item;
                            // This notification fires only on the unconfirmed path, and only when
                            // the CbtId matches an enum member.
                            Messenger.Default.Send(true, "OnCbmChangedToken");
                            break;
                        }
                    }

                    Messenger.Default.Send(cbmTypes, "ConditionBasedMonitoringJob");
                    SetStandardDescriptionBasedOnCBM();
                }
                else
                {
                    // Clearing the test also clears the description and template, and null is
                    // broadcast to listeners.
                    StandardDescription = "";
                    SelectedGuidelineTemplate = null;
                    Messenger.Default.Send(null as Nullable<ConditionBasedMonitoringParameters>, "ConditionBasedMonitoringJob");
                }
            }
        }
        /// <summary>
        /// Picks the guideline whose Identifier equals the test's TemplateId, or null when none
        /// matches. Sets the description through the field and then notifies. Does nothing when no
        /// test is selected.
        /// </summary>
        private void SetStandardDescriptionBasedOnCBM()
        {
            if (SelectedCbmTest is not null)
            {
                //Setting guideline template using cbm
                if (GuidelineTemplateList is not null && GuidelineTemplateList.Any())
                {
                    SelectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == SelectedCbmTest.TemplateId).FirstOrDefault();
                }
                _standardDescription = SelectedCbmTest.TaskDescription;
                RaisePropertyChanged(() => StandardDescription);
            }
        }

        #endregion Enablity

        /// <summary>
        /// The CBM test list is refilled from every enum value, including those removed from
        /// CbmTaskTypeList. The two loaders then share one token and run concurrently.
        /// </summary>
        private async Task GetDropdownValues()
        {
            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            CBMTestList = new SpecialisedObservableCollection<ConditionBasedMonitoringParameters>();
            CBMTestList.AddRange(EnumsHelper.GetValues<ConditionBasedMonitoringParameters>());
            try
            {
                // No cancellation is caught here. GetJobDropDownsBasedOnAttributes handles its
                // own, and the busy count is released in finally regardless.
                await Task.WhenAll(GetJobTypes(token), GetJobDropDownsBasedOnAttributes(token));
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        #endregion
    }
}
