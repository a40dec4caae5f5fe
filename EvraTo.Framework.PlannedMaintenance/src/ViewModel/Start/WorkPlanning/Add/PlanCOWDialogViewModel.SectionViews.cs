/*
 * Tracks a valid or invalid flag for each section in the dialog's bookmark list, and creates the
 * child view models for the control-of-work steps when they are needed. Each section check
 * inspects its view model or the shared object and passes the result to UpdateBookMarkValidation,
 * which finds the bookmark by its header text. The child views receive these checks as
 * CheckBookmarkSectionIsValid callbacks and receive RaiseCommandChanges as RaiseExternalChanges.
 * The Initialise methods share _stepCounter, SharedObject and _userAuthorityDetail.
 * GetMaintenanceAttributeDetail loads the lookups that feed the permit approval view and the
 * communication protocol selection.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Bookmark;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class PlanCOWDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Does nothing when SharedObject is null, so the Job Details bookmark keeps whatever flag
        /// it had before.
        /// </summary>
        private void SetJobDetailsValidationIndication()
        {
            if (SharedObject != null)
            {
                if (SharedObject.ValidateJobDetailsSection())
                {
                    UpdateBookMarkValidation("Job Details", true);
                }
                else
                {
                    UpdateBookMarkValidation("Job Details", false);
                }
            }
        }

        /// <summary>
        /// Besides the checklist, this also re-checks Links and, through that method, Task
        /// Breakdown, so one checklist check refreshes three bookmarks. The cascade runs even when
        /// ChecklistView is null.
        /// </summary>
        private void SetChecklistValidationIndication()
        {
            if (ChecklistView != null)
            {
                if (ChecklistView.ValidateChecklistSection())
                {
                    UpdateBookMarkValidation("Checklist", true);
                }
                else
                {
                    UpdateBookMarkValidation("Checklist", false);
                }
            }

            SetLinksValidationIndication();
        }

        /// <summary>
        /// The chain continues to Task Breakdown after the null check, so Task Breakdown is
        /// re-checked even when RequirementLinksView does not exist.
        /// </summary>
        private void SetLinksValidationIndication()
        {
            if (RequirementLinksView != null)
            {
                if (RequirementLinksView.ValidateLinksSection())
                {
                    UpdateBookMarkValidation("Links", true);
                }
                else
                {
                    UpdateBookMarkValidation("Links", false);
                }
            }

            SetTaskBreakdownValidationIndication();
        }

        /// <summary>
        /// Valid when at least one precaution is selected; an empty list counts as invalid because
        /// Any returns false. When SafetyPrecaution or its list is null, the bookmark is left
        /// unchanged.
        /// </summary>
        private void SetSafetyPrecautionsValidationIndication()
        {
            if (SafetyPrecaution != null && SafetyPrecaution.SafetyPrecautionList != null)
            {
                if (SafetyPrecaution.SafetyPrecautionList.Any(x => x.IsSelected))
                {
                    UpdateBookMarkValidation("Safety Precautions", true);
                }
                else
                {
                    UpdateBookMarkValidation("Safety Precautions", false);
                }
            }

        }

        private void SetTaskBreakdownValidationIndication()
        {
            // The flag is cleared first, so it ends true only when the view exists and validates.
            // A null TaskBreakdownView leaves the flag false without touching the bookmark.
            _taskBreakdownSectionIsValid = false;
            if (TaskBreakdownView != null)
            {
                if (TaskBreakdownView.ValidateTaskBreakdownSection())
                {
                    UpdateBookMarkValidation("Task Breakdown", true);
                    _taskBreakdownSectionIsValid = true;
                }
                else
                {
                    UpdateBookMarkValidation("Task Breakdown", false);
                }
            }
        }

        private void SetAwaitingApprovalValidationIndication()
        {
            if (_permitApprovalView != null)
            {
                // Every authority row must be approved, or be rejected or reopened with non-blank
                // remarks. For example, one approved row plus one rejected row whose remarks are
                // only spaces fails. An empty list passes because All is true on no elements,
                // while a null list fails.
                if (_permitApprovalView.PermitAuthorityApprovalDetails != null && _permitApprovalView.PermitAuthorityApprovalDetails.All(x => x.IsApproved || ((x.IsRejected || x.IsReopened) && !string.IsNullOrWhiteSpace(x.Remarks))))
                {
                    UpdateBookMarkValidation("Awaiting Authority Approval", true);
                }
                else
                {
                    UpdateBookMarkValidation("Awaiting Authority Approval", false);
                }
            }
        }

        private void SetAreaAuthorityApprovalValidationInidication()
        {
            if (_areaAuthorityView != null)
            {
                // Applies the permit approval rule to the single area authority detail; a null
                // detail marks the bookmark invalid.
                if (_areaAuthorityView.AreaAuthorityApprovalDetail != null && (_areaAuthorityView.AreaAuthorityApprovalDetail.IsApproved || ((_areaAuthorityView.AreaAuthorityApprovalDetail.IsRejected || _areaAuthorityView.AreaAuthorityApprovalDetail.IsReopened) && !string.IsNullOrWhiteSpace(_areaAuthorityView.AreaAuthorityApprovalDetail.Remarks))))
                {
                    UpdateBookMarkValidation("Area Authority Approval", true);
                }
                else
                {
                    UpdateBookMarkValidation("Area Authority Approval", false);
                }
            }
        }

        private void SetOfficeApprovalValidationIndication()
        {
            if (_officeApprovalView != null)
            {
                // Applies the same approved, or rejected or reopened with remarks, rule to the
                // office detail; a null detail counts as invalid.
                if (_officeApprovalView.OfficeApprovalDetail != null && (_officeApprovalView.OfficeApprovalDetail.IsApproved || ((_officeApprovalView.OfficeApprovalDetail.IsRejected || _officeApprovalView.OfficeApprovalDetail.IsReopened) && !string.IsNullOrWhiteSpace(_officeApprovalView.OfficeApprovalDetail.Remarks))))
                {
                    UpdateBookMarkValidation("Office Approval", true);
                }
                else
                {
                    UpdateBookMarkValidation("Office Approval", false);
                }
            }
        }

        private void SetToolboxTalkValidationIndication()
        {
            if (_toolboxTalkView != null)
            {
                if (_toolboxTalkView.ValidationToolboxTalkSection())
                {
                    UpdateBookMarkValidation("Toolbox Talk", true);
                }
                else
                {
                    UpdateBookMarkValidation("Toolbox Talk", false);
                }
            }
        }

        private void SetClosureValidationIndication()
        {
            if (_awaitingClosureView != null)
            {
                if (_awaitingClosureView.ValidateClosureSection())
                {
                    UpdateBookMarkValidation("Closure", true);
                }
                else
                {
                    UpdateBookMarkValidation("Closure", false);
                }
            }
        }


        /// <summary>
        /// Bookmarks are matched by HeaderName, so the strings passed here must equal the headers
        /// used when the bookmarks are built, such as "Awaiting Authority Approval" in
        /// AddPermitApprovalStep. Nothing happens when Bookmarks is null or empty.
        /// </summary>
        private void UpdateBookMarkValidation(string headername, bool isValid)
        {
            if (Bookmarks != null && Bookmarks.Any())
            {
                if (isValid)
                {
                    // The predicate assigns IsValidItem, and the assigned value decides the match.
                    // Assigning true makes the first bookmark with this header match, so the scan
                    // stops after setting only that one.
                    Bookmarks.Where(x => x.HeaderName == headername).FirstOrDefault(x => x.IsValidItem = true);
                }
                else if (!isValid)
                {
                    // Assigning false makes the predicate false for every element, so
                    // FirstOrDefault walks the whole sequence, sets IsValidItem to false on every
                    // bookmark with this header, and returns null.
                    Bookmarks.Where(x => x.HeaderName == headername).FirstOrDefault(x => x.IsValidItem = false);
                }
            }
        }

        private async Task InitialiseClosureView()
        {
            // _stepCounter advances on every call, even when the view already exists; a newly
            // built view receives the counter value at the moment it is created.
            _stepCounter++;
            if (_awaitingClosureView == null)
            {
                // The view calls RaiseCommandChanges when it changes, and calls
                // SetClosureValidationIndication to refresh the Closure bookmark.
                AwaitingClosureView = new WorkPlanningAwaitingClosureViewModel(NavigationContext, IsInViewMode, _stepCounter, base.UserDetail)
                {
                    RaiseExternalChanges = new Action(RaiseCommandChanges),
                    CheckBookmarkSectionIsValid = new Action(SetClosureValidationIndication),
                };
                // The authority user detail is attached only when it is known; otherwise no user
                // detail is assigned here.
                if (_userAuthorityDetail != null)
                {
                    AwaitingClosureView.ClosureAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                AwaitingClosureView.Refresh(SharedObject);
                await AwaitingClosureView.LoadClosurePersonnelDetails();
            }
            // Runs on every call, so reopening the step reloads the view from the current
            // SharedObject and fetches the personnel details again.
            AwaitingClosureView.Refresh(SharedObject);
            await AwaitingClosureView.LoadClosurePersonnelDetails();
        }
        private void InitialiseOfficeApprovalView()
        {
            _stepCounter++;
            if (_officeApprovalView == null)
            {
                OfficeApprovalView = new WorkPlanningOfficeApprovalViewModel(NavigationContext, IsInViewMode, _stepCounter, base.UserDetail)
                {
                    RaiseExternalChanges = new Action(RaiseCommandChanges),
                    CheckBookmarkSectionIsValid = new Action(SetOfficeApprovalValidationIndication),
                };
                // Refresh runs only when the view is created, so later calls leave an existing
                // view with whatever it last loaded.
                OfficeApprovalView.Refresh(SharedObject);
            }
        }

        private void InitialiseAreaAuthorityView()
        {
            _stepCounter++;
            if (_areaAuthorityView == null)
            {
                AreaAuthorityView = new WorkPlanningAreaAuthorityApprovalViewModel(NavigationContext, IsInViewMode, _stepCounter, base.UserDetail)
                {
                    RaiseExternalChanges = new Action(RaiseCommandChanges),
                    CheckBookmarkSectionIsValid = new Action(SetAreaAuthorityApprovalValidationInidication)
                };
                if (_userAuthorityDetail != null)
                {
                    AreaAuthorityView.AreaAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                AreaAuthorityView.Refresh(SharedObject);
            }
        }

        private void InitialiseCompleteWorkView()
        {
            _stepCounter++;
            if (_completeWorkView == null)
            {
                // No bookmark validation callback is wired here, unlike closure and the approval
                // steps, so this view never updates a bookmark flag.
                CompleteWorkView = new WorkPlanningCompleteWorkViewModel(NavigationContext, IsInViewMode, _stepCounter, base.UserDetail)
                {
                    RaiseExternalChanges = new Action(RaiseCommandChanges),
                };
                if (_userAuthorityDetail != null)
                {
                    CompleteWorkView.CompleteWorkUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                CompleteWorkView.Refresh(SharedObject);
            }
        }

        private void InitialiseStartWorkView()
        {
            _stepCounter++;
            if (_startWorkView == null)
            {
                StartWorkView = new WorkPlanningStartWorkViewModel(NavigationContext, IsInViewMode, _stepCounter, base.UserDetail)
                {
                    RaiseExternalChanges = new Action(RaiseCommandChanges),
                };
                if (_userAuthorityDetail != null)
                {
                    StartWorkView.StartWorkUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                StartWorkView.Refresh(SharedObject);
            }
        }

        private void InitialiseStopWorkView()
        {
            _stepCounter++;
            if (_stopWorkView == null)
            {
                // Built with only the navigation context and step number: no view mode, user
                // detail or callbacks.
                StopWorkView = new WorkPlanningStopWorkViewModel(NavigationContext, _stepCounter);
                StopWorkView.Refresh(SharedObject);
            }
        }

        private void InitialiseCancelWorkView()
        {
            _stepCounter++;
            if (_cancelWorkView == null)
            {
                CancelWorkView = new WorkPlanningCancelWorkViewModel(NavigationContext, _stepCounter);
                CancelWorkView.Refresh(SharedObject);
            }
        }

        private void AddPermitApprovalStep(int bookmarkCounter)
        {
            // Keeps approval rows still awaiting a decision (approval, suspension approval,
            // closure approval or MoC approval) whose authority is the permit authority or the
            // work requestor. SharedObject.Entity.ApprovalDetails must be non-null. The query is
            // lazy and is evaluated by Any and Select below.
            IEnumerable<WorkPlanningApprovalDetailResponse> dataSource = SharedObject.Entity.ApprovalDetails.Where(x => ((x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval)) || (x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingAuthoritySuspensionApproval)) || (x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingAuthorityClosureApproval)) || (x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingMoCApproval))) && (x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PermitAuthority) || (x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.WorkRequestor))));
            BookmarkItem childBookmarkItem = new BookmarkItem()
            {
                SequenceNumber = bookmarkCounter,
                HeaderName = "Awaiting Authority Approval",
                ControlNameToNavigate = "ExpanderPermitAuthorityApproval",
                IsTopNode = true,
            };

            if (dataSource != null && dataSource.Any())
            {
                // Adds one child bookmark per matching authority, labelled with its AuthorityName
                // and pointing to the same expander as the parent. With no matches, no children
                // are set here.
                childBookmarkItem.ChildItems = new SpecialisedObservableCollection<BookmarkItem>(NavigationContext, dataSource.Select(x => new BookmarkItem()
                {
                    HeaderName = x.AuthorityName,
                    ControlNameToNavigate = "ExpanderPermitAuthorityApproval",
                }));
            }

            Bookmarks.Add(childBookmarkItem);

            // The awaiting approval note is shown only when crew certificates are required for
            // control of work.
            _showPermitApprovalView = true;
            RaisePropertyChanged(() => ShowPermitApprovalView);
            _isAwaitingApprovalNoteVisible = _isCrewCertificateRequiredForControlOfWork;
            RaisePropertyChanged(() => IsAwaitingApprovalNoteVisible);
            // The permit approval view receives _attributeList as it is at this moment, so
            // GetMaintenanceAttributeDetail must already have loaded it for the view to get the
            // permit authority attributes.
            InitialisePermitApprovalView();

            // Scrolls to the approval section automatically only when the dialog is editable and
            // the work planning is awaiting approval.
            if (!IsInViewMode && _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval))
            {
                // Clearing the selection first makes assigning the same item raise a change, so
                // the view scrolls even if it was already selected.
                Bookmarks.SelectedItem = null;
                Bookmarks.SelectedItem = Bookmarks.FirstOrDefault(x => x.HeaderName == "Awaiting Authority Approval");
            }
        }

        private void InitialiseToolboxTalkView()
        {
            _stepCounter++;
            if (_toolboxTalkView == null)
            {
                // The JSA id comes from the links section's linked JSA and is null when that
                // section or its JSA is missing, so the links view must exist first for the
                // toolbox talk to see it.
                string jsaId = (_requirementLinksView != null && _requirementLinksView.LinkedJsaDetails != null) ? _requirementLinksView.LinkedJsaDetails.JobId : null;
                // RaiseToolboxTalkExternalChanges is used instead of RaiseCommandChanges alone, so
                // each change also refreshes the Toolbox Talk bookmark.
                ToolboxTalkView = new AdhocJobToolboxTalkViewModel(NavigationContext, _isInViewMode, _stepCounter, jsaId)
                {
                    RaiseExternalChanges = new Action(RaiseToolboxTalkExternalChanges),
                };
                if (_userAuthorityDetail != null)
                {
                    ToolboxTalkView.ToolboxTalkUpdateUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }

                // In pre-operation briefing status, a blank duty officer name defaults to the
                // current user's display name and a blank role to their primary role. Fields that
                // already hold text are kept, and a missing primary role leaves the role null.
                if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PreOperationBriefing) && _userDetail != null)
                {
                    if (string.IsNullOrWhiteSpace(SharedObject.DutyOfficerInformedByUser))
                    {
                        SharedObject.DutyOfficerInformedByUser = _userDetail.UserDisplayName;
                        RemoveIsDirty();
                    }
                    if (string.IsNullOrWhiteSpace(SharedObject.DutyOfficerInformedByUserRole))
                    {
                        SharedObject.DutyOfficerInformedByUserRole = _userDetail.PrimaryRole?.RoleDescription;
                        RemoveIsDirty();
                    }
                }

                ToolboxTalkView.Refresh(SharedObject);
            }
        }

        private void RaiseToolboxTalkExternalChanges()
        {
            RaiseCommandChanges();
            SetToolboxTalkValidationIndication();
        }

        private async Task GetMaintenanceAttributeDetail(CancellationToken cancelToken)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // released even if the call fails or is cancelled.
            AddIsBusy();

            MaintenanceAttributeDetailRequest request = new MaintenanceAttributeDetailRequest()
            {
                LookupCodes = new List<string>() { EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.AuthorityAttributeParameter), EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.ApprovalParameterWithoutAnyApprovalDetails), EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.CommunicationProtocolMethod) }
            };
            List<MaintenanceAttributeLookup> result = null;
            // Cancellation is swallowed and leaves result null, so none of the lists below are
            // touched. Other exceptions propagate after the busy state is removed.
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Each list is replaced only when the response contains its lookup code; otherwise the
            // previous list stays.
            if (result != null)
            {
                if (result.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.ApprovalParameterWithoutAnyApprovalDetails)))
                {
                    _riskFactorList = new List<WorkPlanningRiskFactorDetails>();
                    foreach (MaintenanceAttributeLookup item in result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.ApprovalParameterWithoutAnyApprovalDetails)))
                    {
                        string riskJson = item.MlaParam2;
                        // A blank MlaParam2, or JSON that deserializes to null, gives a new
                        // WorkPlanningRiskFactorDetails, so every risk row is added even without
                        // parameters.
                        WorkPlanningRiskFactorDetails risk = (string.IsNullOrWhiteSpace(riskJson) ? null : JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(riskJson)) ?? new WorkPlanningRiskFactorDetails();
                        // AttributeName must be integer text: "3" gives 3, null gives 0, and
                        // non-numeric text throws FormatException.
                        risk.RiskFactor = Convert.ToInt32(item.AttributeName);
                        risk.RiskFactorDescription = item.AttributeDescription;
                        risk.MlaIdRiskFactor = item.AttributeId;
                        if (risk != null && !string.IsNullOrWhiteSpace(risk.RatIds))
                        {
                            // RatIds is split on commas without trimming, so "A,B" gives ["A","B"]
                            // and "A, B" gives ["A"," B"]. RatIdsList is left unset when RatIds is
                            // blank.
                            risk.RatIdsList = new List<string>();
                            risk.RatIdsList.AddRange(risk.RatIds.Split(',').ToList());
                        }
                        _riskFactorList.Add(risk);
                    }
                }

                if (result.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.AuthorityAttributeParameter)))
                {
                    _attributeList = new List<MaintenanceAttributeLookup>();
                    foreach (MaintenanceAttributeLookup item in result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.AuthorityAttributeParameter)))
                    {
                        string attributeJson = item.MlaParam2;
                        // Only items whose MlaParam2 JSON has IsPermitAuthority set to true are
                        // kept. A missing key or blank JSON drops the item, as does
                        // {"IsPermitAuthority":false}.
                        if (!string.IsNullOrWhiteSpace(attributeJson))
                        {
                            Dictionary<string, object> attribute = JsonConvert.DeserializeObject<Dictionary<string, object>>(attributeJson);
                            bool isValid = attribute.ContainsKey("IsPermitAuthority") ? Convert.ToBoolean(attribute["IsPermitAuthority"]) : false;
                            if (isValid)
                            {
                                _attributeList.Add(item);
                            }
                        }
                    }
                }

                if (result.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.CommunicationProtocolMethod)))
                {
                    // The selection is restored from SharedObject.MlaIdCommunicationProtocol and
                    // becomes null when no method has that AttributeId. With a blank id, the
                    // current selection is left as it is.
                    CommunicationProtocolMethodList = new List<MaintenanceAttributeLookup>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.CommunicationProtocolMethod)));
                    if (CommunicationProtocolMethodList != null && SharedObject != null)
                    {
                        if (!string.IsNullOrWhiteSpace(SharedObject.MlaIdCommunicationProtocol))
                            SelectedCommunicationProtocolMethod = CommunicationProtocolMethodList.FirstOrDefault(x => x.AttributeId == SharedObject.MlaIdCommunicationProtocol);
                    }
                }

            }
        }

        private void InitialisePermitApprovalView()
        {
            // As in the other steps, the counter advances even when the view already exists.
            _stepCounter++;
            if (_permitApprovalView == null)
            {
                PermitApprovalView = new WorkPlanningPermitApprovalViewModel(NavigationContext, IsInViewMode, _stepCounter, _attributeList, _isCrewCertificateRequiredForControlOfWork, base.UserDetail)
                {
                    RaiseExternalChanges = new Action(RaiseCommandChanges),
                    CheckBookmarkSectionIsValid = new Action(SetAwaitingApprovalValidationIndication)
                };
                if (_userAuthorityDetail != null)
                {
                    PermitApprovalView.PermitAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                PermitApprovalView.Refresh(SharedObject);
            }
        }

        /// <summary>
        /// Unlike the other Initialise methods, this one does not advance _stepCounter, and it
        /// refreshes the view on every call rather than only on creation.
        /// </summary>
        private void InitialiseTaskBreakdownView()
        {
            if (TaskBreakdownView == null)
            {
                // Existing task breakdown rows are passed in only when copying; otherwise this is
                // null.
                List<WorkPlanningTaskBreakdownResponse> taskBreakdown = _isCopy && SharedObject != null && SharedObject.Entity != null ? SharedObject.Entity.TaskBreakdownList : null;
                // The previous control-of-work task breakdown is offered only when the work order
                // has no JSA id; a null WorkOrderDetail also gives null.
                List<WorkPlanningTaskBreakdownResponse> previousTaskBreakdown = WorkOrderDetail != null && string.IsNullOrWhiteSpace(WorkOrderDetail.JsaId) ? _previousCOWTaskBreakdownList : null;
                TaskBreakdownView = new AdhocJobTasksBreakdownViewModel(NavigationContext, IsInViewMode, RaiseCommandChanges, taskBreakdown, previousTaskBreakdown, _sourceTypeId)
                {
                    CheckBookmarkSectionIsValid = new Action(SetTaskBreakdownValidationIndication)
                };
            }
            TaskBreakdownView.Refresh(SharedObject);
        }

        private void SetRequiredLinksInTaskBreakdown()
        {
            if (_taskBreakdownView != null)
            {
                // Expects _requirementLinksView to be non-null whenever the task breakdown view
                // exists, since its link lists are read here without a check.
                _taskBreakdownView.SetRequiredLinks(_requirementLinksView.RequirementLinksToAdd, _requirementLinksView.RequirementLinksToLink);
            }
        }

        private void ViewJobDescription()
        {
            // A null JobDescriptionDetail does nothing. Otherwise the guideline text and the
            // description are joined by a newline and sent as one content string to the job
            // description page.
            if (JobDescriptionDetail != null)
            {
                string htmlContent = JobDescriptionDetail.GuidelineText + Environment.NewLine + JobDescriptionDetail.Description;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOfficeJobDescription(NavigationContext, htmlContent);
            }
        }
    }
}
