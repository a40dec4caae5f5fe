/*
 * Loads the job details tab's dropdown data concurrently under one shared cancellation token: job
 * types, CBM tasks with guideline templates, permits and original sources. Each loader marks the
 * tab busy around its service call and swallows cancellation, then fills only what it received.
 * The file also prepares the attachments collection and its change events. It handles a change of
 * CBM test: for a job with mapped components it asks for confirmation first, then updates the
 * shared object, broadcasts the matching CBM parameter through the messenger and resets the
 * standard description; declining restores the previous test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    /// <summary>
    /// JobDetailsTab ViewModel Class
    /// </summary>
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region "Methods"
        /// <summary>
        /// Any earlier token is released before a new one is created, and all four loaders receive
        /// this same token. Task.WhenAll finishes only when every loader has finished. Because each
        /// loader catches OperationCanceledException itself, cancellation does not fault this
        /// await.
        /// </summary>
        private async Task GetDropdownValues()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            //Optimize API calls using Parallel manner.
            await Task.WhenAll(
             GetJobTypes(token),
             GetJobDropDownsBasedOnAttributes(token),
             GetPermitsList(token),
             GetOriginalSource(token)
             );
        }


        /// <summary>
        /// The collection is created only when none exists yet. Every call then writes the current
        /// vessel id and the PjbId (null when SharedObject is null) into its parameters, refreshes
        /// it and subscribes the handlers.
        /// </summary>
        private void InitialseAttachments()
        {
            if (Attachments == null)
            {
                // Creating @Job - No SourceId
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters { IsFinalSave = false, DocumentSubModule = SubModule.MaintenanceJob, Category = DocumentCategory.PlannedMaintenance, EtxId = "GLAS00000084", HasDocumentManagerLinking = true, IsAuditLog = true });
            }

            if (Attachments != null && Attachments.Parameters != null)
            {
                Attachments.Parameters.VesselId = _vesselId;
                Attachments.Parameters.SourceId = SharedObject?.PjbId;
            }

            // Attachments is never null here, because it was created above if missing.
            Attachments.Refresh();

            Attachments.OnRefreshComplete += OnRefreshComplete;
            Attachments.OnDocumentCollectionChanged += RaiseValueChanged;
        }

        /// <summary>
        /// The property-value handler is added only after a refresh and only outside view mode. As
        /// a result, value changes made in view mode never raise RaiseValueChanged.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (Attachments != null && !_isInViewMode)
            {
                // Attach handlers only once Attachments have loaded
                Attachments.OnPropertyValuesChanged += RaiseValueChanged;
            }
        }
        /// <summary>
        /// Confirmation is asked only when components are mapped, it has not been asked already,
        /// the job is not being copied, and the previous test had a non-blank CbtId. In every other
        /// case the new test is applied at once.
        /// </summary>
        private void OnSelectedCbmTestChanged(CBMTask previousCBMTest)
        {

            if(SharedObject.IsComponentMapped && !_isConfirmationAsked && !_createCopy && previousCBMTest != null && !string.IsNullOrWhiteSpace(previousCBMTest.CbtId))
            {
                DialogParameters parameters = new DialogParameters()
                {
                    Content = "All data for mapped components will be removed and will be required to be updated on the  Schedule Task level. Would you like to continue with Job type change?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",

                    Closed = delegate (bool? Value)
                    {
                        // A null result, meaning the dialog closed without a choice, is treated
                        // the same as No.
                        if (Equals(Value, true))
                        {
                            SharedObject.JobSubTypeName = SelectedCbmTest != null ? SelectedCbmTest.TaskName : null;
                            SharedObject.CbtId = SelectedCbmTest != null ? SelectedCbmTest.CbtId : null;

                            SetIntervalForFuelAndLubeOil();

                            if (SelectedCbmTest != null)
                            {
                                // A new nullable enum starts as null. It stays null, and null is
                                // broadcast, when no enum member's key value equals the CbtId.
                                ConditionBasedMonitoringParameters? CBM = new ConditionBasedMonitoringParameters?();

                                // The loop stops at the first ConditionBasedMonitoringParameters
                                // member whose key value equals the selected CbtId.
                                foreach (ConditionBasedMonitoringParameters item in Enum.GetValues(typeof(ConditionBasedMonitoringParameters)))
                                {
                                    if (EnumsHelper.GetKeyValue(item) == SelectedCbmTest.CbtId)
                                    {
                                        CBM = item;
                                        break;
                                    }
                                }

                                Messenger.Default.Send(CBM, "ConditionBasedMonitoringJob");

                                SetStandardDescriptionBasedOnCBM();
                            }
                            else
                            {
                                StandardDescription = "";
                                SelectedGuidelineTemplate = null;
                                Messenger.Default.Send(null as ConditionBasedMonitoringParameters?, "ConditionBasedMonitoringJob");                                
                            }
                            // Listeners are told to update all components only on this confirmed
                            // path, because the warning says mapped component data will be
                            // removed.
                            Messenger.Default.Send(true, "UpdateAllComponentsToken");
                        }
                        else
                        {
                            // Assigning the backing field does not run the property setter.
                            // PropertyChanged is then raised by hand so the view shows the
                            // previous test again.
                            _selectedCbmTest = previousCBMTest;
                            this.RaisePropertyChanged(() => SelectedCbmTest);
                            SharedObject.JobSubTypeName = SelectedCbmTest != null ? SelectedCbmTest.TaskName : null;
                            SharedObject.CbtId = SelectedCbmTest != null ? SelectedCbmTest.CbtId : null;
                        }
                    }
                };

                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                // Unlike the confirmed path, this path also sends OnCbmChangedToken, and only when
                // a matching enum member is found.
                SharedObject.JobSubTypeName = SelectedCbmTest != null ? SelectedCbmTest.TaskName : null;
                SharedObject.CbtId = SelectedCbmTest != null ? SelectedCbmTest.CbtId : null;

                SetIntervalForFuelAndLubeOil();

                if (SelectedCbmTest != null)
                {
                    ConditionBasedMonitoringParameters? CBM = new ConditionBasedMonitoringParameters?();

                    foreach (ConditionBasedMonitoringParameters item in Enum.GetValues(typeof(ConditionBasedMonitoringParameters)))
                    {
                        if (EnumsHelper.GetKeyValue(item) == SelectedCbmTest.CbtId)
                        {
                            CBM = item;
                            Messenger.Default.Send(true, "OnCbmChangedToken");
                            break;
                        }
                    }

                    Messenger.Default.Send(CBM, "ConditionBasedMonitoringJob");

                    SetStandardDescriptionBasedOnCBM();
                }

                else
                {
                    StandardDescription = "";
                    SelectedGuidelineTemplate = null;
                    Messenger.Default.Send(null as ConditionBasedMonitoringParameters?, "ConditionBasedMonitoringJob");
                }
            }
        }

        /// <summary>
        /// Always returns false, whatever the field values are.
        /// </summary>
        public bool CheckRequiredFieldsfilled()
        {
            return false;
        }

        /// <summary>
        /// Any property change on a subscribed item is forwarded as a value change of the tab.
        /// </summary>
        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseValueChanged();
        }

        /// <summary>
        /// Does nothing when no test is selected. Otherwise it picks the guideline template whose
        /// Identifier equals the test's TemplateId, or null when none matches. It then writes the
        /// description into the backing field and raises PropertyChanged.
        /// </summary>
        private void SetStandardDescriptionBasedOnCBM()
        {
            if (SelectedCbmTest != null)
            {
                if (GuidelineTemplateList != null && GuidelineTemplateList.Any())
                {
                    SelectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == SelectedCbmTest.TemplateId).FirstOrDefault();
                }

                _standardDescription = SelectedCbmTest.TaskDescription;
                this.RaisePropertyChanged(() => StandardDescription);
            }
        }

        /// <summary>
        /// Keeps SharedObject.PgrId and the local system area id equal to the same category id.
        /// </summary>
        private void SetCategoryId(string categoryId)
        {
            SharedObject.PgrId = categoryId;
            _selectedSystemAreaId = categoryId;
        }

        /// <summary>
        /// Gets Permit List
        /// </summary>
        private async Task GetPermitsList(CancellationToken token)
        {
            AddIsBusy();
            // The list starts empty, so a cancelled call skips the rebuild below and keeps any
            // existing PermitTypeList.
            List<VesselEPermitHierarchyResponse> permits = new List<VesselEPermitHierarchyResponse>();
            VesselEPermitHierarchyRequest request = new VesselEPermitHierarchyRequest();
            request.VesselId = _vesselId;
            try
            {
                permits = await VMService.DataService.VesselJSAService.GetVesselEPermitHierarchy(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // PermitTypeList is replaced, not appended to, and only when the service returned
            // permits. Each permit is pre-selected when the entity's RecommendedPermitList holds
            // its parent id, and selecting it calls OnPermitSelectionChanged.
            if (permits != null && permits.Any())
            {
                PermitTypeList = new SpecialisedObservableCollection<SymptomsWrapper<Lookup>>(NavigationContext);
                foreach (VesselEPermitHierarchyResponse permit in permits)
                {
                    SymptomsWrapper<Lookup> tempPermit = new SymptomsWrapper<Lookup>()
                    {
                        IsSelected = _sharedObject != null && _sharedObject.Entity != null && _sharedObject.Entity.RecommendedPermitList != null && _sharedObject.Entity.RecommendedPermitList.Any(rp => rp.PermitId == permit.EpmParentId),
                        Symptom = new Lookup()
                        {
                            Identifier = permit.EpmParentId,
                            Description = permit.EpmParentName
                        },
                        OnSelected = OnPermitSelectionChanged
                    };
                    PermitTypeList.Add(tempPermit);
                }
            }
            // This runs even when no permits came back, so the selected permits are resynced in
            // every case.
            SetSelectedPermits();
        }

        /// <summary>
        /// Gets Original Source List
        /// </summary>
        private async Task GetOriginalSource(CancellationToken token)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.OrginalSource }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Results are appended to an existing list with AddRange; the list is created only
            // when it is null.
            if (result != null && result.Any())
            {
                if(OriginalSourceList == null)
                {
                    OriginalSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                }
                OriginalSourceList.AddRange(result);
            }

            // OriginSourceId comes from the shared object whenever that value is non-blank, even
            // if the lookup returned nothing.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PJBOriginSource))
            {
                OriginSourceId = SharedObject.PJBOriginSource;
            }
        }

        /// <summary>
        /// Occures when Permited Aoolication is changed 
        /// </summary>
        private void OnPermitSelectionChanged()
        {
            // The tab is marked dirty and a value change is raised before the selected permits are
            // rebuilt from the wrappers' IsSelected flags.
            AddIsDirty();
            RaiseValueChanged();
            SetSelectedPermits();
        }
        private async Task GetJobDropDownsBasedOnAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> guidelineList = null;
            List<CBMTask> cbmTypeList = null;
            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();

            lookupCodes.Add(JobAttributeEnum.ConditionBasedMonitoringParameter);
            lookupCodes.Add(JobAttributeEnum.StandardJobTemplate);

            try
            {                
                // The two calls run one after the other. Cancellation during the first leaves both
                // lists null, so neither dropdown is rebuilt.
                guidelineList = await VMService.DataService.VesselServiceCoreAPI.GetJobDescriptionGuideline(token);
                 cbmTypeList = await VMService.DataService.VesselServiceCoreAPI.GetCBMTasks(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if(cbmTypeList != null)
            {
                // Vibration, acoustic, temperature, pressure and lube-oil fluid analysis tasks are
                // removed before the list is shown, so the user cannot select them.
                cbmTypeList.RemoveAll(x => (x.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue() || x.CbtId == ConditionBasedMonitoringParameters.AcousticAnalysis.GetKeyValue() || x.CbtId == ConditionBasedMonitoringParameters.Temperature.GetKeyValue() || x.CbtId == ConditionBasedMonitoringParameters.Pressure.GetKeyValue()) || (x.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue()));

                CbmTaskTypeList = new SpecialisedObservableCollection<CBMTask>(NavigationContext, cbmTypeList);

                if (CbmTaskTypeList.Any())
                {
                    // The backing field is set directly, so OnSelectedCbmTestChanged's
                    // confirmation is not triggered on load. A test whose CbtId matches nothing
                    // leaves the selection null.
                    _selectedCbmTest = _cbmTaskTypeList.FirstOrDefault(cbmType => cbmType.CbtId == SharedObject.CbtId);
                    // Example: when the stored CbtId is the key of Bearing or Fuel,
                    // IsVesselApproverEnabled becomes false. For any other test it is left as it
                    // was.
                    if (_selectedCbmTest != null && (_selectedCbmTest.CbtId == ConditionBasedMonitoringParameters.Bearing.GetKeyValue() || _selectedCbmTest.CbtId == ConditionBasedMonitoringParameters.Fuel.GetKeyValue()))
                    {
                        IsVesselApproverEnabled = false;
                    }
                    SharedObject.JobSubTypeName = _selectedCbmTest != null ? _selectedCbmTest.TaskName : null;
                    this.RaisePropertyChanged(() => SelectedCbmTest);
                }
            }

            if (guidelineList != null && guidelineList.Any())
            {
                GuidelineTemplateList = new SpecialisedObservableCollection<Lookup>(guidelineList);
            }
            // SetJobDetails runs only when the shared object has a non-blank PjbId, and after the
            // CBM and guideline lists are set. The other loaders run concurrently, so this call
            // does not wait for them.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId))
            {
                SetJobDetails();
            }
        }

        /// <summary>
        /// Gets job types
        /// </summary>
        private async Task GetJobTypes(CancellationToken token)
        {
            // Only job types for MaintenanceType.Planned are requested.
            AddIsBusy();
            List<Lookup> jobTypeList = new List<Lookup>();
            try
            {
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.Planned, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // JobTypeList is replaced only when the result is non-empty. A cancelled or empty call
            // leaves the previous list in place.
            if (jobTypeList != null && jobTypeList.Any())
            {
                JobTypeList = new SpecialisedObservableCollection<Lookup>(jobTypeList);
            }
        }
        #endregion
    }
}
