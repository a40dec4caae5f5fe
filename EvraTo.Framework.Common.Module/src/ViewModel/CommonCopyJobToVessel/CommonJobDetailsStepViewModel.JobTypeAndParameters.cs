/*
 * Handles the job type and parameter logic of a wizard step that copies a job to a vessel, keeping
 * the step's own selections in sync with the wizard's shared object. A job type change first
 * recomputes the certificate flag, then either asks the user to confirm unmapping components or
 * applies certificate defaults directly, and finally refreshes enablement, indication type and
 * names and broadcasts the result through the MvvmLight messenger. The confirmation callback
 * either accepts the new type or restores the previous one, then repeats the same refresh. Async
 * loaders fetch oil sources, analysis companies, task templates, original sources and additional
 * parameters from the vessel service, pairing AddIsBusy with RemoveIsBusy and treating
 * cancellation as an empty result. A permit section passes the currently selected permits to a
 * dialog and applies the returned selection.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using Microsoft.Practices.ObjectBuilder2;

    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;

    using Enumerations = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using JobType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobType;
    using WorkOrderIndicationType = EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType;

    using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
    #endregion Using Directives

    public partial class CommonJobDetailsStepViewModel : WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        #region Private Methods

        /// <summary>
        /// The get selected guideline description.
        /// </summary>
        private void GetSelectedGuidelineDescription()
        {
            // Shows the long description of the chosen guideline template, or an empty string when
            // none is chosen, so the bound text never becomes null.
            this.GuidelineDescription = this.SelectedGuidelineTemplate != null
                ? this.SelectedGuidelineTemplate.LongDescription
                : string.Empty;
        }

        /// <summary>
        /// Clears the job interval values.
        /// </summary>
        private void ClearAndSetJobIntervalValues()
        {
            // first delete the pms vessel schedule value
            if (this.SharedObject.Entity.JobIntervalValue.Any())
            {
                // Entries that already carry a PjvId are only flagged as deleted and stay in the
                // collection. Entries without a PjvId are removed outright below.
                this.SharedObject.Entity.JobIntervalValue.Where(y => y.PjvId != null).ToList()
                    .ForEach(x => x.IsDeleted = true);
            }

            // now remove the generic schedule value for pjbid
            var genericIntervalValue =
                this.SharedObject.Entity.JobIntervalValue.Where(x => x.PjvId == null);
            if (genericIntervalValue != null && genericIntervalValue.Any())
            {
                // ToList takes a snapshot first, because removing items from the collection while
                // the lazy Where query is still enumerating it would invalidate the enumeration.
                foreach (var currIntervalValue in genericIntervalValue.ToList())
                {
                    this.SharedObject.Entity.JobIntervalValue.Remove(currIntervalValue);
                }
            }
        }

        /// <summary>
        /// The on selected job type changed.
        /// </summary>
        private void OnSelectedJobTypeChanged()
        {
            // Must run first: the else branch and the messages below read _isCertificateSelected,
            // which has to reflect the newly selected type.
            this.SetCertificateSelection();

            // If user had changed any options already which needs to be cleared confirmation will pop up
            if (this.ShouldUnmapAllComponents())
            {
                // When components must be unmapped, the accept or restore logic is left to
                // OnUnmapComponentDialogClosed, which the dialog's Closed callback points to. The
                // refresh steps after this if/else still run in both branches.
                this.VMService.DialogService.Confirm(this.GetUnmapComponentsDialogue());
            }
            else
            {
                if (this._isCertificateSelected)
                {
                    // The initial load keeps the IsRoundsJob value already stored on the shared
                    // object. Only a later change to a certificate type resets it.
                    if (!this._onInitialCertificateLoad)
                    {
                        this.SharedObject.IsRoundsJob = false;
                    }

                    // Certificate jobs get fixed defaults: approval flags set to No, calendar
                    // interval and completion-date scheduling. Any other type only updates the CBM
                    // state through SetCbtId.
                    this.SetCbtId();
                    this.SetFieldsToNo();
                    this.SetIntervalTypeToCalendar();
                    this.SetScheduleTypeToCompletionDate();
                }
                else
                {
                    this.SetCbtId();
                }
            }

            // The certificate message is held back on the very first call, which is treated as the
            // initial load.
            if (!this._onInitialCertificateLoad)
            {
                Messenger.Default.Send(this._isCertificateSelected, "CertificateJobChangedToken");
            }

            // Clearing the flag here means only the first call is treated as the initial load.
            // Every later call resets rounds and sends the certificate message.
            this._onInitialCertificateLoad = false;
            this.SetScheduleTypeEnability();
            this.SetRadioButtonsEnability();
            this.SetRoundsEnability();
            this.SetIndicationTypeId();
            this.SetJobTypeName();
            // Always broadcast, so listeners learn the CBM state even when it did not change.
            Messenger.Default.Send(this.IsCBMSelected, "ConditionBasedMonitoringJob");
        }

        /// <summary>
        /// Sets certificate based flag
        /// </summary>
        private void SetCertificateSelection()
        {
            // True only when a job type is selected and its identifier equals the
            // MachineryCertParticular key. A null selection counts as not a certificate.
            this._isCertificateSelected = this.SelectedJobType != null
                                   && this.SelectedJobType.Identifier
                                   == JobType.MachineryCertParticular.GetKeyValue();

            // Mirrored onto the shared object so other wizard steps can read the same flag.
            this.SharedObject.IsCertificatesSelected = this._isCertificateSelected;
        }

        /// <summary>
        /// Sets the indication type id based on job.
        /// </summary>
        private void SetIndicationTypeId()
        {
            this.SharedObject.Entity.IndicationtypeId = this.GetIndicationTypeId();
        }

        /// <summary>
        /// Gets the indication type id based on job.
        /// </summary>
        /// <returns></returns>
        private string GetIndicationTypeId()
        {
            // The checks run in order, so rounds wins over certificate and certificate wins over
            // reactive. For example, a rounds job that is also flagged as a certificate yields the
            // Rounds key. The result is null when none of the three applies.
            if (this.SharedObject.IsRoundsJob)
            {
                return WorkOrderIndicationType.Rounds.GetKeyValue();
            }

            if (this._isCertificateSelected)
            {
                return WorkOrderIndicationType.Certificates.GetKeyValue();
            }

            if (this.SharedObject.JobIntervalTypeId ==
                ScheduleJobIntervalType.Reactive.GetKeyValue())
            {
                return WorkOrderIndicationType.Reactive.GetKeyValue();
            }

            return null;
        }

        /// <summary>
        /// Checks if component unmap needs to be triggered based on below criteria 
        /// 1. If the previous selected job type is null and have component is mapped then need to trigger unmap
        /// 2. If the previous job type is not null and user has selected null for the current job type then need to clear the component
        /// </summary>
        private bool ShouldUnmapAllComponents()
        {
            // The null-conditional gives a null identifier when either type is unset, so a missing
            // previous type compares as "not running hours" and "not certificate".
            var previousJobTypeString = this.PreviousJobType?.Identifier;
            var selectedJobTypeString = this.SelectedJobType?.Identifier;
            var runningHours = JobType.RunningHours.GetKeyValue();
            var switchDropDown = JobType.MachineryCertParticular.GetKeyValue();

            // This matches any move into or out of running hours. For example, previous
            // RunningHours to selected Calendar, or previous null to selected RunningHours, both
            // return whether any component is mapped.
            if ((previousJobTypeString == runningHours && selectedJobTypeString != runningHours) ||
                (previousJobTypeString != runningHours && selectedJobTypeString == runningHours))
            {
                return this.SharedObject.IsComponentMapped;
            }

            // Moving into the certificate type from a type that is neither certificate nor running
            // hours asks for unmapping only when components are mapped and not all of them are
            // calendar based. Running hours to certificate is already handled above. Every other
            // transition returns false.
            if (previousJobTypeString != switchDropDown && previousJobTypeString != runningHours &&
                selectedJobTypeString == switchDropDown)
            {
                return this.SharedObject.IsComponentMapped && 
                       this.SharedObject.IsAllComponentsCalendarBased == false;
            }

            return false;
        }

        /// <summary>
        /// Method to set CBT ID based on selection.
        /// </summary>
        private void SetCbtId()
        {
            // Changing this will change the job template, so proper works needs to be taken here.
            this.IsCBMSelected = this.SelectedJobType != null
                       && this.SelectedJobType.Identifier ==
                       Enumerations.JobType.ConditionMonitoringTask.GetKeyValue();

            // The CbtId is dropped whenever the type is not condition monitoring. CheckIfOilJob,
            // CheckIfParameterAnalysisJob, GetMaintenanceAttributeType and
            // GetParameterTaskTemplates all read CbtId.
            if (!this.IsCBMSelected && !string.IsNullOrWhiteSpace(this.SharedObject.CbtId))
            {
                this.SharedObject.CbtId = null;
            }
        }

        /// <summary>
        /// The get unmap components dialogue.
        /// </summary>
        /// <returns>
        /// The <see cref="DialogParameters"/>.
        /// </returns>
        private DialogParameters GetUnmapComponentsDialogue()
        {
            // Builds a Yes/No confirmation. Closed hands the nullable result to
            // OnUnmapComponentDialogClosed.
            return new DialogParameters
                       {
                           Content =
                               "Mapped Components will get cleared, Do you still want to continue?",
                           CancelButtonContent = "No",
                           OkButtonContent = "Yes",
                           Closed = this.OnUnmapComponentDialogClosed
                       };
        }

        /// <summary>
        /// The on confirm selected changed.
        /// </summary>
        /// <param name="isYes">
        /// The is yes.
        /// </param>
        private void OnUnmapComponentDialogClosed(bool? isYes)
        {
            // A null result, such as the dialog being dismissed, is handled the same as No.
            if (Equals(isYes, true))
            {
                // The previous type advances only on acceptance, so the next
                // ShouldUnmapAllComponents call compares against the last accepted type.
                this.PreviousJobType = this.SelectedJobType;
                this.SetCbtId();
                this.SharedObject.IsCertificatesSelected = this._isCertificateSelected;

                // Certificate is rounds job if it is not any of below
                this.SharedObject.IsRoundsJob = !this._isCertificateSelected && !this._isCBMSelected;

                // _isCertificateSelected still holds the value computed for the new type in
                // OnSelectedJobTypeChanged. It is recomputed further down, after the branch.
                if (this._isCertificateSelected)
                {
                    this.SetFieldsToNo();
                    this.SetIntervalTypeToCalendar();
                    this.SetScheduleTypeToCompletionDate();
                }

                if (this.SharedObject.IsComponentMapped)
                {
                    // Mapped components are sent with the update token when all are calendar based
                    // or CBM is selected, and with the remove token otherwise. For example, mapped
                    // counter-based components with a certificate type selected produce
                    // "RemoveAllComponentsToken".
                    Messenger.Default.Send(
                        true,
                        (this.SharedObject.IsAllComponentsCalendarBased || this.IsCBMSelected)
                            ? "UpdateAllComponentsToken"
                            : "RemoveAllComponentsToken");
                }
            }
            else
            {
                // Restore the previous job type
                this._selectedJobType = this.PreviousJobType;
                // The backing field is assigned instead of the property, so the property setter is
                // not run again. Raising PropertyChanged makes the bound view show the restored
                // type.
                this.RaisePropertyChanged(() => this.SelectedJobType);
            }

            // Recomputed after the branch so every flag reflects whichever type ended up selected,
            // the new one or the restored one.
            this.SetCertificateSelection();
            this.SetScheduleTypeEnability();
            this.SetRadioButtonsEnability();
            this.SetRoundsEnability();
            this.SetIndicationTypeId();
            this.SetJobTypeName();
            Messenger.Default.Send(this.IsCBMSelected, "ConditionBasedMonitoringJob");
            // Unlike OnSelectedJobTypeChanged, the certificate message is always sent here.
            Messenger.Default.Send(this._isCertificateSelected, "CertificateJobChangedToken");
        }

        /// <summary>
        /// The set job type name.
        /// </summary>
        private void SetJobTypeName()
        {
            // Reads the backing field, so a restored type is named correctly. Both names become
            // null when no type or no CBM test is selected.
            this.SharedObject.JobTypeName = this._selectedJobType?.LongDescription;
            this.SharedObject.JobSubTypeName = this.SelectedCbmTest?.TaskName;
        }

        /// <summary>
        /// The on is cbm selected changed.
        /// </summary>
        private void OnIsCBMSelectedChanged()
        {
            // Leaving condition monitoring discards the chosen CBM test through its backing field,
            // then notifies the view that it is empty.
            if (!this._isCBMSelected)
            {
                this._selectedCbmTest = null;
                this.RaisePropertyChanged(() => this.SelectedCbmTest);
            }
        }


        /// <summary>
        /// The on is rounds changed.
        /// </summary>
        private void OnIsRoundsChanged()
        {
            // Does nothing until a shared object exists.
            if (this.SharedObject == null)
            {
                return;
            }

            // Rounds jobs receive the same fixed defaults as certificate jobs: approvals No,
            // calendar interval and completion-date scheduling.
            if (this.SharedObject.IsRoundsJob)
            {
                this.SetFieldsToNo();
                this.SetIntervalTypeToCalendar();
                this.SetScheduleTypeToCompletionDate();
            }

            this.SetScheduleTypeEnability();
            this.SetRadioButtonsEnability();
        }

        /// <summary>
        /// The set interval type enablity.
        /// </summary>
        private void SetIntervalTypeEnablity()
        {
            // The interval type stays editable only while none is selected. Once a value is set,
            // the choice is locked.
            this.IsIntervalTypeEnable = false;
            if (this.SelectedJobIntervalType == null)
            {
                this.IsIntervalTypeEnable = true;
            }
        }

        /// <summary>
        /// The set schedule type to completion date.
        /// </summary>
        private void SetScheduleTypeToCompletionDate()
        {
            // Requires ScheduleList to contain the completion-date entry; FirstOrDefault returns
            // null when it is absent and reading AttributeId then throws. The scheduling selector
            // is disabled afterwards, so the value stays fixed.
            this.ScheduleBasedOnIdentifier = this.ScheduleList
                .Where(
                    schedule =>
                        schedule.AttributeId
                        ==
                        ScheduleBasedOnType.CompletionDate.GetKeyValue()).FirstOrDefault().AttributeId;

            this.IsScheduleTaskBasedOnEnabled = false;
        }

        /// <summary>
        /// Sets the interval type to calendar.
        /// </summary>
        private void SetIntervalTypeToCalendar()
        {
            // setting interval to calendar for old work orders
            if (string.IsNullOrWhiteSpace(this.SharedObject.PjbId))
            {
                // The calendar interval is selected only when PjbId is empty. The result is null
                // if the list has no calendar entry.
                this.SelectedJobIntervalType = this.JobIntervalTypeList.FirstOrDefault(
                    interval =>
                        interval.AttributeId
                        == ScheduleJobIntervalType.Calendar.GetKeyValue());
            }

            // Runs in every case. After a calendar interval is found the selector becomes
            // disabled, but it stays enabled if no interval is selected.
            this.SetIntervalTypeEnablity();
        }

        /// <summary>
        /// Sets the fields to no.
        /// </summary>
        private void SetFieldsToNo()
        {
            // Sets all three approval answers to No for job kinds that do not ask for them.
            this.SharedObject.IsHeadofDepartmentYes = false;
            this.SharedObject.IsOfficeApprovalRequiredYes = false;
            this.SharedObject.IsHseAssessmentYes = false;
        }

        /// <summary>
        /// The set radio buttons enability.
        /// </summary>
        private void SetRadioButtonsEnability()
        {
            // All three approval radio groups are disabled unconditionally on every call.
            this.IsVesselApproverEnabled = this.IsOfficeApproverEnabled = this.IsHSEAssesmentEnabled = false;
        }

        /// <summary>
        /// The get additional parameters.
        /// </summary>
        private async Task GetAdditionalParameters()
        {
            // The oil grade lookup is built before the parallel fetches. The three loaders run
            // concurrently, and each receives its own call to GetCurrentCancellationToken.
            this.InitialiseOilGradeTypeLookup();

            // Lub, Fuel Oil, Hydraulic...
            await Task.WhenAll(
                this.GetOilSourceList(this.GetCurrentCancellationToken()),
                this.GetAnaliseByCompanyList(this.GetCurrentCancellationToken()),
                this.GetParameterTaskTemplates(this.GetCurrentCancellationToken()));
        }

        /// <summary>
        /// Method to get PMS Oil Source List
        /// </summary>
        /// <param name="token">  cancellation token parameter </param>
        /// <returns></returns>
        private async Task GetOilSourceList(CancellationToken token)
        {
            // RemoveIsBusy in the finally block releases the busy state whether the call
            // completes, is cancelled or throws.
            this.AddIsBusy();
            List<MaintenanceAttributeLookup> oilSourceList = null;
            try
            {
                // GetMaintenanceAttributeType decides whether fuel oil or lube oil grades are
                // requested. A cancellation is swallowed and leaves the list null, while any other
                // exception propagates after the finally block.
                oilSourceList = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(
                    new List<MaintenanceAttributeLookupCode>
                        {
                            this.GetMaintenanceAttributeType()
                        }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null or empty result still yields an empty collection, so OilSourceList is not
            // left null after a completed call.
            if (oilSourceList != null && oilSourceList.Any())
            {
                this.OilSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(
                        this.NavigationContext,
                        oilSourceList.Select(o => new MaintenanceAttributeLookupViewModel(o, this.NavigationContext)));
            }
            else
            {
                this.OilSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(
                        this.NavigationContext);
            }
        }

        /// <summary>
        /// Method to get maintenance attribute type.
        /// </summary>
        /// <returns></returns>
        private MaintenanceAttributeLookupCode GetMaintenanceAttributeType()
        {
            // Fuel oil grades are used only when the CbtId is the fuel oil analysis key. A missing
            // shared object or any other CbtId falls back to lube oil grades.
            return this._sharedObject != null
                   && this._sharedObject.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil
                       .GetKeyValue()
                       ? MaintenanceAttributeLookupCode.FuelOilGrade
                       : MaintenanceAttributeLookupCode.LubOilGrade;
        }

        /// <summary>
        /// The check if oil job.
        /// </summary>
        private bool CheckIfOilJob()
        {
            // True for either fluid analysis type, fuel oil or lube oil. False when there is no
            // shared object.
            return this._sharedObject != null
                   && (this._sharedObject.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil
                           .GetKeyValue()
                       || this._sharedObject.CbtId
                       == Enumerations.ConditionBasedMonitoringParameters.FluidAnalysisLubeOil
                               .GetKeyValue());
        }

        /// <summary>
        /// The check if round job.
        /// </summary>
        private bool CheckIfRoundJob()
        {
            // False when there is no shared object, so callers need no null check of their own.
            return this.SharedObject != null && this.SharedObject.IsRoundsJob;
        }

        private bool CheckIfParameterAnalysisJob()
        {
            // True only when the CbtId equals the parameter analysis key.
            return this._sharedObject != null
                   && this._sharedObject.CbtId == ConditionBasedMonitoringParameters.ParameterAnalysis.GetKeyValue();
        }

        /// <summary>
        /// Method to get Analysed By Company List
        /// </summary>
        /// <param name="token">  cancellation token parameter </param>
        private async Task GetAnaliseByCompanyList(CancellationToken token)
        {
            this.AddIsBusy();
            List<Lookup> companyList = null;
            try
            {
                // A cancellation is swallowed here, leaving the list null.
                companyList = await this.VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisCompanies(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Only null is replaced by an empty collection. An empty list from the service is
            // wrapped as it is.
            if (companyList != null)
            {
                this.AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>(
                        this.NavigationContext,
                        companyList);
            }
            else
            {
                this.AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>(this.NavigationContext);
            }
        }

        /// <summary>
        /// The initialise oil grade type lookup.
        /// </summary>
        private void InitialiseOilGradeTypeLookup()
        {
            // Checks the backing field so the lookup is built only once. Later calls keep the
            // existing instance, with its options All, Hydraulic and Lub.
            if (this._oilGradeTypeLookup == null)
            {
                this.OilGradeTypeLookup = new OilGradeTypeLookupControlViewModel(
                    this.NavigationContext,
                    new List<OillGradeTypeSpecification>
                        {
                            OillGradeTypeSpecification.All,
                            OillGradeTypeSpecification.Hydraulic,
                            OillGradeTypeSpecification.Lub
                        });
            }
        }

        /// <summary>
        /// The get parameter task templates.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        public async Task GetParameterTaskTemplates(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // No request is made without a CbtId. In that case, and on cancellation,
                // CbmTaskTemplates keeps whatever value it already had.
                if (this.SharedObject != null && !string.IsNullOrWhiteSpace(this.SharedObject.CbtId))
                {
                    this.CbmTaskTemplates =
                        await this.VMService.DataService.VesselServiceCoreAPI.GetCBMTaskTemplate(
                            this.SharedObject.CbtId,
                            token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        #region E-Permit

        /// <summary>
        /// The select recommended permits.
        /// </summary>
        private void SelectRecommendedPermits()
        {
            // Opens the permit dialog in view mode with multi-select enabled. The permits already
            // chosen are preselected, and OnEpermitsSelected receives the dialog's choice.
            var pmsNavigationParameter =
                new PMSNavigationParameter
                    {
                        ParentId =
                                           this.ID,
                        IsCreateEPermit =
                                           false,
                        OnEpermitsSelected
                                           =
                                           this
                                           .OnEpermitsSelected,
                        IsMultiSelectEnabled
                                           =
                                           true,
                        SelectedPermitTypes
                                           =
                                           this
                                           .FetchSelectedPermits(),
                        IsInViewMode =
                                           true
                    };

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDialog(
                this.NavigationContext,
                pmsNavigationParameter);
        }

        /// <summary>
        /// The fetch selected permits.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        private List<string> FetchSelectedPermits()
        {
            // Returns the identifiers of the selected permits, or null when the permit list has
            // not been loaded.
            if (this._permitTypeList != null)
            {
                return this._permitTypeList.Where(permit => permit.IsSelected)
                    .Select(permit => permit.Symptom.Identifier).ToList();
            }

            return null;
        }

        /// <summary>
        /// The on epermits selected.
        /// </summary>
        /// <param name="permitTypes">
        /// The permit types.
        /// </param>
        private void OnEpermitsSelected(List<string> permitTypes)
        {
            if (permitTypes != null && this._permitTypeList != null && this._permitTypeList.Any())
            {
                // Each permit is selected exactly when its identifier is in the returned list. For
                // example, permits A and B with returned ["B"] leave A cleared and B set. A null
                // result leaves the current selection unchanged.
                this._permitTypeList.ForEach(x => x.IsSelected = permitTypes.Any(y => y == x.Symptom.Identifier));
            }
        }

        #endregion E-Permit

        #region Original Source

        /// <summary>
        /// Method to get the original source
        /// </summary>
        private async Task GetOriginalSource(CancellationToken token)
        {
            this.AddIsBusy();
            List<MaintenanceAttributeLookup> result = null;
            try
            {
                // Requests only the SourceType attribute group. Cancellation leaves the result
                // null.
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(
                    new List<MaintenanceAttributeLookupCode>
                        {
                            MaintenanceAttributeLookupCode.SourceType
                        }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Results are appended to any existing list rather than replacing it, and the list is
            // created on first use.
            if (result != null && result.Any())
            {
                if (this.OriginalSourceList == null)
                {
                    this.OriginalSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(this.NavigationContext);
                }

                this.OriginalSourceList.AddRange(result);
            }

            // A stored origin source from the shared object becomes the selected identifier.
            if (this.SharedObject != null && !string.IsNullOrWhiteSpace(this.SharedObject.PJBOriginSource))
            {
                this.OriginalSourceIdentifier = this.SharedObject.PJBOriginSource;
                if (this.OriginalSourceList.Any(x => x.AttributeId == this.OriginalSourceIdentifier))
                {
                    // The display name is copied to the shared data only when the stored
                    // identifier matches a loaded attribute.
                    this.SharedData.OriginSourceTypeName = this.OriginalSourceList.FirstOrDefault(
                            x =>
                                x.AttributeId
                                == this.OriginalSourceIdentifier)
                        .AttributeName;
                }
            }
        }

        #endregion Original Source

        #region Parameters

        /// <summary>
        /// Method to get the Parameters
        /// </summary>
        private async Task GetParametersValues(CancellationToken token)
        {
            // The whole fetch is skipped when there is no shared data to fill.
            if (this.SharedData != null)
            {
                this.AddIsBusy();
                List<MaintenanceAttributeLookup> result = null;
                try
                {
                    result = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(
                        new List<MaintenanceAttributeLookupCode>
                            {
                                MaintenanceAttributeLookupCode.AdditionalParameter
                            }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    result.ForEach(
                        x =>
                            {
                                // Finds the saved parameter whose MlaIdAttribute equals this
                                // attribute's id. Any missing link in the SharedObject to Entity
                                // to AdditionalParameter chain yields null.
                                var value = this.SharedObject != null
                                                     && this
                                                            .SharedObject
                                                            .Entity
                                                            !=
                                                            null
                                                     && this
                                                            .SharedObject
                                                            .Entity
                                                            .AdditionalParameter
                                                            !=
                                                            null
                                                     ? this
                                                           .SharedObject
                                                           .Entity
                                                           .AdditionalParameter
                                                           .FirstOrDefault(
                                                               y =>
                                                               y
                                                                   .MlaIdAttribute
                                                               == x.AttributeId)
                                                     : null;

                                // The target collection is created lazily on the first attribute.
                                // Later entries are appended and never cleared.
                                if (this.SharedData.AdditionalParameter == null)
                                {
                                    this.SharedData.AdditionalParameter = new SpecialisedObservableCollection<PmsAttributeParameter>();
                                }

                                // Each attribute is added by name with its saved BitValue,
                                // defaulting to false. For example, an attribute with no saved
                                // match is added unchecked.
                                this.SharedData.AdditionalParameter.Add(
                                    new PmsAttributeParameter
                                        {
                                            AttributeName =
                                                                        x.AttributeName,
                                            BitValue =
                                                                        value != null
                                                                            ? value.BitValue
                                                                            : false
                                        });
                            });
                }
            }
        }

        #endregion Parameters

        /// <summary>
        /// Clear Fields
        /// </summary>
        private void ClearData()
        {
            // Turns off all six interval mode flags before the values are cleared.
            this.IsCalendarBased = false;
            this.IsCounterBased = false;
            this.IsCalendarVsSingleCounter = false;
            this.IsMultipleCounter = false;
            this.IsRunningHoursRange = false;
            this.IsCalendarRange = false;

            // Nulls every calendar, counter, running-hours, revolution, event and range value,
            // leaving no stale figures from the previous mode.
            this.Calendar = null;
            this.SelectedCalendar = null;
            this.Counter = null;
            this.SelectedCounter = null;
            this.RunningHoursValue = null;
            this.RevolutionValue = null;
            this.EventsValue = null;
            this.RunningHoursFromValue = null;
            this.RunningHoursToValue = null;
            this.CalendarFromValue = null;
            this.CalendarToValue = null;
        }
        #endregion Private Methods
    }
}
