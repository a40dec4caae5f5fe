/*
 * Keeps the bookmark panel's per-section valid flags in step with the child view models of an ad
 * hoc job form, and builds those child view models when they are first needed. Each
 * validation-indication method asks one child view model, or the shared job object, whether its
 * section is complete and passes the answer to UpdateBookMarkValidation, which finds bookmarks by
 * their header text. The checklist check cascades into the links check, which cascades into the
 * task breakdown check. The initialise methods create a section view model, give it the running
 * step counter, wire its change and validation callbacks back into this class, and refresh it from
 * SharedObject. Callbacks from the requirement links view push links and JSA task lists into the
 * task breakdown view, and checklist answers drive both the link buttons and the risk factor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Diagrams.Core;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Bookmark;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    /// <summary>
    /// AddEditAdhocJobViewModel
    /// </summary>
    public partial class AddEditAdhocJobViewModel
    {
        #region bookmark section indications

        /// <summary>
        /// Job details validity is judged by the shared job object itself. With no shared object,
        /// the bookmark keeps whatever flag it already had.
        /// </summary>
        private void SetJobDetailsValidationIndication()
        {
            if (this.SharedObject != null)
            {
                if (this.SharedObject.ValidateJobDetailsSection())
                {
                    this.UpdateBookMarkValidation("Job Details", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Job Details", false);
                }
            }
        }

        /// <summary>
        /// Checklist answers can change which links are required, so the Links section is checked
        /// again after the checklist flag is set, and that check in turn re-checks Task Breakdown.
        /// The chain runs even when no checklist view exists yet.
        /// </summary>
        private void SetChecklistValidationIndication()
        {
            if (this.ChecklistView != null)
            {
                if (this.ChecklistView.ValidateChecklistSection())
                {
                    this.UpdateBookMarkValidation("Checklist", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Checklist", false);
                }
            }

            this.SetLinksValidationIndication();
        }

        /// <summary>
        /// Task Breakdown is re-checked afterwards because the required links are also handed to
        /// the task breakdown view.
        /// </summary>
        private void SetLinksValidationIndication()
        {
            if (this.RequirementLinksView != null)
            {
                if (this.RequirementLinksView.ValidateLinksSection())
                {
                    this.UpdateBookMarkValidation("Links", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Links", false);
                }
            }

            this.SetTaskBreakdownValidationIndication();
        }

        /// <summary>
        /// The section counts as complete when at least one precaution is selected. An empty list,
        /// or one with nothing selected, marks it invalid; a null list leaves the bookmark
        /// unchanged.
        /// </summary>
        private void SetSafetyPrecautionsValidationIndication()
        {
            if (this.SafetyPrecautionList != null)
            {
                if (this.SafetyPrecautionList.Any(x => x.IsSelected))
                {
                    this.UpdateBookMarkValidation("Safety Precautions", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Safety Precautions", false);
                }
            }
        }

        private void SetTaskBreakdownValidationIndication()
        {
            // The field is cleared first so that it is true only after a successful check. With no
            // task breakdown view it stays false, while the bookmark itself is left untouched.
            this._taskBreakdownSectionIsValid = false;
            if (this.TaskBreakdownView != null)
            {
                if (this.TaskBreakdownView.ValidateTaskBreakdownSection())
                {
                    this.UpdateBookMarkValidation("Task Breakdown", true);
                    this._taskBreakdownSectionIsValid = true;
                }
                else
                {
                    this.UpdateBookMarkValidation("Task Breakdown", false);
                }
            }
        }

        private void SetAwaitingApprovalValidationIndication()
        {
            if (this._permitApprovalView != null)
            {
                // Valid when every authority entry is either approved, or rejected or reopened
                // with non-blank remarks. An empty list passes, because All is true when there are
                // no items. For example, one approved entry plus one rejected entry with blank
                // remarks marks the section invalid.
                if (this._permitApprovalView.PermitAuthorityApprovalDetails != null &&
                    this._permitApprovalView.PermitAuthorityApprovalDetails.All(x => x.IsApproved ||
                    ((x.IsRejected || x.IsReopened) && !string.IsNullOrWhiteSpace(x.Remarks))))
                {
                    this.UpdateBookMarkValidation("Awaiting Authority Approval", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Awaiting Authority Approval", false);
                }
            }
        }

        private void SetAreaAuthorityApprovalValidationInidication()
        {
            if (this._areaAuthorityView != null)
            {
                // The single area authority record follows the same rule as the permit approvals.
                // A null record counts as invalid.
                if (this._areaAuthorityView.AreaAuthorityApprovalDetail != null &&
                    (this._areaAuthorityView.AreaAuthorityApprovalDetail.IsApproved ||
                    ((this._areaAuthorityView.AreaAuthorityApprovalDetail.IsRejected || this._areaAuthorityView.AreaAuthorityApprovalDetail.IsReopened) &&
                    !string.IsNullOrWhiteSpace(this._areaAuthorityView.AreaAuthorityApprovalDetail.Remarks))))
                {
                    this.UpdateBookMarkValidation("Area Authority Approval", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Area Authority Approval", false);
                }
            }
        }

        private void SetOfficeApprovalValidationIndication()
        {
            if (this._officeApprovalView != null)
            {
                // The office approval record uses the same approved, or rejected or reopened with
                // remarks, rule. A null record counts as invalid.
                if (this._officeApprovalView.OfficeApprovalDetail != null &&
                    (this._officeApprovalView.OfficeApprovalDetail.IsApproved ||
                    ((this._officeApprovalView.OfficeApprovalDetail.IsRejected || this._officeApprovalView.OfficeApprovalDetail.IsReopened) &&
                    !string.IsNullOrWhiteSpace(this._officeApprovalView.OfficeApprovalDetail.Remarks))))
                {
                    this.UpdateBookMarkValidation("Office Approval", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Office Approval", false);
                }
            }
            else
            {
                // With no office approval view there is nothing to fill in, so the bookmark is
                // shown as valid instead of being left unchanged.
                this.UpdateBookMarkValidation("Office Approval", true);
            }
        }

        private void SetToolboxTalkValidationIndication()
        {
            if (this._toolboxTalkView != null)
            {
                if (this._toolboxTalkView.ValidationToolboxTalkSection())
                {
                    this.UpdateBookMarkValidation("Toolbox Talk", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Toolbox Talk", false);
                }
            }
        }

        private void SetClosureValidationIndication()
        {
            if (this._awaitingClosureView != null)
            {
                if (this._awaitingClosureView.ValidateClosureSection())
                {
                    this.UpdateBookMarkValidation("Closure", true);
                }
                else
                {
                    this.UpdateBookMarkValidation("Closure", false);
                }
            }
        }

        /// <summary>
        /// The header name must match the HeaderName given when the bookmark was built, such as
        /// "Awaiting Authority Approval" in AddPermitApprovalStep. An unmatched name, a null list
        /// or an empty list changes nothing.
        /// </summary>
        private void UpdateBookMarkValidation(string headername, bool isValid)
        {
            if (this.Bookmarks != null && this.Bookmarks.Any())
            {
                if (isValid)
                {
                    // The predicate assigns the flag and returns the value it assigned. Here that
                    // value is true, so FirstOrDefault stops once it has updated the first
                    // bookmark with this header.
                    this.Bookmarks.Where(x => x.HeaderName == headername).FirstOrDefault(x => x.IsValidItem = true);
                }
                else if (!isValid)
                {
                    // Here the assignment returns false, so FirstOrDefault keeps scanning and sets
                    // the flag on every bookmark with this header before it returns null.
                    this.Bookmarks.Where(x => x.HeaderName == headername).FirstOrDefault(x => x.IsValidItem = false);
                }
            }
        }

        #endregion

        #region initialisation

        private async Task InitialiseClosureView()
        {
            // The counter advances on every call, even when the view already exists. The step
            // number a new view receives therefore depends on how many initialise calls ran before
            // it: a counter at 3 gives the closure view step 4.
            _stepCounter++;
            if (this._awaitingClosureView == null)
            {
                // Change notifications refresh this form's commands, and the view calls back into
                // this class to re-mark the Closure bookmark.
                this.AwaitingClosureView = new WorkPlanningAwaitingClosureViewModel(this.NavigationContext, this._isInViewMode, this._stepCounter, this._userDetails)
                {
                    RaiseExternalChanges = this.RaiseCommandChanges,
                    CheckBookmarkSectionIsValid = this.SetClosureValidationIndication
                };
                // The current user's authority details, when known, are wrapped for the closure
                // section.
                if (this._userAuthorityDetail != null)
                {
                    this.AwaitingClosureView.ClosureUserDetail = new WorkPlanningCurrentUserDetailViewModel(this._userAuthorityDetail, this.NavigationContext);
                }

                // Only a newly created view is refreshed. The refresh is awaited, so the caller
                // continues only after the closure data is loaded.
                await this.AwaitingClosureView.Refresh(this.SharedObject);
            }
        }

        private void InitialiseOfficeApprovalView()
        {
            _stepCounter++;
            if (this._officeApprovalView == null)
            {
                // Validity changes reported by this view update the Office Approval bookmark
                // through SetOfficeApprovalValidationIndication.
                this.OfficeApprovalView = new WorkPlanningOfficeApprovalViewModel(this.NavigationContext, this._isInViewMode, this._stepCounter, this._userDetails)
                {
                    RaiseExternalChanges = this.RaiseCommandChanges,
                    CheckBookmarkSectionIsValid = this.SetOfficeApprovalValidationIndication
                };
                // Only a new view is refreshed from the shared job, and the call is not awaited
                // here.
                this.OfficeApprovalView.Refresh(this.SharedObject);
            }
        }

        private void InitialiseAreaAuthorityView()
        {
            _stepCounter++;
            if (this._areaAuthorityView == null)
            {
                // This view is wired to the area authority check, which looks at its single
                // AreaAuthorityApprovalDetail.
                this.AreaAuthorityView = new WorkPlanningAreaAuthorityApprovalViewModel(this.NavigationContext, this._isInViewMode, this._stepCounter, this._userDetails)
                {
                    RaiseExternalChanges = this.RaiseCommandChanges,
                    CheckBookmarkSectionIsValid = this.SetAreaAuthorityApprovalValidationInidication
                };
                if (this._userAuthorityDetail != null)
                {
                    this.AreaAuthorityView.AreaAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(this._userAuthorityDetail, this.NavigationContext);
                }
                this.AreaAuthorityView.Refresh(this.SharedObject);
            }
        }

        private void InitialiseCompleteWorkView()
        {
            _stepCounter++;
            if (this._completeWorkView == null)
            {
                // Only the command refresh is wired here. No bookmark validation callback is set
                // for this section.
                this.CompleteWorkView = new WorkPlanningCompleteWorkViewModel(this.NavigationContext, this._isInViewMode, this._stepCounter, this._userDetails)
                {
                    RaiseExternalChanges = this.RaiseCommandChanges
                };
                if (this._userAuthorityDetail != null)
                {
                    this.CompleteWorkView.CompleteWorkUserDetail = new WorkPlanningCurrentUserDetailViewModel(this._userAuthorityDetail, this.NavigationContext);
                }
                this.CompleteWorkView.Refresh(this.SharedObject);
            }
        }

        private void InitialiseStartWorkView()
        {
            this._stepCounter++;
            if (this._startWorkView == null)
            {
                // Like complete work, this view gets a command refresh callback but no bookmark
                // validation callback.
                this.StartWorkView = new WorkPlanningStartWorkViewModel(this.NavigationContext, this._isInViewMode, this._stepCounter, this._userDetails)
                {
                    RaiseExternalChanges = this.RaiseCommandChanges
                };
                if (this._userAuthorityDetail != null)
                {
                    this.StartWorkView.StartWorkUserDetail = new WorkPlanningCurrentUserDetailViewModel(this._userAuthorityDetail, this.NavigationContext);
                }
                this.StartWorkView.Refresh(this.SharedObject);
            }
        }

        private void InitialiseStopWorkView()
        {
            _stepCounter++;
            if (this._stopWorkView == null)
            {
                // The stop view is built from only the context and step number, with no view-mode
                // flag, user details or callbacks.
                this.StopWorkView = new WorkPlanningStopWorkViewModel(this.NavigationContext, this._stepCounter);
                this.StopWorkView.Refresh(this.SharedObject);
            }
        }

        private void InitialiseCancelWorkView()
        {
            _stepCounter++;
            if (this._cancelWorkView == null)
            {
                // The cancel view is built the same way as the stop view, with only the context
                // and step number.
                this.CancelWorkView = new WorkPlanningCancelWorkViewModel(this.NavigationContext, this._stepCounter);
                this.CancelWorkView.Refresh(this.SharedObject);
            }
        }

        private void InitialiseToolboxTalkView()
        {
            this._stepCounter++;
            if (this._toolboxTalkView == null)
            {
                // The JSA id is taken from the JSA already linked in the requirement links view.
                // If that view or its linked JSA is absent, null is passed, so the links view has
                // to be initialised first for the toolbox talk to receive an id.
                string jsaId = this._requirementLinksView != null && this._requirementLinksView.LinkedJsaDetails != null ? this._requirementLinksView.LinkedJsaDetails.JobId : null;
                // Changes in this view go through RaiseToolboxTalkExternalChanges, which refreshes
                // commands and re-checks the Toolbox Talk bookmark.
                this.ToolboxTalkView = new AdhocJobToolboxTalkViewModel(this.NavigationContext, this._isInViewMode, this._stepCounter, jsaId)
                {
                    RaiseExternalChanges = this.RaiseToolboxTalkExternalChanges
                };
                if (this._userAuthorityDetail != null)
                {
                    this.ToolboxTalkView.ToolboxTalkUpdateUserDetail = new WorkPlanningCurrentUserDetailViewModel(this._userAuthorityDetail, this.NavigationContext);
                }

                // When the job is awaiting acceptance and the current user is known, blank
                // duty-officer fields are defaulted from that user. Fields that already hold text
                // are kept.
                if (this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingAcceptance) &&
                    this._userDetails != null)
                {
                    if (string.IsNullOrWhiteSpace(this.SharedObject.DutyOfficerInformedByUser))
                    {
                        this.SharedObject.DutyOfficerInformedByUser = this._userDetails.UserDisplayName;
                        this.RemoveIsDirty();
                    }

                    if (string.IsNullOrWhiteSpace(this.SharedObject.DutyOfficerInformedByUserRole))
                    {
                        // The role is read null-conditionally, so a user with no primary role
                        // leaves the role field null.
                        this.SharedObject.DutyOfficerInformedByUserRole = this._userDetails.PrimaryRole?.RoleDescription;
                        this.RemoveIsDirty();
                    }
                }
                this.ToolboxTalkView.Refresh(this.SharedObject);
            }
        }

        /// <summary>
        /// Because this view's only callback is RaiseExternalChanges, that one callback both
        /// refreshes commands and revalidates the section.
        /// </summary>
        private void RaiseToolboxTalkExternalChanges()
        {
            this.RaiseCommandChanges();
            this.SetToolboxTalkValidationIndication();
        }

        private void AddPermitApprovalStep(int bookmarkCounter)
        {
            // Keeps the approval entries that are in one of four pending statuses and are held by
            // the CE or Master authority. The query is lazy: it runs when Any and the child Select
            // enumerate it, reading ApprovalDetails as it stands at that moment.
            IEnumerable<WorkPlanningApprovalDetailResponse> paList = this.SharedObject.Entity.ApprovalDetails.Where(x =>
                (x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval) ||
                x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.Assessment) ||
                x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingPhotoUpdate) ||
                x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingTeamMemberUpdate)) &&
                (x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.CE) ||
                x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.Master)));

            // The header text must match the one used by SetAwaitingApprovalValidationIndication,
            // or that method's updates will not reach this bookmark.
            var bookmarkItem = new BookmarkItem
            {
                SequenceNumber = bookmarkCounter,
                HeaderName = "Awaiting Authority Approval",
                ControlNameToNavigate = "ExpanderPermitAuthorityApproval",
                IsTopNode = true
            };

            if (paList != null && paList.Any())
            {
                // One child bookmark is made for each pending authority, all navigating to the
                // same expander. With no pending authority, the top bookmark has no children.
                bookmarkItem.ChildItems = new SpecialisedObservableCollection<BookmarkItem>(this.NavigationContext, paList.Select(x => new BookmarkItem
                {
                    HeaderName = x.AuthorityName,
                    ControlNameToNavigate = "ExpanderPermitAuthorityApproval"
                }));
            }
            this.Bookmarks.Add(bookmarkItem);

            // The backing field is set directly, so the property change is raised by hand for the
            // binding to update.
            this._showPermitApprovalView = true;
            this.RaisePropertyChanged(() => this.ShowPermitApprovalView);
            // The awaiting-approval note is visible only when a crew certificate is required for
            // control of work.
            this._isAwaitingApprovalNoteVisible = this._isCrewCertificateRequiredForControlOfWork;
            this.RaisePropertyChanged(() => this.IsAwaitingApprovalNoteVisible);

            this.InitialisePermitApprovalView();

            // The section is selected automatically only when the form is editable and the job is
            // awaiting approval.
            if (!this.IsInViewMode && this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingApproval))
            {
                // Clearing the selection first makes the next assignment a real change, even when
                // this bookmark was already selected, so anything watching SelectedItem is
                // notified.
                this.Bookmarks.SelectedItem = null;
                this.Bookmarks.SelectedItem = this.Bookmarks.FirstOrDefault(x => x.HeaderName == "Awaiting Authority Approval");
            }
        }

        private void InitialisePermitApprovalView()
        {
            this._stepCounter++;
            if (this._permitApprovalView == null)
            {
                // Besides the usual arguments, this view receives the attribute list and the
                // crew-certificate flag.
                this.PermitApprovalView = new WorkPlanningPermitApprovalViewModel(this.NavigationContext, this._isInViewMode, this._stepCounter, this._attributeList, this._isCrewCertificateRequiredForControlOfWork, this._userDetails)
                {
                    RaiseExternalChanges = this.RaiseCommandChanges,
                    CheckBookmarkSectionIsValid = this.SetAwaitingApprovalValidationIndication
                };
                if (this._userAuthorityDetail != null)
                {
                    this.PermitApprovalView.PermitAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(this._userAuthorityDetail, this.NavigationContext);
                }
                this.PermitApprovalView.Refresh(this.SharedObject);
            }
        }

        private void InitialiseTaskBreakdownView()
        {
            // Unlike the other sections, this one does not advance the step counter, and it
            // refreshes the view on every call whether the view is new or existing.
            if (this.TaskBreakdownView == null)
            {
                var autogeneratedtaskbreakdowns = this._isCopy && this.SharedObject != null && this.SharedObject.Entity != null ? this.SharedObject.Entity.TaskBreakdownList : null;
                TaskBreakdownView = new AdhocJobTasksBreakdownViewModel(this.NavigationContext, this._isInViewMode, this.RaiseCommandChanges, autogeneratedtaskbreakdowns, null, this._sourceTypeId)
                {
                    CheckBookmarkSectionIsValid = this.SetTaskBreakdownValidationIndication
                };
            }

            this.TaskBreakdownView.Refresh(this.SharedObject);
        }

        private async Task InitialiseChecklistView()
        {
            _stepCounter++;
            if (this.ChecklistView == null)
            {
                // Answer changes go to AddRequiredLinkButtonsOnChecklistAnswered rather than
                // straight to RaiseCommandChanges, so the required links are rebuilt first.
                this.ChecklistView = new AdhocJobCheckListViewModel(this.NavigationContext, this._isInViewMode, this._stepCounter, null, null)
                {
                    RaiseExternalChanges = this.AddRequiredLinkButtonsOnChecklistAnswered,
                    CheckBookmarkSectionIsValid = this.SetChecklistValidationIndication
                };
            }

            // The refresh runs and is awaited on every call, not only for a new view.
            await this.ChecklistView.Refresh(this.SharedObject);
        }

        private void UpdateRiskForAdhoc()
        {
            // Starts the rule-based risk update and returns at once without awaiting it. The
            // returned task is not observed here.
            var task = this.UpdateRiskFactorAsPerRulesAsync();
        }

        private async Task SetRiskFactorAccordingToChecklist()
        {
            // The risk factor is recalculated from the checklist only when there are checklist
            // answers and the job has no status yet or is in training or planned.
            if (this.SharedObject != null && this.SharedObject.ChecklistCollection != null && this.SharedObject.ChecklistCollection.Any() &&
                (string.IsNullOrWhiteSpace(this.SharedObject.StatusId) ||
                (this.SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.InTraining) ||
                this.SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned))))
            {
                this._cowMaxRiskCount = 0;
                this._mlaIdRiskfactor = null;
                this.SharedObject.ChecklistCollection.ForEach(x =>
                {
                    // Takes the risk factor of the "yes" answer with the highest CowRiskCount.
                    // Only a strictly larger count replaces the current one, so on a tie the
                    // earlier item wins. For example, yes answers with counts 2, 5 and 5 keep the
                    // factor of the first 5. The stored maximum is reset before each pass, so
                    // every call reflects the current answers.
                    if (x.BooleanAnswerYes && x.CowRiskCount > this._cowMaxRiskCount)
                    {
                        this._cowMaxRiskCount = x.CowRiskCount;
                        this._mlaIdRiskfactor = x.MlaIdRiskFactor;
                    }
                });
                // If no yes answer has a count above zero, the id stays null. The job's risk
                // fields change only if the risk factor list holds an entry with a matching id,
                // and that same entry supplies the id, name and colour.
                if (this.RiskFactorList != null && this.RiskFactorList.Any(x => x.MlaIdRiskFactor == this._mlaIdRiskfactor))
                {
                    this.SharedObject.MlaIdRiskFactor = this.RiskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == this._mlaIdRiskfactor).MlaIdRiskFactor;
                    this.SharedObject.RiskFactorName = this.RiskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == this._mlaIdRiskfactor).RiskFactorDescription;
                    this.SharedObject.RiskColor = this.RiskFactorList.FirstOrDefault(x => x.MlaIdRiskFactor == this._mlaIdRiskfactor).RiskColor;
                }
            }

            // The rule-based update uses the same status condition but does not need a checklist.
            // It runs after any checklist-derived factor has been set.
            if (this.SharedObject != null && (string.IsNullOrWhiteSpace(this.SharedObject.StatusId) ||
                (this.SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.InTraining) ||
                this.SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned))))
            {
                await this.UpdateRiskFactorAsPerRulesAsync();
            }
        }

        /// <summary>
        /// Checklist answers decide which links are needed, so both link lists are rebuilt. The
        /// change callback then passes them on; InitialiseRequirementLinksView sets that callback
        /// to SetRequiredLinksInTaskBreakdown.
        /// </summary>
        private void AddRequiredLinkButtonsOnChecklistAnswered()
        {
            if (this._requirementLinksView != null)
            {
                this._requirementLinksView.InitialiseRequirementLinksToAdd();
                this._requirementLinksView.InitialiseRequirementLinksToLink();
                this._requirementLinksView.OnRequirementLinksChanges.Invoke();
            }

            // Commands are refreshed even when no links view exists yet.
            this.RaiseCommandChanges();
        }

        private async Task InitialiseRequirementLinksView()
        {
            _stepCounter++;
            if (this._requirementLinksView == null)
            {
                // The work order's JSA id, when there is a work order, is handed to the links
                // view.
                var workOrderJsaId = WorkOrderDetail != null ? WorkOrderDetail.JsaId : null;
                // The boolean flag tells the links view whether the job's source type is EOC.
                this.RequirementLinksView = new AdhocJobLinksViewModel(this.NavigationContext, this._vesselId, this._isInViewMode, this._stepCounter, this._sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.EOC), workOrderJsaId)
                {
                    RaiseExternalChanges = this.UpdateRequirementLinkSummary,
                    OnCreateJsaRequest = this.SetAdhocJobDataForJsa,
                    OnRequirementLinksChanges = this.SetRequiredLinksInTaskBreakdown,
                    OnJsaTaskBreakdownListChanges = this.SetTaskBreakdownListFromMappedJSA,
                    CheckBookmarkSectionIsValid = this.SetLinksValidationIndication,
                    SetLinkedJSASafetyPrecautions = this.SetSafetyPrecautionsFromLinkedJSA
                };
                // Only a new view is refreshed, and the refresh is awaited.
                await this.RequirementLinksView.Refresh(this.SharedObject);
            }
        }

        /// <summary>
        /// Both link lists are sent to the task breakdown view. Until that view exists, this call
        /// does nothing.
        /// </summary>
        private void SetRequiredLinksInTaskBreakdown()
        {
            if (this._taskBreakdownView != null)
            {
                this._taskBreakdownView.SetRequiredLinks(this._requirementLinksView.RequirementLinksToAdd, this._requirementLinksView.RequirementLinksToLink);
            }
        }

        /// <summary>
        /// The flag is passed through unchanged. The task list comes from the JSA mapped in the
        /// links view, and nothing happens unless both views exist.
        /// </summary>
        private void SetTaskBreakdownListFromMappedJSA(bool canUpdateTaskList)
        {
            if (this._taskBreakdownView != null && this._requirementLinksView != null)
            {
                this._taskBreakdownView.SetTaskBreakdownList(this._requirementLinksView.TaskBreakdownListFromMappedJSA, canUpdateTaskList);
            }
        }

        #endregion
    }
}
