/*
 * Wraps an IllnessReportSummary entity for data binding: each resource property reads through to
 * the entity and, on a real change, writes back, marks the wrapper dirty through
 * AddConditionalIsDirty and raises change notification. Both constructors run OnInitialised, which
 * registers validation rules, builds a parent-report lookup for the vessel over the last twelve
 * months, and starts an unawaited load of the linked parent report to preselect it in that lookup.
 * Choosing an item in the lookup writes its ReportID back into ParentReportId. SetClosureComments
 * derives the closure-comment display state from a workflow detail, saving goes through the hazocc
 * data service, and Cleanup releases the lookup and role list before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IllnessReportSummaryViewModel : BaseEntityWrapper<IllnessReportSummary>
    {
        #region Constructor

        /// <summary>
        /// Wraps a freshly constructed IllnessReportSummary; the only difference from the other
        /// constructor is the third base argument, true here and false there.
        /// </summary>
        public IllnessReportSummaryViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new IllnessReportSummary(), context, true, isStartMarkingDirty)
        {
            // Runs after the base constructor has stored the entity, so the lookup is built from
            // whatever VesselId and ImrId the entity holds at this moment.
            OnInitialised();
        }

        /// <summary>
        /// The entity is passed on unchecked; if it is null, every resource getter returns null and
        /// every resource setter is silently ignored.
        /// </summary>
        public IllnessReportSummaryViewModel(IllnessReportSummary entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Set directly by SetClosureComments, bypassing the ClosureComments setter, so
        /// notification for it is raised there by hand.
        /// </summary>
        private string _closureComments;
        /// <summary>
        /// Assigned together with _isSingleApprovalClosureComment in one chained statement, so the
        /// two stay equal after each SetClosureComments call.
        /// </summary>
        private bool _isClosureCommentVisible;
        private bool _isFirstApproverCommentsAvailable;
        private bool _isSecondApproverCommentsAvailable;
        /// <summary>
        /// Owned by this view model: created once in InitialiseParentLookup and cleaned up and
        /// released in Cleanup.
        /// </summary>
        private HazOccControlViewModel _parentLookup;
        /// <summary>
        /// Holds distinct, sorted role names that rejected the report; replaced only when the
        /// workflow detail contains rejected entries.
        /// </summary>
        private List<string> _actionedByRoleNames;
        private bool _isSingleApprovalClosureComment;
        private bool _isTwoApprovalClosureComment;
        /// <summary>
        /// Nothing in this class sets this or the second approval comment except their public
        /// setters.
        /// </summary>
        private string _firstApprovalClosureComment;
        private string _secondApprovalClosureComment;

        #region Resource Model Properties

        /// <summary>
        /// Every resource property follows the same pattern: object.Equals compares old and new, so
        /// assigning an equal value neither writes the entity nor marks it dirty, yet change
        /// notification is still raised. Used once at construction as the exclusion argument of the
        /// parent lookup; later changes do not rebuild the lookup.
        /// </summary>
        public string ImrId
        {
            get => Entity?.ImrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        /// <summary>
        /// Passed to the parent lookup only when it is first created, so changing the vessel
        /// afterwards leaves the lookup scoped to the original value.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Required by the validation rule in CreateValidation; a null value produces the
        /// blank-date message.
        /// </summary>
        public DateTime? ReportDate
        {
            get => Entity?.ReportDate;
            set
            {
                if (Entity != null)
                {
                    // For DateTime? values Equals compares the underlying dates, and two nulls
                    // count as equal, so clearing an already empty date does not mark the wrapper
                    // dirty.
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        public DateTime? UpdatedDate
        {
            get => Entity?.UpdatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        public string CreatedBy
        {
            get => Entity?.CreatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        public DateTime? AccidentDateTime
        {
            get => Entity?.AccidentDateTime;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccidentDateTime, value))
                    {
                        Entity.AccidentDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccidentDateTime);
                }
            }
        }

        public string SafetyOfficer
        {
            get => Entity?.SafetyOfficer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafetyOfficer, value))
                    {
                        Entity.SafetyOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafetyOfficer);
                }
            }
        }

        public string ClassificationId
        {
            get => Entity?.ClassificationId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }

        public string Classification
        {
            get => Entity?.Classification;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Classification, value))
                    {
                        Entity.Classification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Classification);
                }
            }
        }

        public string MasterName
        {
            get => Entity?.MasterName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterName, value))
                    {
                        Entity.MasterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterName);
                }
            }
        }

        public string ShipRefNo
        {
            get => Entity?.ShipRefNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipRefNo, value))
                    {
                        Entity.ShipRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipRefNo);
                }
            }
        }

        /// <summary>
        /// Must hold non-whitespace text to pass validation; a value of only spaces is treated as
        /// blank.
        /// </summary>
        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string InvestigateName
        {
            get => Entity?.InvestigateName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateName, value))
                    {
                        Entity.InvestigateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateName);
                }
            }
        }

        public string InvestigateRank
        {
            get => Entity?.InvestigateRank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateRank, value))
                    {
                        Entity.InvestigateRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateRank);
                }
            }
        }

        public string InvestigateRankName
        {
            get => Entity?.InvestigateRankName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateRankName, value))
                    {
                        Entity.InvestigateRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateRankName);
                }
            }
        }

        public DateTime? InvestigateDate
        {
            get => Entity?.InvestigateDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateDate, value))
                    {
                        Entity.InvestigateDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateDate);
                }
            }
        }

        public DateTime? ClosedDate
        {
            get => Entity?.ClosedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        /// <summary>
        /// Preferred source for ClosureComments in SetClosureComments; it is used whenever it
        /// contains any non-whitespace text.
        /// </summary>
        public string MsqComments
        {
            get => Entity?.MsqComments;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqComments, value))
                    {
                        Entity.MsqComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MsqComments);
                }
            }
        }

        /// <summary>
        /// Fallback for ClosureComments when MsqComments is null, empty or whitespace.
        /// </summary>
        public string FleetManagerComments
        {
            get => Entity?.FleetManagerComments;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerComments, value))
                    {
                        Entity.FleetManagerComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerComments);
                }
            }
        }

        public string ReportTypeId
        {
            get => Entity?.ReportTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }

        public DateTime? MsqCommentDate
        {
            get => Entity?.MsqCommentDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqCommentDate, value))
                    {
                        Entity.MsqCommentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MsqCommentDate);
                }
            }
        }

        public DateTime? FleetManagerCommentDate
        {
            get => Entity?.FleetManagerCommentDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerCommentDate, value))
                    {
                        Entity.FleetManagerCommentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerCommentDate);
                }
            }
        }

        public string MmrId
        {
            get => Entity?.MmrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MmrId, value))
                    {
                        Entity.MmrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MmrId);
                }
            }
        }

        public string MmrRefNo
        {
            get => Entity?.MmrRefNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MmrRefNo, value))
                    {
                        Entity.MmrRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MmrRefNo);
                }
            }
        }

        public string MmrType
        {
            get => Entity?.MmrType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MmrType, value))
                    {
                        Entity.MmrType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MmrType);
                }
            }
        }

        public string ActualSeverityId
        {
            get => Entity?.ActualSeverityId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualSeverityId);
                }
            }
        }

        /// <summary>
        /// Written by ParentLookup_SelectedItemChanged when the lookup selection changes, and read
        /// once at initialisation to load the parent report. Setting it directly does not change
        /// the lookup's selected item.
        /// </summary>
        public string ParentReportId
        {
            get => Entity?.ParentReportId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }

        /// <summary>
        /// Must hold non-whitespace text to pass validation.
        /// </summary>
        public string ReportTitle
        {
            get => Entity?.ReportTitle;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }

        public DateTime? CreatedDate
        {
            get => Entity?.CreatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public string ImrMSQ
        {
            get => Entity?.ImrMSQ;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrMSQ, value))
                    {
                        Entity.ImrMSQ = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrMSQ);
                }
            }
        }

        public string ImrFleetManager
        {
            get => Entity?.ImrFleetManager;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrFleetManager, value))
                    {
                        Entity.ImrFleetManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrFleetManager);
                }
            }
        }

        #endregion

        /// <summary>
        /// Delegates the save to the vessel hazocc service and returns its response unchanged,
        /// passing the cancellation token through.
        /// </summary>
        protected override async Task<UpdateResponse<IllnessReportSummary>> ExecuteSave(IllnessReportSummary entity, System.Threading.CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SaveIllnessReportSummary(entity, token);
        }

        /// <summary>
        /// Does nothing on a null detail, leaving earlier flags, comments and role names in place.
        /// Example: if NoOfApprovalsRequired equals the single-approval key, visibility and the
        /// single flag become true and the two-approval flag false; with the two-approval key the
        /// two-approval flag is true while visibility and the single flag are false; any other
        /// value clears all three.
        /// </summary>
        public void SetClosureComments(HazOccApplicableWorkflowDetail applicableWorkflowDetail)
        {
            if (applicableWorkflowDetail != null)
            {
                // The chained assignment writes the backing fields, not the properties, which is
                // why the four RaisePropertyChanged calls follow.
                _isSingleApprovalClosureComment = _isClosureCommentVisible = applicableWorkflowDetail.NoOfApprovalsRequired == HazoccRequiredNumberOfClosureApproval.SINGLE_APPROVAL.GetKeyValue();
                _isTwoApprovalClosureComment = applicableWorkflowDetail.NoOfApprovalsRequired == HazoccRequiredNumberOfClosureApproval.TWO_APPROVAL.GetKeyValue();
                // Example: MsqComments "  " and FleetManagerComments "Closed" give "Closed";
                // MsqComments "Checked" gives "Checked" whatever FleetManagerComments holds.
                _closureComments = !string.IsNullOrWhiteSpace(MsqComments) ? MsqComments : FleetManagerComments;
                RaisePropertyChanged(() => IsClosureCommentVisible);
                RaisePropertyChanged(() => ClosureComments);
                RaisePropertyChanged(() => IsSingleApprovalClosureComment);
                RaisePropertyChanged(() => IsTwoApprovalClosureComment);
                // The list is replaced only when at least one entry has the rejected status;
                // otherwise the previous ActionedByRoleNames stays as it was.
                if (applicableWorkflowDetail.ApplicableRolesStatusPriority != null && applicableWorkflowDetail.ApplicableRolesStatusPriority.Any(x => x.StatusId == HazOccReportStatus.REJECTED.GetKeyValue()))
                {
                    // Example: rejected entries with role names "B", "A", "B" yield the list "A",
                    // "B" after Distinct and OrderBy.
                    ActionedByRoleNames = applicableWorkflowDetail.ApplicableRolesStatusPriority.Where(x => x.StatusId == HazOccReportStatus.REJECTED.GetKeyValue()).Select(y => y.RoleName).Distinct().OrderBy(o => o).ToList();
                }
            }
        }

        /// <summary>
        /// Order matters: GetParentReportDetails writes the lookup's SelectedItem only if
        /// ParentLookup is not null, so the lookup must exist before the load starts. The returned
        /// task is not awaited, so the constructor returns before the parent report arrives, and
        /// any non-cancellation exception stays inside that task.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
            InitialiseParentLookup();
            var task = GetParentReportDetails();
        }

        private void CreateValidation()
        {
            // A rule passes when it returns an empty string; any other string is the message shown
            // for that property.
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
            AddPropertyValidation(() => ReportDate, () => !ReportDate.HasValue ? "Reported date cannnot be blank." : string.Empty);
            AddPropertyValidation(() => ReportTitle, () =>
            {
                if (string.IsNullOrWhiteSpace(ReportTitle))
                {
                    return "Hazocc Report Title cannot be blank.";
                }

                return string.Empty;
            });

        }

        /// <summary>
        /// Creates the lookup only once, with a date window starting twelve months before the
        /// current local time and with ParentLookup_SelectedItemChanged as the selection callback.
        /// </summary>
        private void InitialiseParentLookup()
        {
            if (ParentLookup == null)
            {
                ParentLookup = new HazOccControlViewModel(NavigationContext, VesselId, DateTime.Now.AddMonths(-12), ImrId, ParentLookup_SelectedItemChanged);
            }
        }

        /// <summary>
        /// A null selection, or one without an entity, clears ParentReportId, which marks the
        /// wrapper dirty if it previously held a value.
        /// </summary>
        private void ParentLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                ParentReportId = selectedItem.Entity.ReportID;
            }
            else
            {
                ParentReportId = null;
            }
        }

        /// <summary>
        /// Loads the report named by ParentReportId and, if found, shows it as the lookup's current
        /// selection. Nothing is fetched when ParentReportId is null or whitespace.
        /// </summary>
        private async Task GetParentReportDetails()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count is restored whether
            // the call completes, is cancelled or throws.
            AddIsBusy();
            // Releases any earlier token before creating a new one, so only the latest request
            // keeps a live token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            IncidentPreview parentReport = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(ParentReportId))
                {
                    parentReport =
                        await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(ParentReportId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Cancellation is swallowed above and leaves parentReport null, so no selection is
                // made; other exceptions still pass through this finally and escape the method.
                RemoveIsBusy();
            }

            if (parentReport != null && ParentLookup != null)
            {
                // Builds a new IncidentPreview copying only Identifier, ShipReferenceNumber and
                // Type from the fetched report, and wraps it as the lookup's selected item.
                ParentLookup.SelectedItem =
                    new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview
                    {
                        Identifier = parentReport.Identifier,
                        ShipReferenceNumber = parentReport.ShipReferenceNumber,
                        Type = parentReport.Type
                    }));
            }

        }

        /// <summary>
        /// Clears the backing fields directly, so no change notifications are raised during
        /// teardown; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_parentLookup != null)
            {
                _parentLookup.Cleanup();
                _parentLookup = null;
            }

            if (_actionedByRoleNames != null)
            {
                _actionedByRoleNames.Clear();
                _actionedByRoleNames = null;
            }
            base.Cleanup();
        }


        /// <summary>
        /// Held only in this view model: setting it neither writes to the entity nor marks the
        /// wrapper dirty, and notification is raised even when the value is unchanged.
        /// </summary>
        public string ClosureComments
        {
            get { return _closureComments; }
            set
            {
                _closureComments = value;
                RaisePropertyChanged(() => ClosureComments);
            }
        }

        /// <summary>
        /// Set alongside IsSingleApprovalClosureComment in SetClosureComments, so it is true only
        /// for the single-approval case.
        /// </summary>
        public bool IsClosureCommentVisible
        {
            get { return _isClosureCommentVisible; }
            set
            {
                _isClosureCommentVisible = value;
                RaisePropertyChanged(() => IsClosureCommentVisible);
            }
        }

        /// <summary>
        /// Replacing the lookup through this setter does not clean up the previous instance; only
        /// Cleanup disposes of the current one.
        /// </summary>
        public HazOccControlViewModel ParentLookup
        {
            get { return _parentLookup; }
            set
            {
                _parentLookup = value;
                RaisePropertyChanged(() => ParentLookup);
            }
        }

        /// <summary>
        /// Assigning a new list raises notification for the whole property; changes made inside an
        /// existing list do not.
        /// </summary>
        public List<string> ActionedByRoleNames
        {
            get { return _actionedByRoleNames; }
            set
            {
                _actionedByRoleNames = value;
                RaisePropertyChanged(() => ActionedByRoleNames);
            }
        }

        /// <summary>
        /// True only when the workflow detail requires a single approval.
        /// </summary>
        public bool IsSingleApprovalClosureComment
        {
            get { return _isSingleApprovalClosureComment; }
            set
            {
                _isSingleApprovalClosureComment = value;
                RaisePropertyChanged(() => IsSingleApprovalClosureComment);
            }
        }

        /// <summary>
        /// True only when the workflow detail requires two approvals.
        /// </summary>
        public bool IsTwoApprovalClosureComment
        {
            get { return _isTwoApprovalClosureComment; }
            set
            {
                _isTwoApprovalClosureComment = value;
                RaisePropertyChanged(() => IsTwoApprovalClosureComment);
            }
        }

        /// <summary>
        /// Plain holder with change notification; it is not stored in the entity and does not
        /// affect dirty tracking.
        /// </summary>
        public string FirstApprovalClosureComment
        {
            get { return _firstApprovalClosureComment; }
            set
            {
                _firstApprovalClosureComment = value;
                RaisePropertyChanged(() => FirstApprovalClosureComment);
            }
        }

        public string SecondApprovalClosureComment
        {
            get { return _secondApprovalClosureComment; }
            set
            {
                _secondApprovalClosureComment = value;
                RaisePropertyChanged(() => SecondApprovalClosureComment);
            }
        }

        /// <summary>
        /// Plain flag with change notification; nothing in this class sets it other than its
        /// setter.
        /// </summary>
        public bool IsFirstApproverCommentsAvailable
        {
            get { return _isFirstApproverCommentsAvailable; }
            set
            {
                _isFirstApproverCommentsAvailable = value;
                RaisePropertyChanged(() => IsFirstApproverCommentsAvailable);
            }
        }

        /// <summary>
        /// Like IsFirstApproverCommentsAvailable, it raises notification on every assignment,
        /// including when the value is unchanged.
        /// </summary>
        public bool IsSecondApproverCommentsAvailable
        {
            get { return _isSecondApproverCommentsAvailable; }
            set
            {
                _isSecondApproverCommentsAvailable = value;
                RaisePropertyChanged(() => IsSecondApproverCommentsAvailable);
            }
        }
    }
}
