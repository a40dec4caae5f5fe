/*
 * Builds the bookmark list that drives navigation in the ad hoc job form, and shows the matching
 * sections. It adds seven sections first: Job Details, Attachments, SIMOPS, Checklist, Links,
 * Safety Precautions and Task Breakdown. It then adds workflow sections chosen from
 * _workPlanningStatusId and from the statuses in SharedObject.Entity.ApprovalDetails. Each section
 * is shown by setting its private flag, raising the property change and calling its initialiser.
 * Several blocks mark every bookmark already in the list as valid, so what a later block sees
 * depends on which earlier blocks ran. In edit mode, a section whose status is current is
 * selected, and a later block's selection replaces an earlier one.
 */
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using Newtonsoft.Json;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Bookmark;
using EvraTo.Framework.Common.Extensions;
using Unity;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;
using EvraTo.Framework.Resource.Language;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class AddEditAdhocJobViewModel : BaseNavigationViewModel
    {
        private async Task InitialiseBookmarkList()
        {
            // Starting step number. It is replaced by the Safety Precautions number further down,
            // so any initialiser called before that point and reading _stepCounter sees 2.
            this._stepCounter = 2;
            // Local sequence counter. It is pre-incremented for each added bookmark, so the seven
            // fixed sections get 1 to 7 and optional sections continue from 8.
            var bookmarkCounter = 0;

            // Generate Bookmarks
            this.Bookmarks = new SpecialisedObservableCollection<BookmarkItem>(this.NavigationContext)
              {
                new BookmarkItem{
                  // The pre-increment runs before assignment, so Job Details gets 1, Attachments
                  // 2, SIMOPS 3 and Checklist 4.
                  SequenceNumber = ++bookmarkCounter,
                  HeaderName = "Job Details",
                  ControlNameToNavigate = "ExpanderJobDetail",
                  IsTopNode = true,
                },
                new BookmarkItem{
                  SequenceNumber = ++bookmarkCounter,
                  HeaderName = "Attachments (0)",
                  ControlNameToNavigate = "ExpanderAttachments",
                  IsTopNode = true,
                  IsTickHidden = true
                },
                new BookmarkItem{
                  SequenceNumber = ++bookmarkCounter,
                  HeaderName = "SIMOPS",
                  ControlNameToNavigate = "ExpanderIssueAuthorityApproval",
                  IsTopNode = true,
                  IsValidItem = true
                },
                new BookmarkItem{
                  SequenceNumber = ++bookmarkCounter,
                  HeaderName = "Checklist",
                  ControlNameToNavigate = "ExpanderChecklistAndPermits",
                  IsTopNode = true,
                }
            };
            // The backing field is set directly, so the notification is raised by hand to refresh
            // bindings before the SIMOPS initialiser is awaited.
            this._showIssueAuthorityApproval = true;
            this.RaisePropertyChanged(() => this.ShowIssueAuthorityApproval);
            // The initialisers are awaited one after another, so the checklist section is not
            // shown until the SIMOPS initialisation has finished.
            await this.InitialiseIssueAuthorityRemarkView();
            this._showChecklistSection = true;
            this.RaisePropertyChanged(() => this.ShowChecklistSection);
            await this.InitialiseChecklistView();

            // Links Bookmark 
            this.Bookmarks.Add(new BookmarkItem
            {
                SequenceNumber = ++bookmarkCounter,
                HeaderName = "Links",
                ControlNameToNavigate = "ExpanderRequirementLinks",
                IsTopNode = true,
            });

            // Links gets sequence 5 when added just above, and is made visible before its
            // initialiser runs.
            this._showRequirementLinksView = true;
            this.RaisePropertyChanged(() => this.ShowRequirementLinksView);

            // This runs before the Task Breakdown bookmark is added and before StepNumber is
            // assigned below, which reads TaskBreakdownView.
            this.InitialiseTaskBreakdownView();
            await this.InitialiseRequirementLinksView();

            //Safety Precautions Bookmark
            SafetyPrecautionStepNumber = ++bookmarkCounter;
            // SafetyPrecautionStepNumber holds this bookmark's sequence (6 with the fixed list),
            // and the same value also seeds _stepCounter just below.
            this.Bookmarks.Add(new BookmarkItem
            {
                SequenceNumber = SafetyPrecautionStepNumber,
                HeaderName = "Safety Precautions",
                ControlNameToNavigate = "ExpanderSafetyPrecautions",
                IsTopNode = true,
            });

            // Ties the step numbering to the bookmark sequence. With the fixed list, _stepCounter
            // becomes 6 here.
            this._stepCounter = SafetyPrecautionStepNumber;
            this._showSafetyPrecautionsSection = true;
            this.RaisePropertyChanged(() => this.ShowSafetyPrecautionsSection);
            // Runs only after the Safety Precautions bookmark is in the list and the section is
            // flagged visible.
            SetSafetyPrecautionsValidationIndication();

            // Task Breakdown Bookmark
            this.Bookmarks.Add(new BookmarkItem
            {
                SequenceNumber = ++bookmarkCounter,
                HeaderName = "Task Breakdown",
                ControlNameToNavigate = "ExpanderTaskBreakdown",
                IsTopNode = true,
                IsValidItem = this._taskBreakdownSectionIsValid
            });

            // The Task Breakdown bookmark copied _taskBreakdownSectionIsValid when it was created,
            // so a later change to that field does not reach the item through this method.
            this._showTaskBreakdownSection = true;
            this._stepCounter++;
            // The Task Breakdown view's step number follows Safety Precautions. For example, 6
            // incremented to 7 matches the bookmark's sequence number 7.
            this.TaskBreakdownView.StepNumber = this._stepCounter;
            this.RaisePropertyChanged(() => this.ShowTaskBreakdownSection);

            // Check if is history view then set validation indication to true
            if (this.SharedObject?.RiskFactor is 1 && this.IsInViewMode && this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed)) {
                // If SharedObject is null, RiskFactor evaluates to null and the pattern `is 1`
                // fails, so nothing is marked. ToList only snapshots the list, and the items
                // themselves are updated.
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
            }

            // This holds when the status is SubmittedForApproval, or when any approval detail is
            // submitted, approved for linked requirements, submitted for work or picked up. The
            // null checks stop the chain at the first missing link.
            if (
                this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.SubmittedForApproval) ||
                (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.Entity.ApprovalDetails != null && this.SharedObject.Entity.ApprovalDetails.Any(x => (x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.SubmittedForApproval) || x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.ApprovedForLinkedRequirments) || x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.SubmittedForWork) || x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.PickedUp))))
              )
            {
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
                // Marking happens before this call, which gets the next sequence number, for
                // example 8 when nothing optional came first.
                AddPermitApprovalStep(++bookmarkCounter);
            }

            //Area Authority Approval Bookmark
            if (
                this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingAreaAuthorityApproval) ||
                (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.Entity.ApprovalDetails != null && this.SharedObject.Entity.ApprovalDetails.Any(x => (x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWAreaAuthorityApprovalStatus.Approve) || x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWAreaAuthorityApprovalStatus.Reject))))
              )
            {
                // All bookmarks are marked valid before Area Authority Approval is added, so the
                // new item keeps its own default unless a later block marks it.
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
                this.Bookmarks.Add(new BookmarkItem
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Area Authority Approval",
                    ControlNameToNavigate = "ExpanderAreaAuthorityApproval",
                    IsTopNode = true,
                });
                this._showAreaAuthorityApprovalView = true;
                this.RaisePropertyChanged(() => this.ShowAreaAuthorityApprovalView);
                InitialiseAreaAuthorityView();

                // Selection moves only in edit mode and only for the current status. A past
                // approve or reject entry in the approval details shows the section but does not
                // select it.
                if (!IsInViewMode && this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingAreaAuthorityApproval))
                {
                    // Clearing first makes the next assignment a real change even when this
                    // bookmark was already selected. The header was added just above, so
                    // FirstOrDefault finds it.
                    this.Bookmarks.SelectedItem = null;
                    this.Bookmarks.SelectedItem = this.Bookmarks.FirstOrDefault(x => x.HeaderName == "Area Authority Approval");
                }
            }

            //Office Approval Bookmark
            if (
                this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingOfficeApproval) ||
                (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.Entity.ApprovalDetails != null && this.SharedObject.Entity.ApprovalDetails.Any(x => (x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWOfficeApprovalStatus.Approve) || x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(COWOfficeApprovalStatus.Reject))))
              )
            {
                // The Office Approval block follows the same order as the Area Authority block:
                // mark existing bookmarks, add the section, show it, then select it only while its
                // status is current.
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
                this.Bookmarks.Add(new BookmarkItem
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Office Approval",
                    ControlNameToNavigate = "ExpanderOfficeApproval",
                    IsTopNode = true,
                });
                // The view is flagged visible and notified before InitialiseOfficeApprovalView
                // runs.
                this._showOfficeApprovalView = true;
                this.RaisePropertyChanged(() => this.ShowOfficeApprovalView);
                InitialiseOfficeApprovalView();

                if (!IsInViewMode && this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingOfficeApproval))
                {
                    this.Bookmarks.SelectedItem = null;
                    this.Bookmarks.SelectedItem = this.Bookmarks.FirstOrDefault(x => x.HeaderName == "Office Approval");
                }
            }

            //Toolbox Talk Bookmark
            if (
                this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ToolboxTalkPending) ||
                (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.Entity.ApprovalDetails != null && this.SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.ToolboxTalkPending)))
              )
            {
                // Toolbox Talk appears for a pending status, either current or recorded in any
                // approval detail.
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
                this.Bookmarks.Add(new BookmarkItem
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Toolbox Talk",
                    ControlNameToNavigate = "ExpanderToolboxTalk",
                    IsTopNode = true,
                });

                this._showToolboxTalkView = true;
                this.RaisePropertyChanged(() => this.ShowToolboxTalkView);
                InitialiseToolboxTalkView();

                // If the status is ToolboxTalkPending, this selection replaces any made by the
                // earlier approval blocks.
                if (!IsInViewMode && this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ToolboxTalkPending))
                {
                    this.Bookmarks.SelectedItem = null;
                    this.Bookmarks.SelectedItem = this.Bookmarks.FirstOrDefault(x => x.HeaderName == "Toolbox Talk");
                }
            }

            //History Mode Set All Validation Indication to True If Closed
            if (this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed) && this.IsInViewMode)
            {
                // For a closed record in view mode, this covers every bookmark added so far. The
                // sections added after this point set their own validity.
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
            }

            //Stop Work Bookmark
            if (this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork) ||
                (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.Entity.ApprovalDetails != null && this.SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.StopWork)))
              )
            {
                // Unlike the approval blocks, Work Stopped is added before the marking, so it is
                // ticked as well.
                this.Bookmarks.Add(new BookmarkItem
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Work Stopped",
                    ControlNameToNavigate = "ExpanderStopWork",
                    IsTopNode = true,
                });
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);

                this._showStopWorkView = true;
                this.RaisePropertyChanged(() => this.ShowStopWorkView);
                InitialiseStopWorkView();
            }

            //Cancel Work Bookmark
            if (this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Cancelled))
            {
                // Cancelled is checked only against the current status, not against the approval
                // details.
                this.Bookmarks.Add(new BookmarkItem
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Work Cancelled",
                    ControlNameToNavigate = "ExpanderCancelWork",
                    IsTopNode = true,
                });
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);

                this._showCancelWorkView = true;
                this.RaisePropertyChanged(() => this.ShowCancelWorkView);
                InitialiseCancelWorkView();
            }

            //Complete Work Bookmark
            if ((this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)) || (this.SharedObject != null && this.SharedObject.ActualCompletionDate.HasValue))
            {
                // The Complete section also appears when an actual completion date exists. Its
                // tick is set only when the status is Completed, for example not while the status
                // is AwaitingClosure.
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
                this.Bookmarks.Add(new BookmarkItem
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Complete",
                    ControlNameToNavigate = "ExpanderCompleteWork",
                    IsTopNode = true,
                    IsValidItem = this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                });
                this._showCompleteWorkView = true;
                this.RaisePropertyChanged(() => this.ShowCompleteWorkView);
                InitialiseCompleteWorkView();
            }

            //History Mode Set All Validation Indication to True If Completed
            if (this.IsInViewMode && this.SharedObject != null && (this.SharedObject.ActualStartDate.HasValue || this.SharedObject.ActualCompletionDate.HasValue))
            {
                // In view mode, an actual start or completion date ticks everything added so far,
                // including a Complete item left unticked above.
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
            }

            //Awaiting Closure Bookmark
            if (this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingClosure) ||
                (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.Entity.ApprovalDetails != null && this.SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed))))
            {
                // Closure appears for AwaitingClosure, or when any approval detail records
                // Completed. Its own tick is false only while the status is AwaitingClosure.
                this.Bookmarks.ToList().ForEach(x => x.IsValidItem = true);
                this.Bookmarks.Add(new BookmarkItem
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Closure",
                    ControlNameToNavigate = "ExpanderClosure",
                    IsTopNode = true,
                    IsValidItem = this._workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingClosure)
                });
                this._showAwaitingClosureView = true;
                this.RaisePropertyChanged(() => this.ShowAwaitingClosureView);
                // The closure initialiser is awaited before the selection, so the section is
                // initialised before it is selected.
                await this.InitialiseClosureView();

                // Because this is the last selection block, Closure wins over any earlier
                // selection while its status is current.
                if (!this.IsInViewMode && this._workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingClosure))
                {
                    this.Bookmarks.SelectedItem = null;
                    this.Bookmarks.SelectedItem = this.Bookmarks.FirstOrDefault(x => x.HeaderName == "Closure");
                }
            }

            // The scroll indicator turns on above 11 bookmarks. For example, the seven fixed
            // sections plus the permit, area, office, toolbox and closure steps make 12 and set
            // it. The flag is never reset to false here.
            if (this.Bookmarks is not null && this.Bookmarks.Any() && this.Bookmarks.Count > 11)
            {
                this.IsBookmarkScrollVisible = true;
            }
        }
    }
}
