/*
 * Builds the ordered bookmark list that navigates the sections of the work planning dialog.
 * Sections are chosen from the shared object's risk factor, the current work planning status and
 * the statuses recorded in its approval details. Most sections get a bookmark numbered from one
 * running counter. Each section is shown by writing its backing field and raising the property
 * change by hand, then its own initialise method is called or awaited. Earlier bookmarks are
 * marked valid again and again as later stages are reached, so the order of the blocks decides
 * which items end up ticked.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Bookmark;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    #region "Initialise Method"

    public partial class PlanCOWDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Replaces Bookmarks with a new collection on each call, which discards any earlier items
        /// and selection. The steps below read SharedObject, IsInViewMode and
        /// _workPlanningStatusId, so those must already be set when this runs.
        /// </summary>
        private async Task InitialiseBookmarkList()
        {
            // Starts at 2 for this build. It is overwritten at the safety precautions step, so the
            // task breakdown step number ends up one past that value.
            _stepCounter = 2;
            // Running sequence number that each bookmark pre-increments. The first item gets 1,
            // and numbers stay contiguous in the order items are added, whichever conditional
            // blocks run.
            int bookmarkCounter = 0;

            //Add bookmark item - JOB DETAIL
            Bookmarks = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.Bookmark.BookmarkItem>(this.NavigationContext)
            {
                new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Job Details", ControlNameToNavigate =  "ExpanderJobDetail",  IsTopNode = true },
                new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = $"Attachments (0)", ControlNameToNavigate =  "ExpanderAttachments",  IsTopNode = true, IsTickHidden = true},
                new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Related Jobs", ControlNameToNavigate =  "ExpanderRelatedJobs",  IsTopNode = true, IsValidItem = true },
                new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "SIMOPS", ControlNameToNavigate =  "ExpanderIssueAuthorityApproval",  IsTopNode = true,  IsValidItem = true}
            };

            // Writing the backing field skips the property setter, so the change is raised by hand
            // for bindings to show the section before the awaited call loads its data.
            _showRelatedJobsSection = true;
            this.RaisePropertyChanged(() => ShowRelatedJobsSection);
            await ViewRelatedJobsAsync();

            _showIssueAuthorityApproval = true;
            this.RaisePropertyChanged(() => ShowIssueAuthorityApproval);
            await ViewIssueAuthorityAsync();

            //Add bookmark item - CHECKLIST
            if ((SharedObject != null) && (SharedObject.RiskFactor != null && SharedObject.RiskFactor != 1 || SharedObject.RiskFactor == null))
            {
                // The condition reduces to a non-null SharedObject whose RiskFactor is not 1,
                // because a null RiskFactor passes through the second branch. With RiskFactor 2 or
                // null, Checklist becomes item 5. With RiskFactor 1 it is skipped and Links
                // becomes 5.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Checklist", ControlNameToNavigate = "ExpanderChecklistAndPermits", IsTopNode = true });

                _showChecklistSection = true;
                this.RaisePropertyChanged(() => ShowChecklistSection);
                await InitialiseChecklistView();
            }

            //Add bookmark item - REQUIREMENT LINKS
            Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Links", ControlNameToNavigate = "ExpanderRequirementLinks", IsTopNode = true });
            // Links is added whatever the risk factor, so it always follows the four fixed items
            // and the optional checklist.
            _showRequirementLinksView = true;
            this.RaisePropertyChanged(() => ShowRequirementLinksView);

            //Add bookmark item -  TASK BREAKDOWN

            if ((SharedObject != null) && (SharedObject.RiskFactor != null && SharedObject.RiskFactor != 1))
            {
                // The task breakdown view is set up here, before the links load, but its bookmark
                // is only added after safety precautions under the same check. Unlike the
                // checklist check, a null RiskFactor excludes it.
                InitialiseTaskBreakdownView();
            }

            await InitialiseRequirementLinksView();

            //Add bookmark item - SAFETY PRECAUTIONS
            SafetyPrecautionStepNumber = ++bookmarkCounter;
            Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = SafetyPrecautionStepNumber, HeaderName = "Safety Precautions", ControlNameToNavigate = "ExpanderSafetyPrecautions", IsTopNode = true });
            // Syncing the step counter to the bookmark number keeps the task breakdown step equal
            // to its bookmark sequence. Trace with RiskFactor 2: Job Details 1 through SIMOPS 4,
            // Checklist 5, Links 6, Safety Precautions 7, then Task Breakdown 8 with
            // TaskBreakdownView.StepNumber 8.
            _stepCounter = SafetyPrecautionStepNumber;
            _showSafetyPrecautionsSection = true;
            this.RaisePropertyChanged(() => ShowSafetyPrecautionsSection);
            SetSafetyPrecautionsValidationIndication();

            if ((SharedObject != null) && (SharedObject.RiskFactor != null && SharedObject.RiskFactor != 1))
            {
                // IsValidItem copies whatever _taskBreakdownSectionIsValid holds at this point, so
                // the tick reflects the view's state after its initialisation above.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Task Breakdown", ControlNameToNavigate = "ExpanderTaskBreakdown", IsTopNode = true, IsValidItem = _taskBreakdownSectionIsValid });
                _showTaskBreakdownSection = true;
                _stepCounter++;
                TaskBreakdownView.StepNumber = _stepCounter;
                this.RaisePropertyChanged(() => ShowTaskBreakdownSection);
            }

            // In view mode, an in-progress job with RiskFactor 1 gets every bookmark added so far
            // marked valid. No task breakdown item exists in that case.
            if (SharedObject != null && IsInViewMode && SharedObject.RiskFactor != null && SharedObject.RiskFactor == 1 && _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkInProgressCOW))
            {
                // ToList takes a snapshot so ForEach can run over it. Only IsValidItem of items
                // already present changes, and bookmarks added later keep their own value.
                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
            }

            //Add bookmark item - PENDING APPROVAL
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWAuthoritySignature) || SharedObject?.Entity?.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => !(x.MlaIdAuthorityStatus != EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWAuthoritySignature) &&
                                                                                                                                              x.MlaIdAuthorityStatus != EnumsHelper.GetKeyValue(WorkPlanningStatus.COWAuthorityApproved) &&
                                                                                                                                              x.MlaIdAuthorityStatus != EnumsHelper.GetKeyValue(WorkPlanningStatus.COWAuthorityRejected)) ||
                                                                                                                                              x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.COWAuthorityReturned)))
            {

                // By De Morgan, the inner test matches an approval detail whose status is pending
                // authority signature, approved, rejected or returned. Because && binds tighter
                // than ||, the status match alone is enough even when ApprovalDetails is null.
                // Existing items are ticked before the approval step is added.
                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
                // The incremented counter is handed to AddPermitApprovalStep, and later blocks
                // pre-increment again, so any items added afterwards get numbers after it.
                AddPermitApprovalStep(++bookmarkCounter);
            }

            //Add bookmark item - AREA APPROVAL
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWAreaRiskHazardAssessment) || SharedObject?.Entity?.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWAreaAuthorityApprovalStatus.Approve) ||
                                                                                                                                 x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWAreaAuthorityApprovalStatus.Reject)))
            {

                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
                // Added after the ticking above, so this item starts with its default validity
                // rather than being ticked.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Area Authority Approval", ControlNameToNavigate = "ExpanderAreaAuthorityApproval", IsTopNode = true });

                _showAreaAuthorityApprovalView = true;
                this.RaisePropertyChanged(() => ShowAreaAuthorityApprovalView);
                InitialiseAreaAuthorityView();

                //Select area authority bookmark by default
                if (!IsInViewMode && _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWAreaRiskHazardAssessment))
                {
                    // Clearing first makes the next assignment a different value even if this
                    // bookmark was already selected. Each default-selection block requires a
                    // different single status, so at most one of them runs per build.
                    Bookmarks.SelectedItem = null;
                    // The lookup is by HeaderName, so this string must match the header used when
                    // the item was added, or nothing is selected.
                    Bookmarks.SelectedItem = Bookmarks.FirstOrDefault(x => x.HeaderName == "Area Authority Approval");
                }
            }

            //Add bookmark item - OFFICE APPROVAL
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWOfficeRiskHazardAssessment) || SharedObject?.Entity?.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWOfficeApprovalStatus.Approve) ||
                                                                                                                                 x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWOfficeApprovalStatus.Reject)))
            {

                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
                // Added after the existing items are ticked, in the same way as the area approval
                // stage.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Office Approval", ControlNameToNavigate = "ExpanderOfficeApproval", IsTopNode = true });

                _showOfficeApprovalView = true;
                this.RaisePropertyChanged(() => ShowOfficeApprovalView);
                InitialiseOfficeApprovalView();

                //Select office approval bookmark by default
                if (!IsInViewMode && _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWOfficeRiskHazardAssessment))
                {
                    Bookmarks.SelectedItem = null;
                    // Same clear-then-select pattern, matched on the "Office Approval" header.
                    Bookmarks.SelectedItem = Bookmarks.FirstOrDefault(x => x.HeaderName == "Office Approval");
                }
            }

            //Add bookmark item - TOOLBOX TALK
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ToolboxTalkPending) || SharedObject?.Entity?.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.ToolboxTalkPending)))
            {

                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
                // The toolbox talk stage appears for the pending status or when any approval
                // detail carries it, and is added after the ticking.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Toolbox Talk", ControlNameToNavigate = "ExpanderToolboxTalk", IsTopNode = true });

                _showToolboxTalkView = true;
                this.RaisePropertyChanged(() => ShowToolboxTalkView);
                InitialiseToolboxTalkView();

                //Select toolbox talk bookmark by default
                if (!IsInViewMode && _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ToolboxTalkPending))
                {
                    Bookmarks.SelectedItem = null;
                    // Same clear-then-select pattern, matched on the "Toolbox Talk" header.
                    Bookmarks.SelectedItem = Bookmarks.FirstOrDefault(x => x.HeaderName == "Toolbox Talk");
                }

                if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkInProgressCOW) && IsInViewMode)
                {
                    Bookmarks.ToList().ForEach(x =>
                    {
                        x.IsValidItem = true;
                    });
                }
            }
            //Its added to bookmark if the user is in view mode then all the bookmark will be selected
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkInProgressCOW) && IsInViewMode)
            {
                // In view mode for an in-progress job, everything added so far is ticked, whether
                // or not the toolbox talk block ran.
                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
            }

            //Add bookmark item - WORK STOPPED
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWorkCOW) || SharedObject?.Entity?.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWorkCOW)))
            {
                // Here the new item is added before the ticking, so the Work Stopped bookmark is
                // marked valid along with the earlier ones, unlike the approval stages.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Work Stopped", ControlNameToNavigate = "ExpanderStopWork", IsTopNode = true });
                _showStopWorkView = true;
                this.RaisePropertyChanged(() => ShowStopWorkView);
                InitialiseStopWorkView();

                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
            }

            //Add bookmark item = WORK CANCELLED
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.CancelWorkCOW))
            {
                // Driven only by the current status, not by approval details. It is added before
                // the ticking, so it is valid too.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Work Cancelled", ControlNameToNavigate = "ExpanderCancelWork", IsTopNode = true });
                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
                _showCancelWorkView = true;
                this.RaisePropertyChanged(() => ShowCancelWorkView);
                InitialiseCancelWorkView();
            }

            //Add bookmark item = COMPLETE
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WaitingForCOWCompletion) ||
                    SharedObject?.ActualCompletionDate != null)
            {
                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });

                // The Complete item is valid only while the status is waiting for completion. A
                // job that reaches this block only through ActualCompletionDate shows it unticked
                // unless the view-mode check below ticks it.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Complete", ControlNameToNavigate = "ExpanderCompleteWork", IsTopNode = true, IsValidItem = (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WaitingForCOWCompletion)) });
                _showCompleteWorkView = true;
                this.RaisePropertyChanged(() => ShowCompleteWorkView);
                InitialiseCompleteWorkView();
            }

            if (IsInViewMode && SharedObject != null && (SharedObject.ActualStartDate != null || SharedObject.ActualCompletionDate != null))
            {
                // In view mode, a job with an actual start or completion date gets every item
                // ticked, including a Complete item added unticked above.
                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
            }

            // Closure appears when the status awaits the area closure signature, or when any
            // approval detail records the waiting-for-completion status.
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWAreaClosureSignature) || SharedObject?.Entity?.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.WaitingForCOWCompletion)))
            {

                Bookmarks.ToList().ForEach(x =>
                {
                    x.IsValidItem = true;
                });
                // Closure is valid in every case except while its signature is still pending,
                // which is also the only case where it is selected by default.
                Bookmarks.Add(new EvraTo.Framework.Common.Module.Bookmark.BookmarkItem { SequenceNumber = ++bookmarkCounter, HeaderName = "Closure", ControlNameToNavigate = "ExpanderClosure", IsTopNode = true, IsValidItem = _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWAreaClosureSignature) });
                _showAwaitingClosureView = true;
                this.RaisePropertyChanged(() => ShowAwaitingClosureView);
                // Awaited, so the closure data is loaded before the default selection below and
                // the scroll check run.
                await InitialiseClosureView();

                //Select closure bookmark by default
                if (!IsInViewMode && _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingCOWAreaClosureSignature))
                {
                    Bookmarks.SelectedItem = null;
                    Bookmarks.SelectedItem = Bookmarks.FirstOrDefault(x => x.HeaderName == "Closure");
                }
            }

            //show scroll to bottom arrow if theres a lot of bookmarks added
            if (Bookmarks != null && Bookmarks.Any() && Bookmarks.Count > 11)
            {
                // Set only for 12 or more bookmarks, for example the four fixed items plus
                // Checklist, Links, Safety Precautions, Task Breakdown and four later stages. It
                // is never cleared here, so an earlier true value remains.
                IsBookmarkScrollVisible = true;
            }
        }
        #endregion
    }
}
