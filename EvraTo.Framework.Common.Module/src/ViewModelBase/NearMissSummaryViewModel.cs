/*
 * Wraps a NearMissSummary entity for editing, exposing each of its fields as a property that
 * writes through to the entity, calls AddConditionalIsDirty only when the stored value differs,
 * and raises change notification whenever an entity is present. Both constructors hand the entity
 * to the base class and then register validation rules for the report date, description and report
 * title. SetClosureComments takes a workflow detail and derives closure-comment flags, the
 * displayed closure text and a sorted list of approving role names into private fields that are
 * not stored on the entity. Saving goes through ExecuteSave to the vessel hazocc data service, and
 * Cleanup drops the role-name list before the base cleanup runs.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.View;
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class NearMissSummaryViewModel : BaseEntityWrapper<NearMissSummary>
    {     
        #region Constructor

        /// <summary>
        /// Creates a wrapper around a fresh, empty NearMissSummary, passing true as the base's
        /// third argument where the entity-taking constructor passes false.
        /// </summary>
        public NearMissSummaryViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new NearMissSummary(), context, true, isStartMarkingDirty)
        {
            // Validation rules are registered per instance, so each constructor must call this
            // once after the base constructor has set up the entity.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, such as one loaded for display or editing, with the same
        /// validation rules as a new one.
        /// </summary>
        public NearMissSummaryViewModel(NearMissSummary entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Holds the text chosen by SetClosureComments; it is not part of the entity, so it is
        /// never saved and changing it does not mark the wrapper dirty.
        /// </summary>
        private string _closureComments;
        /// <summary>
        /// Set together with the single-approval flag in SetClosureComments, so it is true only for
        /// single-approval workflows unless a caller sets it through its property.
        /// </summary>
        private bool _isClosureCommentVisible;
        /// <summary>
        /// Filled by SetClosureComments with distinct, sorted approving role names; Cleanup clears
        /// and nulls it.
        /// </summary>
        private List<string> _actionedByRoleNames;
        /// <summary>
        /// Nothing in this class derives this flag or the next one; they change only through their
        /// property setters.
        /// </summary>
        private bool _isFirstApproverCommentsAvailable;
        private bool _isSecondApproverCommentsAvailable;
        private bool _isSingleApprovalClosureComment;
        private bool _isTwoApprovalClosureComment;
        private string _firstApprovalClosureComment;
        private string _secondApprovalClosureComment;

        /// <summary>
        /// Passes the entity and cancellation token straight to the vessel hazocc service and
        /// returns its response as is, so any status or error handling depends on the caller and
        /// the base class.
        /// </summary>
        protected override async Task<UpdateResponse<NearMissSummary>> ExecuteSave(NearMissSummary entity, CancellationToken token)
        {
            UpdateResponse<NearMissSummary> response = await VMService.DataService.VesselHazoccService.SaveNearMissSummary(entity, token);
            return response;
        }

        private void OnInitialised()
        {
            CreateValidation();
        }

        private void CreateValidation()
        {
            // Each rule returns an empty string when the value is acceptable and a message
            // otherwise; a null report date produces the message.
            AddPropertyValidation(() => ReportDate, () => !ReportDate.HasValue ? "Reported date cannnot be blank." : string.Empty);
            // IsNullOrWhiteSpace makes a description of only spaces, e.g. "   ", fail the same way
            // as null or "".
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
            // Same blank check as the description, written as a block body with an explicit
            // empty-string return for valid titles.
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
        /// Every entity-backed property follows this pattern: the getter yields null when there is
        /// no entity, the setter silently ignores writes when there is none, and notification is
        /// raised even when the value was unchanged, but only a real change reaches
        /// AddConditionalIsDirty.
        /// </summary>
        public string ImrId
        {
            get { return Entity?.ImrId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning an equal string does
                    // not call AddConditionalIsDirty, while null and "" count as different, so
                    // replacing null with "" does.
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }
        
        public string VesselId
        {
            get { return Entity?.VesselId; }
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
        /// For nullable dates, object.Equals compares the boxed values, so two DateTime? holding
        /// the same moment are equal; setting this to null leaves the ReportDate validation message
        /// in effect.
        /// </summary>
        public DateTime? ReportDate
        {
            get { return Entity?.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    // A null-to-value or value-to-null change counts as a difference here and
                    // reaches AddConditionalIsDirty.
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
            get { return Entity?.UpdatedDate; }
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
            get { return Entity?.CreatedBy; }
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
        
        /// <summary>
        /// Same nullable-date pattern as ReportDate, but with no validation rule attached.
        /// </summary>
        public DateTime? NearMissDateTime
        {
            get { return Entity?.NearMissDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NearMissDateTime, value))
                    {
                        Entity.NearMissDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NearMissDateTime);
                }
            }
        }
        
        public string SafetyOfficer
        {
            get { return Entity?.SafetyOfficer; }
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
        
        public string ParentReportId
        {
            get { return Entity?.ParentReportId; }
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
        /// The id and the display text below are separate entity fields; setting one does not
        /// update the other, so callers keep them consistent.
        /// </summary>
        public string ClassificationId
        {
            get { return Entity?.ClassificationId; }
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
            get { return Entity?.Classification; }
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
            get { return Entity?.MasterName; }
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
            get { return Entity?.ShipRefNo; }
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
        
        public string PotentialSeverityId
        {
            get { return Entity?.PotentialSeverityId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotentialSeverityId, value))
                    {
                        Entity.PotentialSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PotentialSeverityId);
                }
            }
        }
        
        /// <summary>
        /// As with the classification pair, RankId and Rank are set independently and neither
        /// setter touches the other.
        /// </summary>
        public string RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        
        public string Rank
        {
            get { return Entity?.Rank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        
        public string ObservationRaisedBy
        {
            get { return Entity?.ObservationRaisedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObservationRaisedBy, value))
                    {
                        Entity.ObservationRaisedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObservationRaisedBy);
                }
            }
        }
        
        public string ObservationRaisedByName
        {
            get { return Entity?.ObservationRaisedByName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObservationRaisedByName, value))
                    {
                        Entity.ObservationRaisedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObservationRaisedByName);
                }
            }
        }
        
        /// <summary>
        /// Bound to the description rule registered in CreateValidation, which reads this getter
        /// and so returns its message when there is no entity.
        /// </summary>
        public string Description
        {
            get { return Entity?.Description; }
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
        
        public DateTime? ClosedDate
        {
            get { return Entity?.ClosedDate; }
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
        /// SetClosureComments reads this value to choose the closure text; editing it afterwards
        /// does not refresh ClosureComments until SetClosureComments runs again.
        /// </summary>
        public string MsqComments
        {
            get { return Entity?.MsqComments; }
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
        /// Used as the closure text only when MsqComments is null, empty or whitespace at the time
        /// SetClosureComments runs.
        /// </summary>
        public string FleetManagerComments
        {
            get { return Entity?.FleetManagerComments; }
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
            get { return Entity?.ReportTypeId; }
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
        
        public string InvestigateName
        {
            get { return Entity?.InvestigateName; }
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

        public string ActivityPerformedId
        {
            get { return Entity?.ActivityPerformedId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityPerformedId, value))
                    {
                        Entity.ActivityPerformedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityPerformedId);
                }
            }
        }
        
        public string ActivityPerformedDesc
        {
            get { return Entity?.ActivityPerformedDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityPerformedDesc, value))
                    {
                        Entity.ActivityPerformedDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityPerformedDesc);
                }
            }
        }
        
        /// <summary>
        /// Bound to the title rule in CreateValidation; a whitespace-only title fails it.
        /// </summary>
        public string ReportTitle
        {
            get { return Entity?.ReportTitle; }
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
            get { return Entity?.CreatedDate; }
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
            get { return Entity?.ImrMSQ; }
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
            get { return Entity?.ImrFleetManager; }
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

        /// <summary>
        /// Same nullable-date pattern; this date is stored separately from MsqComments and neither
        /// setter updates the other.
        /// </summary>
        public DateTime? MsqCommentDate
        {
            get { return Entity?.MsqCommentDate; }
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
            get { return Entity?.FleetManagerCommentDate; }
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

        /// <summary>
        /// Does nothing when the detail is null, leaving any earlier flags, text and role names in
        /// place.
        /// </summary>
        public void SetClosureComments(HazOccApplicableWorkflowDetail applicableWorkflowDetail)
        {
           if(applicableWorkflowDetail != null)
            {
                // The chained assignment gives visibility the same value as the single-approval
                // flag; e.g. a detail whose NoOfApprovalsRequired matches the TwoApprovals key
                // gives single false, visible false, two true, and a value matching neither key
                // makes all three false.
                _isSingleApprovalClosureComment = _isClosureCommentVisible = applicableWorkflowDetail.NoOfApprovalsRequired == HazoccRequiredNumberOfClosureApproval.SingleApproval.GetKeyValue();
                _isTwoApprovalClosureComment = applicableWorkflowDetail.NoOfApprovalsRequired == HazoccRequiredNumberOfClosureApproval.TwoApprovals.GetKeyValue();
                
                 // MsqComments wins unless blank; e.g. MsqComments "  " with FleetManagerComments
                 // "Checked" gives "Checked", and if both are blank the fleet manager value,
                 // possibly null, is used.
                 _closureComments = !string.IsNullOrWhiteSpace(MsqComments)
                                            ? MsqComments
                                            : FleetManagerComments;
                // The fields above were written directly, bypassing the setters, so these
                // notifications are the only way bindings learn of the new values.
                RaisePropertyChanged(() => IsClosureCommentVisible);
                RaisePropertyChanged(() => ClosureComments);
                RaisePropertyChanged(() => IsSingleApprovalClosureComment);
                RaisePropertyChanged(() => IsTwoApprovalClosureComment);
                // The role list is replaced only when at least one entry has the Approved status;
                // otherwise the previous list, possibly null, stays.
                if (applicableWorkflowDetail.ApplicableRolesStatusPriority != null && applicableWorkflowDetail.ApplicableRolesStatusPriority.Any(x=>x.StatusId == HazOccReportStatus.Approved.GetKeyValue()))
            {                
                // Keeps role names of Approved entries, removes duplicates and sorts with the
                // default string comparer; e.g. "Master", "Fleet Manager", "Master" become "Fleet
                // Manager", "Master". Assigning through the property raises its notification.
                ActionedByRoleNames = applicableWorkflowDetail.ApplicableRolesStatusPriority.Where(x => x.StatusId == HazOccReportStatus.Approved.GetKeyValue()).Select(y => y.RoleName).Distinct().OrderBy(o => o).ToList();
            }
            }            
        }
        
        /// <summary>
        /// Clearing the list before dropping the reference also empties it for anything still
        /// holding the same list instance, then the base class performs its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(_actionedByRoleNames != null)
            {
                _actionedByRoleNames.Clear();
                _actionedByRoleNames = null;
            }

            base.Cleanup();
        }
        

        /// <summary>
        /// Not tied to the entity, so writes here neither mark the wrapper dirty nor reach a save;
        /// the setter raises notification without an equality check.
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
        /// A caller can set this independently of the approval flags, which breaks the link
        /// SetClosureComments creates between visibility and single approval.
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
        /// The setter replaces the reference; adding to or removing from the list in place raises
        /// no notification.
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
        /// Together with IsTwoApprovalClosureComment this is derived only from
        /// NoOfApprovalsRequired in SetClosureComments, so both can be false but not both true from
        /// that method.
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
        /// Plain flag with notification on every set, including when the value is unchanged.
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

        public bool IsSecondApproverCommentsAvailable
        {
            get { return _isSecondApproverCommentsAvailable; }
            set
            {
                _isSecondApproverCommentsAvailable = value;
                RaisePropertyChanged(() => IsSecondApproverCommentsAvailable);
            }
        }

        /// <summary>
        /// Unlike ClosureComments this text lives on the entity, so changes go through dirty
        /// tracking and are included in what ExecuteSave sends.
        /// </summary>
        public string FirstApprovalClosureComment
        {
            get { return Entity != null ? Entity.FirstApprovalClosureComment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstApprovalClosureComment, value))
                    {
                        Entity.FirstApprovalClosureComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FirstApprovalClosureComment);
                }
            }
        }

        /// <summary>
        /// Mirrors FirstApprovalClosureComment for the second approver: null when there is no
        /// entity, writes ignored without one, and dirty tracking only on a real change.
        /// </summary>
        public string SecondApprovalClosureComment
        {
            get { return Entity != null ? Entity.SecondApprovalClosureComment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SecondApprovalClosureComment, value))
                    {
                        Entity.SecondApprovalClosureComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SecondApprovalClosureComment);
                }
            }
        }
    }
}
