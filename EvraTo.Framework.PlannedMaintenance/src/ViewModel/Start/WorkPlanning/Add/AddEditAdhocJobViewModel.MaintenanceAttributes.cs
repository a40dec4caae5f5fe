/*
 * Supports the add/edit ad hoc job screen by keeping its state in step with the shared job object:
 * it marks required links as mapped, builds a detail model for the job safety analysis, clears
 * dirty flags across sub-views and parent navigation contexts, turns the work planning status into
 * stage flags, and prepares the issuing authority approval sub-view. It also loads maintenance
 * attribute lookups (risk factors, permit-authority risk assessment activities and communication
 * protocol methods) into view properties. Most of these methods share the SharedObject instance
 * and the sub-view fields. Link and stage updates end with RaiseCommandChanges so that command
 * availability is re-evaluated.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using WorkPlanningManagementResources = EvraTo.Framework.Resource.Marine.WorkPlanningManagementResources;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class AddEditAdhocJobViewModel : BaseNavigationViewModel
    {
        #region Private Method

        /// <summary>
        /// Sets IsMapped to true on each entry of SharedObject.RequiredLinks that matches a link
        /// present in the requirement links sub-view. Links are matched by Identifier; nothing here
        /// ever sets IsMapped back to false.
        /// </summary>
        private void UpdateRequirementLinkSummary()
        {           
            if (_requirementLinksView != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any())
            {
                if (_requirementLinksView.LinkedJsaDetails != null)
                {
                    // FirstOrDefault means only the first required link with this identifier is
                    // marked, even if several share it.
                    var jsaLinkSummary = SharedObject.RequiredLinks.FirstOrDefault(x => x.Identifier == QuestionChecklistAttribute.JobSafetyAnalysisObservation.GetKeyValue());
                    if (jsaLinkSummary != null)
                    {
                        jsaLinkSummary.IsMapped = true;
                    }
                }

                if (_requirementLinksView.RiskAssessment != null)
                {
                    var raLinkSummary = SharedObject.RequiredLinks.FirstOrDefault(x => x.Identifier == QuestionChecklistAttribute.RiskAssessment.GetKeyValue());
                    if (raLinkSummary != null)
                    {
                        raLinkSummary.IsMapped = true;
                    }
                }

                // Permits are matched one by one. For example, two linked permits whose
                // VlkIdAttribute values are "A" and "B" mark the required links identified "A" and
                // "B". A permit with no matching required link is ignored.
                if (_requirementLinksView.LinkedPermits != null && _requirementLinksView.LinkedPermits.Any())
                {
                    _requirementLinksView.LinkedPermits.ToList().ForEach(x => 
                    {
                        var epLinkSummary = SharedObject.RequiredLinks.FirstOrDefault(y => y.Identifier == x.VlkIdAttribute);
                        if (epLinkSummary != null)
                        {
                            epLinkSummary.IsMapped = true;
                        }
                    });
                }
            }

            // Runs even when the guard above fails, so command states are refreshed on every call.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds a new WorkPlanningDetailResponse from SharedObject.Entity plus local sub-view
        /// data. If SharedObject or its Entity is null, the model comes back with only its
        /// constructor defaults.
        /// </summary>
        private WorkPlanningDetailResponse SetAdhocJobDataForJsa()
        {
            WorkPlanningDetailResponse model = new WorkPlanningDetailResponse();

            if (SharedObject != null && SharedObject.Entity != null)
            {
                model.TaskName = SharedObject.Entity.TaskName;
                model.TaskDescription = SharedObject.Entity.TaskDescription;
                model.PerformingAuthorityCrwId = SharedObject.Entity.PerformingAuthorityCrwId;
                model.PerformingAuthorityCrwIdTp = SharedObject.Entity.PerformingAuthorityCrwIdTp;
                model.PerformingAuthorityRnkId = SharedObject.Entity.PerformingAuthorityRnkId;
                model.PerformingAuthoritySurname = SharedObject.Entity.PerformingAuthoritySurname;
                model.PerformingAuthorityForename = SharedObject.Entity.PerformingAuthorityForename;

                // Assigned directly rather than rebuilt, so the comment updates and the Add below
                // act on the collection this property returns.
                model.AttributeValues = SharedObject.Entity.AttributeValues;

                model.PlanDate = SharedObject.Entity.PlanDate;
                model.EstimatedCompletionDate = SharedObject.Entity.EstimatedCompletionDate;

                // The free-text other safety precaution is stored as Comments on attribute values
                // that have a blank MlaIdAttribute. If no such value exists, one is added that
                // carries only the comment.
                if (!string.IsNullOrWhiteSpace(_otherSafetyPrecaution) && model.AttributeValues != null)
                {
                    if (model.AttributeValues.Any(x => string.IsNullOrWhiteSpace(x.MlaIdAttribute)))
                    {
                        // Select is used for its side effect, and ToList forces it to run; without
                        // ToList the deferred query would never assign Comments. Every blank-id
                        // value gets the same text.
                        model.AttributeValues.Where(x => string.IsNullOrWhiteSpace(x.MlaIdAttribute))
                            .Select(x => { x.Comments = _otherSafetyPrecaution; return x; }).ToList();
                    }
                    else
                    {
                        model.AttributeValues.Add(new WorkPlanningAttributeValueResponse()
                        {
                            Comments = _otherSafetyPrecaution
                        });
                    }     
                }

                if (_taskBreakdownView != null && _taskBreakdownView.TaskBreakdownItems != null && _taskBreakdownView.TaskBreakdownItems.Any())
                {
                    // Items flagged IsDeleted are left out. When the sub-view is missing or empty,
                    // TaskBreakdownList keeps its default.
                    model.TaskBreakdownList = _taskBreakdownView.TaskBreakdownItems.Where(x => !x.IsDeleted).Select(x => x.Entity).ToList();
                }
            }

            return model;
        }

        /// <summary>
        /// Clears dirty tracking on this view model, on every sub-view that has been created, and
        /// on up to three navigation contexts (own, parent and grandparent). Null sub-views and
        /// contexts are skipped.
        /// </summary>
        private void ClearAllIsDirty()
        {
            ClearIsDirty();

            RemoveIsDirty();

            if (ChecklistView != null)
            {
                ChecklistView.ClearViewDirty();
            }

            if (TaskBreakdownView != null)
            {
                TaskBreakdownView.ClearViewDirty();
            }

            if (_requirementLinksView != null)
            {
                _requirementLinksView.ClearIsDirty();
            }

            if (_permitApprovalView != null)
            {
                _permitApprovalView.ClearViewDirty();
            }

            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();

                if (this.NavigationContext.ParentNavigationContext != null)
                {
                    this.NavigationContext.ParentNavigationContext.ClearIsDirty();

                    if (this.NavigationContext.ParentNavigationContext.ParentNavigationContext != null)
                    {
                        this.NavigationContext.ParentNavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }
            }


            if (_toolboxTalkView != null)
            {
                _toolboxTalkView.ClearViewDirty();
            }

            if (_startWorkView != null)
            {
                _startWorkView.ClearViewDirty();
            }

            if (_completeWorkView != null)
            {
                _completeWorkView.ClearViewDirty();
            }

            if (_issueAuthorityApprovalView != null)
            {
                _issueAuthorityApprovalView.ClearViewDirty();
            }

            if (_awaitingClosureView != null)
            {
                // The awaiting closure sub-view exposes ClearAllIsDirty rather than
                // ClearViewDirty.
                _awaitingClosureView.ClearAllIsDirty();
            }
        }

        /// <summary>
        /// Turns _workPlanningStatusId into at most one stage, setting its flag or flags. Branches
        /// only set flags to true and none are cleared here, so a flag already true before the call
        /// stays true. A status that matches no branch sets no flag.
        /// </summary>
        private void SetButtonsVisibilityBasedOnStatus()
        {
            // A blank status is handled like New or Deferred, so a job that has not been saved yet
            // starts in the initial stage.
            if (string.IsNullOrWhiteSpace(_workPlanningStatusId) ||
                _workPlanningStatusId == WorkPlanningStatus.New.GetKeyValue() ||
                _workPlanningStatusId == WorkPlanningStatus.Deferred.GetKeyValue())
            {
                _isInitialStage = true;

                // Job details can be edited in the initial stage only when the view is not in view
                // mode.
                _canUpdateJobDetails = !IsInViewMode;
            }
            else if (_workPlanningStatusId == WorkPlanningStatus.PendingLinks.GetKeyValue())
            {
                _isPendingLinksStage = true;
            }
            else if (_workPlanningStatusId == WorkPlanningStatus.AwaitingPermitApproval.GetKeyValue())
            {
                _isAwaitingPermitApproval = true;
            }
            else if (_workPlanningStatusId == WorkPlanningStatus.AwaitingAreaOrAuthorityApproval.GetKeyValue())
            {
                _isAwaitingAreaAuthorityApproval = true;
            }
            else if (_workPlanningStatusId == WorkPlanningStatus.AwaitingOfficeApproval.GetKeyValue())
            {
                _isOfficeApproval = true;
            }
            else if (_workPlanningStatusId == WorkPlanningStatus.ToolboxTalkPending.GetKeyValue())
            {
                // ToolboxTalkPending is the only status that turns on two stages, toolbox talk and
                // approval to start work.
                _isToolboxTalkStage = true;

                _isApprovalToStartWorkStage = true;
            }
            else if (_workPlanningStatusId == WorkPlanningStatus.Ready.GetKeyValue())
            {
                _isStartWorkStage = true;
            }
            else if (_workPlanningStatusId == WorkPlanningStatus.WorkStarted.GetKeyValue())
            {
                _isCompleteWorkStage = true;
            }
            else if (_workPlanningStatusId == WorkPlanningStatus.AwaitingClosure.GetKeyValue())
            {
                _isAwaitingClosureStage = true;
            }

            // Notifications are raised for every stage property, whatever the branch taken, and
            // command states are refreshed after them.
            RaisePropertyChanged(() => CanUpdateJobDetails);
            RaisePropertyChanged(() => IsInitialStage);
            RaisePropertyChanged(() => IsPendingLinksStage);
            RaisePropertyChanged(() => IsAwaitingPermitApproval);
            RaisePropertyChanged(() => IsAwaitingAreaAuthorityApproval);
            RaisePropertyChanged(() => IsOfficeApproval);
            RaisePropertyChanged(() => IsToolboxTalkStage);
            RaisePropertyChanged(() => IsApprovalToStartWorkStage);
            RaisePropertyChanged(() => IsStartWorkStage);
            RaisePropertyChanged(() => IsCompleteWorkStage);
            RaisePropertyChanged(() => IsAwaitingClosureStage);

            RaiseCommandChanges();
        }

        /// <summary>
        /// Reuses the existing issuing authority approval view model when there is one, and creates
        /// it only on first use.
        /// </summary>
        private async Task InitialiseIssueAuthorityRemarkView()
        {
            if (_issueAuthorityApprovalView == null)
            {
                _issueAuthorityApprovalView = new WorkPlanningIssueAuthorityApprovalViewModel();
            }

            // IsResetObject stays true while the sub-view is archived and rewired, and is set back
            // to false once its context and shared object are in place.
            _issueAuthorityApprovalView.IsResetObject = true;
            // Awaited before NavigationContext and SharedObject are assigned, so those assignments
            // come after the archive has finished.
            await _issueAuthorityApprovalView.Archive();
            _issueAuthorityApprovalView.NavigationContext = NavigationContext;
            _issueAuthorityApprovalView.SharedObject = SharedObject;
            _issueAuthorityApprovalView.CancelButtonVisibility = System.Windows.Visibility.Collapsed;
            _issueAuthorityApprovalView.IsResetObject = false;
        }

        #endregion

        #region Data Methods

        /// <summary>
        /// Requests three lookup codes in a single call and splits the returned rows by LookupCode
        /// into three view properties.
        /// </summary>
        private async Task GetMaintenanceAttributeDetail(CancellationToken cancelToken)
        {
            AddIsBusy();

            var request = new MaintenanceAttributeDetailRequest()
            {
                LookupCodes = new List<string>()
                {
                    MaintenanceAttributeLookupCode.RiskAssessmentActivity.GetKeyValue(),
                    MaintenanceAttributeLookupCode.RiskFactor.GetKeyValue(),
                    MaintenanceAttributeLookupCode.CommunicationProtocolMethod.GetKeyValue()
                }
            };

            List<MaintenanceAttributeLookup> result = null;

            // A cancelled request leaves result null, so no list is changed. Other exceptions
            // propagate, but only after the finally block has run.
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Pairs with AddIsBusy above so that the busy counter is released on success, on
                // cancellation and on error.
                RemoveIsBusy();
            }

            if (result != null)
            {
                if (result.Any(x => x.LookupCode == MaintenanceAttributeLookupCode.RiskFactor.GetKeyValue()))
                {
                    // Built afresh only when risk factor rows came back; otherwise the earlier
                    // RiskFactorList is kept.
                    RiskFactorList = new SpecialisedObservableCollection<WorkPlanningRiskFactorDetails>();

                    foreach (var item in result.Where(x => x.LookupCode == MaintenanceAttributeLookupCode.RiskFactor.GetKeyValue()))
                    {
                        var json = item.MlaParam2;
                        // MlaParam2 holds the details as JSON. Blank text, or JSON that yields
                        // null, falls back to an empty details object.
                        WorkPlanningRiskFactorDetails riskFactor = (string.IsNullOrWhiteSpace(json) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(json)) ?? new WorkPlanningRiskFactorDetails();
                        // Convert.ToInt32 throws FormatException if AttributeName is not numeric,
                        // and gives 0 when it is null.
                        riskFactor.RiskFactor = Convert.ToInt32(item.AttributeName);
                        riskFactor.RiskFactorDescription = item.AttributeDescription;
                        riskFactor.MlaIdRiskFactor = item.AttributeId;

                        if (riskFactor != null && !string.IsNullOrWhiteSpace(riskFactor.RatIds))
                        {
                            riskFactor.RatIdsList = new List<string>();

                            // RatIds is a comma-separated list that is not trimmed: "3,7" becomes
                            // "3" and "7", while "3, 7" becomes "3" and " 7".
                            riskFactor.RatIdsList.AddRange(riskFactor.RatIds.Split(',').ToList());
                        }

                        RiskFactorList.Add(riskFactor);
                    }
                }

                if (result.Any(x => x.LookupCode == MaintenanceAttributeLookupCode.RiskAssessmentActivity.GetKeyValue()))
                {
                    // Keeps only activities whose JSON has an IsPermitAuthority key that converts
                    // to true. A missing key or blank JSON excludes the row.
                    _attributeList = new List<MaintenanceAttributeLookup>();

                    foreach (var item in result.Where(x => x.LookupCode == MaintenanceAttributeLookupCode.RiskAssessmentActivity.GetKeyValue()))
                    {
                        var json = item.MlaParam2;

                        if (!string.IsNullOrWhiteSpace(json))
                        {
                            Dictionary<string, object> attributeData = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(json);

                            // Convert.ToBoolean accepts either a JSON boolean or a string such as
                            // "True"; any other value throws.
                            bool isValid = attributeData.ContainsKey("IsPermitAuthority") ? Convert.ToBoolean(attributeData["IsPermitAuthority"]) : false;

                            if (isValid)
                            {
                                _attributeList.Add(item);
                            }
                        }
                    }
                }

                if (result.Any(x => x.LookupCode == MaintenanceAttributeLookupCode.CommunicationProtocolMethod.GetKeyValue()))
                {
                    // Every communication protocol row is kept, in the order the service returned
                    // them.
                    CommunicationProtocolMethodList = new List<MaintenanceAttributeLookup>(result.Where(x => x.LookupCode == MaintenanceAttributeLookupCode.CommunicationProtocolMethod.GetKeyValue()));

                    // Preselects the method saved on SharedObject. If its id has no match, the
                    // selection is set to null.
                    if (CommunicationProtocolMethodList != null && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.MlaIdCommunicationProtocol))
                        SelectedCommunicationProtocolMethod = CommunicationProtocolMethodList.FirstOrDefault(x => x.AttributeId == SharedObject.MlaIdCommunicationProtocol);
                }
            }
        }

        #endregion Data Methods
    }
}
