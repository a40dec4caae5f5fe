/*
 * Runs the later steps of the plan dialog: guidance attachments, safety precautions, the
 * checklist, requirement links, location lookup, risk factor and the final save. Child view models
 * are built once, on first use, and given callbacks into this class, so that edits in them
 * re-check commands and validation indicators. The risk factor is taken from the checklist
 * answers, may be raised by server rules, and is resolved against _riskFactorList. When
 * SharedObject reports a successful save, links, safety precautions and attachments are saved
 * together, and only then are dirty flags cleared, the saved event raised and the dialog closed.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecaution;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class PlanCOWDialogViewModel : BaseNavigationViewModel
    {
        private void RefreshGuidanceDocuments()
        {
            // Each AddIsBusy here is matched by a RemoveIsBusy at the end, so the busy indicator
            // covers the attachment refresh.
            AddIsBusy();
            // The collection is built only on the first call, and later calls reuse it.
            if (GuidanceAttachments is null)
            {
                GuidanceAttachments =
                    new DocumentDetailCollectionViewModel(NavigationContext,
                        new AttachmentParameters
                        {
                            DocumentSubModule = SubModule.PlannedMaintenance,
                            Category = DocumentCategory.PlannedMaintenanceGuidelines,
                            EtxId = "GLAS00000084"
                        });
            }

            // Vessel and source ids are set again on every call, so a later refresh loads
            // attachments for the current vessel and job.
            if (GuidanceAttachments != null && GuidanceAttachments.Parameters != null)
            {
                GuidanceAttachments.Parameters.VesselId = _vesselId;
                GuidanceAttachments.Parameters.SourceId = _jobId;
            }

            // Refresh runs on every call, whether the collection is new or reused.
            GuidanceAttachments.Refresh();
            RemoveIsBusy();
        }

        private async Task InitialiseSafetyPrecautions()
        {
            // Only the first call builds and loads the safety precautions. Later calls do nothing,
            // so IsViewMode is not worked out again if the status changes afterwards.
            if (SafetyPrecaution == null)
            {
                SafetyPrecaution = new SafetyPrecautionViewModel(NavigationContext, _vesselId,  _sourceId,
                    EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkPlanning));

                // The section is read-only when the dialog is in view mode, or when the status is
                // neither Active nor AwaitingApproval. For example, an Active job with
                // _isInViewMode false is editable, while any other status value, including none,
                // makes the section read-only.
                SafetyPrecaution.IsViewMode = _isInViewMode || (_workPlanningStatusId !=
                                                                EnumsHelper.GetKeyValue(
                                                                    WorkPlanningStatus.Active) &&
                                                                _workPlanningStatusId !=
                                                                EnumsHelper.GetKeyValue(
                                                                    WorkPlanningStatus.AwaitingApproval));

                // Edits made inside the safety precaution view call back here to re-check commands
                // and update the validation indicator.
                SafetyPrecaution.ExternalChanges += RaiseSafetyPrecautionsExternalChanges;
                AddIsBusy();
                await SafetyPrecaution.Refresh();
                RemoveIsBusy();
            }
        }

        private void RaiseSafetyPrecautionsExternalChanges()
        {
            RaiseCommandChanges();
            SetSafetyPrecautionsValidationIndication();
        }
         
        private void ViewSpares()
        {
            // The spares screen always opens read-only, whatever mode this dialog is in, and
            // _sourceId is passed as the work order id.
            PMSNavigationParameter param = new PMSNavigationParameter
            {
                ScheduleTaskId = _scheduleTaskId,
                VesselId = _vesselId,
                ComponentId = _componentId,
                WorkOrderId = _sourceId,
                IsInViewMode = true
            };

            VMService.ModuleNavigationService.PlannedMaintenance
                .NavigateWorkOrderRequiredSpares(NavigationContext, param);
        }

        private async Task GetWorkPlanningLocations(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<WorkPlanningLocationDetail> workPlanningLocations = new List<WorkPlanningLocationDetail>();
            try
            {
                // If the request is cancelled, the exception is swallowed and the list stays
                // empty. The busy indicator is still cleared in the finally block.
                workPlanningLocations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(cancelToken);
            }
            catch(OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result keeps the existing WorkPlanningLocations collection, so a
            // cancelled or empty load never clears locations that were loaded before.
            if (workPlanningLocations != null && workPlanningLocations.Any())
            {
                WorkPlanningLocations =
                    new SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel>(
                        NavigationContext,
                        workPlanningLocations.Select(x =>
                            new WorkPlanningLocationDetailViewModel(x, NavigationContext)));
            }

            if(SharedObject != null)
            {
                if(WorkPlanningLocations != null && WorkPlanningLocations.Any())
                {
                    // The selection is matched by PigId against SharedObject.LocationId. It
                    // becomes null when there is no match or no locations are loaded.
                    SharedObject.SelectedLocation =
                        WorkPlanningLocations.FirstOrDefault(x => x.PigId == SharedObject.LocationId);
                }
                else
                {
                    SharedObject.SelectedLocation = null;
                }
            }
        }


        void OnSharedObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on SharedObject re-checks whether the commands can run.
            RaiseCommandChanges();
        }

        async void SharedObject_SaveExecuted(object sender, EventArgs<bool> e)
        {
            // The follow-up saves run only when the event reports true. A null argument or false
            // does nothing.
            if (e != null && e.Data)
            {
                // The task is awaited, so any exception from saving is rethrown here on the
                // calling context instead of going unobserved.
                await SaveExecutedAsync();
            }
        }

        private async Task SaveExecutedAsync()
        {
            // The three saves run at the same time. If any of them throws, WhenAll rethrows once
            // all have finished, and the clear, notify and close steps below are skipped.
            await Task.WhenAll(SaveRequiredLinks(),
                SaveSafetyPrecautionAsync(),
                UploadAttachments());

            ClearAllIsDirty();
            RaiseOnWorkPlanningJobSaved();
            CloseAfterSave();
        }

        public async Task SaveSafetyPrecautionAsync()
        {
            // Nothing is saved unless the safety precaution view reports a change. The save
            // response is not checked.
            if (SafetyPrecaution != null && SafetyPrecaution.IsSafetyPrecautionUpdated())
            {
                AddIsBusy();
                var response = await SafetyPrecaution.SaveSafetyPrecautions();
                RemoveIsBusy();
            }
        }

        private async Task SaveRequiredLinks()
        {
            if (_requirementLinksView != null)
            {
                // Module associations are saved against PpwId and awaited before HSE linking
                // starts. For HSE linking, a job whose source is a work order links by SourceId;
                // any other source links by PpwId.
                await _requirementLinksView.SaveVesselModuleAssociations(SharedObject.PpwId);
                await _requirementLinksView.SaveHseLinking(_sourceTypeId ==
                                                           EnumsHelper.GetKeyValue(
                                                               WorkPlanningSource.WorkOrder)
                    ? SharedObject.SourceId
                    : SharedObject.PpwId);

                if (SharedObject.IsWorkOrder)
                {
                    //NOTE: no primary linking for work order given ----- not needed
                }
            }
        }

        private void RaiseOnWorkPlanningJobSaved()
        {
            // Subscribers receive PpwId, or null when there is no SharedObject.
            OnWorkPlanningJobSaved?.Invoke(SharedObject?.PpwId);
        }

        private async Task InitialiseChecklistView()
        {
            // The step counter goes up on every call, even when the view already exists. The
            // number is passed to the view only when the view is first built.
            ++_stepCounter;
            if (ChecklistView == null)
            {
                // Earlier checklist responses are carried over only when the job is a copy;
                // otherwise the checklist starts without them.
                List<WorkPlanningChecklistResponse> checklistResponses = _isCopy && SharedObject != null &&
                    SharedObject.Entity != null
                    ? SharedObject.Entity.Checklist
                    : null;

                // Answering a checklist question rebuilds the required link buttons, and section
                // validity is reported through SetChecklistValidationIndication.
                ChecklistView =
                    new AdhocJobCheckListViewModel(NavigationContext, _isInViewMode, _stepCounter, checklistResponses,
                        _previousCOWChecklist)
                    {
                        RaiseExternalChanges = AddRequiredLinkButtonsOnChecklistAnswered,
                        CheckBookmarkSectionIsValid = SetChecklistValidationIndication
                    };
            }

            // Unlike the links view, the checklist is refreshed from SharedObject on every call.
            await ChecklistView.Refresh(SharedObject);
        }

        private void AddRequiredLinkButtonsOnChecklistAnswered()
        {
            if(_requirementLinksView != null)
            {
                // The lists of links to add and links to link are rebuilt from the current
                // answers, and then the links view is told that its links changed.
                _requirementLinksView.InitialiseRequirementLinksToAdd();
                _requirementLinksView.InitialiseRequirementLinksToLink();
                _requirementLinksView.OnRequirementLinksChanges();
            }

            RaiseCommandChanges();
        }

        private async Task InitialiseRequirementLinksView()
        {
            // The step counter is incremented here too, so this step's number depends on how many
            // step initialisers ran before it.
            ++_stepCounter;
            if (_requirementLinksView == null)
            {
                // The JSA id of the work order, if any, goes to the links view. It is null when
                // WorkOrderDetail is not loaded.
                string workOrderJsaId = WorkOrderDetail?.JsaId;
                RequirementLinksView = new AdhocJobLinksViewModel(NavigationContext, _vesselId, _isInViewMode, _stepCounter,
                    _sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder), workOrderJsaId)
                {
                     RaiseExternalChanges = UpdateRequirementLinkSummary,
                     OnCreateJsaRequest = SetAdhocJobDataForJsa,
                     OnRequirementLinksChanges = SetRequiredLinksInTaskBreakdown,
                     OnJsaTaskBreakdownListChanges = SetTaskBreakdownListFromMappedJSA, 
                    CheckBookmarkSectionIsValid = SetLinksValidationIndication
                };

                // Unlike the checklist, the links view is refreshed only when it is first created.
                await RequirementLinksView.Refresh(SharedObject);
            }
             
        }
          
        /// <summary>
        /// Sets the risk factor from the highest CowRiskCount among checklist items answered Yes,
        /// then lets the server rules raise it further. This happens only while the job has no
        /// status, or is Awaiting Approval or Active.
        /// </summary>
        private async Task SetRiskFactorAccordingToChecklist()
        {
            if (SharedObject != null && SharedObject.ChecklistCollection != null && SharedObject.ChecklistCollection.Any()
                      && (string.IsNullOrWhiteSpace(SharedObject.StatusId) || SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval)
                      || SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Active)))
            {
                // Example: items answered Yes with counts 2 and 5 and an item answered No with
                // count 7 give a maximum of 5, with the risk factor of the count-5 item.
                _cowMaxRiskCount = 0;
                _mlaIdRiskfactor = null;
                SharedObject.ChecklistCollection.ForEach(x =>
                {
                    // The comparison is strict, so on a tie the first item found keeps its risk
                    // factor. The stored maximum is reset before each pass, so every run reflects
                    // the current answers.
                    if (x.BooleanAnswerYes && x.CowRiskCount > _cowMaxRiskCount)
                    {
                        _cowMaxRiskCount = x.CowRiskCount;
                        _mlaIdRiskfactor = x.MlaIdRiskFactor;
                    }
                });

                // If no item was answered Yes, the stored risk factor id stays null and no match
                // is found. The job then keeps its current risk factor, name and colour.
                if(_riskFactorList != null && _riskFactorList.Any(x => x.MlaIdRiskFactor == _mlaIdRiskfactor))
                {
                    SharedObject.MlaIdRiskFactor =
                        _riskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).MlaIdRiskFactor;
                    SharedObject.RiskFactorName =
                        _riskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).RiskFactorDescription;
                    SharedObject.RiskColor =
                        _riskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).RiskColor;
                }
                

            }

            // The server rules are checked for the same statuses even when the checklist is empty,
            // so link-based rules can still set a risk factor.
            if (SharedObject != null && (string.IsNullOrWhiteSpace(SharedObject.StatusId) || SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval)
                  || SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Active)))
            {
                await UpdateRiskFactorAsPerRulesAsync();
            }
        }

        public async Task UpdateRiskFactorAsPerRulesAsync()
        {
            // Cancellation through this token is caught below and leaves the response null, so the
            // risk factor stays as it is.
            CancellationToken token = GetCurrentCancellationToken();
            // MaxRiskFactorRatId comes from the linked risk assessment when there is one,
            // otherwise from the links view itself. It is null when the links view has not been
            // built.
            COWRiskFactorRulesRequest request = new COWRiskFactorRulesRequest
            {
                IsForAdhocJob = false,
                RequiresJSA = SharedObject.IsJsaRequired,
                RequiresPermit = SharedObject.IsPermitRequired,
                MaxRiskFactorRatId = _requirementLinksView?.RiskAssessment != null ? _requirementLinksView?.RiskAssessment?.MaxRiskFactorRatId : _requirementLinksView?.MaxRiskFactorRatId
            };

            COWRiskFactorRulesResponse response = null;
            try
            {
                if(request != null)
                {
                    response = await VMService.DataService.VesselPMSService.GetCOWRiskFactorRules(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }

            if(response != null)
            {
                // The server result replaces the checklist result only if its count is strictly
                // higher. For example, a checklist maximum of 3 and a server count of 5 give the
                // server's factor, while a server count of 3 keeps the checklist's factor. When
                // this public method is called on its own, the comparison uses the maximum from
                // the last checklist pass.
                if (response.CowRiskCount > _cowMaxRiskCount)
                {
                    _cowMaxRiskCount = response.CowRiskCount;
                    _mlaIdRiskfactor = response.COWRiskFactorId;
                }

                if (_riskFactorList != null && _riskFactorList.Any(x => x.MlaIdRiskFactor == _mlaIdRiskfactor))
                {
                    SharedObject.MlaIdRiskFactor =
                        _riskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).MlaIdRiskFactor;
                    SharedObject.RiskFactorName =
                        _riskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).RiskFactorDescription;
                    SharedObject.RiskColor =
                        _riskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == _mlaIdRiskfactor).RiskColor;
                }
            }
            
           
        }

        private void SetTaskBreakdownListFromMappedJSA(bool canUpdateTaskList)
        {
            // Nothing happens until both the task breakdown view and the links view exist. The
            // flag is passed through and decides whether the task list may be updated.
            if(_taskBreakdownView != null && _requirementLinksView != null)
            {
                _taskBreakdownView.SetTaskBreakdownList(_requirementLinksView.TaskBreakdownListFromMappedJSA, canUpdateTaskList);
            }
        }

        private void UpdateRequirementLinkSummary()
        {
            // Requirements found to be satisfied are only ever marked mapped here. None is set
            // back to unmapped when a link is removed.
            if(_requirementLinksView != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any())
            {
                if(_requirementLinksView.LinkedJsaDetails != null)
                {
                    var linkedJSasRequirement = SharedObject.RequiredLinks.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.LinkedJsas));
                    if (linkedJSasRequirement != null)
                    {
                        linkedJSasRequirement.IsMapped = true;
                    }
                }

                if(_requirementLinksView.RiskAssessment != null)
                {
                    var riskAssessmentRequirement = SharedObject.RequiredLinks.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.RiskAssessment));
                    if (riskAssessmentRequirement != null)
                    {
                        riskAssessmentRequirement.IsMapped = true;
                    }
                }

                if(_requirementLinksView.LinkedPermits != null && _requirementLinksView.LinkedPermits.Any())
                {
                    _requirementLinksView.LinkedPermits.ToList().ForEach(x =>
                   {
                       // Each linked permit marks the requirement whose Identifier equals the
                       // permit's VlkIdAttribute. Permits with no matching requirement are
                       // ignored.
                       var permitRequirement = SharedObject.RequiredLinks.FirstOrDefault(y => y.Identifier == x.VlkIdAttribute);

                       if (permitRequirement != null)
                       {
                           permitRequirement.IsMapped = true;
                       }
                   });
                }
            }
            // Commands are re-checked on every call, even when nothing was marked.
            RaiseCommandChanges();
        }
    }
}
