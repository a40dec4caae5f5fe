/*
 * Wraps an ObservationSummary entity as a bindable view model and saves it through the vessel
 * hazardous-occurrence service. Each entity-backed property forwards reads and writes to the
 * entity, marks it dirty on a real change and raises the change notification. OnInitialised has to
 * run once the entity holds its loaded values: it derives the work-stopped radio flags and the
 * unsafe-act flag, then registers validation rules that read that flag. SetClosureComments is
 * called separately with a workflow detail and fills the closure-comment flags, the comment text
 * and the closing role names. These live only in view-model fields and are never written into the
 * entity. Cleanup empties the role list before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ObservationSummaryViewModel : BaseEntityWrapper<ObservationSummary>
    {
        #region Constructor

        /// <summary>
        /// Starts from a new, empty ObservationSummary and passes true as the base's third
        /// argument, while the other constructor passes false with a supplied entity. Neither
        /// constructor calls OnInitialised, so the derived flags and validation rules exist only
        /// once that method has been invoked.
        /// </summary>
        public ObservationSummaryViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new ObservationSummary(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Wraps an existing entity. In both constructors isStartMarkingDirty is forwarded to the
        /// base unchanged.
        /// </summary>
        public ObservationSummaryViewModel(ObservationSummary entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #endregion

        /// <summary>
        /// Set only in OnInitialised from ReportTypeId; later changes to ReportTypeId do not update
        /// it, so the work-stopped rule keeps the report type the screen opened with.
        /// </summary>
        private bool _isUnsafeActOrCondition;
        /// <summary>
        /// Holds the text picked by SetClosureComments or set through ClosureComments. It is never
        /// copied into the entity, so editing it does not change what is saved.
        /// </summary>
        private string _closureComments;
        /// <summary>
        /// Written in the same statement as _isSingleApprovalClosureComment in SetClosureComments.
        /// The two match after that call unless one of their setters changes one alone later.
        /// </summary>
        private bool _isClosureCommentVisible;
        /// <summary>
        /// These two fields are declared here but nothing in this file reads or writes them.
        /// </summary>
        private bool _isFirstApproverCommentsAvailable;
        private bool _isSecondApproverCommentsAvailable;
        /// <summary>
        /// Yes/No radio-button state derived from HasWorkStopped in OnInitialised. Both stay false
        /// when HasWorkStopped is null, so neither button shows as chosen.
        /// </summary>
        private bool _workStoppedYes;
        private bool _workStoppedNo;
        /// <summary>
        /// Distinct, sorted names of the roles allowed to close the report. This file fills it in
        /// SetClosureComments, and Cleanup clears it.
        /// </summary>
        private List<string> _actionedByRoleNames;
        /// <summary>
        /// Only one of the single- and two-approval flags can be true for a given workflow detail.
        /// Both are false when the required count matches neither key.
        /// </summary>
        private bool _isSingleApprovalClosureComment;
        private bool _isTwoApprovalClosureComment;
        /// <summary>
        /// The first- and second-approval texts are view-model state only, and in this file they
        /// change only through their own setters.
        /// </summary>
        private string _firstApprovalClosureComment;
        private string _secondApprovalClosureComment;

        /// <summary>
        /// Saving goes through the vessel hazardous-occurrence service. The response is returned
        /// unchanged so the base wrapper can handle the result.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<ObservationSummary>> ExecuteSave(ObservationSummary entity, CancellationToken token)
        {
            // The cancellation token goes straight to the service call. Awaiting here lets any
            // exception from the service reach the caller of ExecuteSave.
            return await VMService.DataService.VesselHazoccService.SaveObservationSummary(entity, token);
        }

        #region Validation

        /// <summary>
        /// Builds the validation rules for this screen. OnInitialised calls it after
        /// _isUnsafeActOrCondition is set, because the HasWorkStopped rule reads that flag when it
        /// runs. Each rule returns string.Empty when the field is valid.
        /// </summary>
        void CreateValidation()
        {
            // Whitespace counts as blank: a Description of three spaces fails, while a single
            // visible character passes.
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
            // Only presence is checked, so any date, past or future, is accepted.
            AddPropertyValidation(() => ReportDate, () => !ReportDate.HasValue ? "Reported date cannnot be blank." : string.Empty);
            // Work stopped is required only for unsafe act or condition reports. For other report
            // types a null HasWorkStopped passes.
            AddPropertyValidation(() => HasWorkStopped, () =>
            {
                if (_isUnsafeActOrCondition && !HasWorkStopped.HasValue)
                {
                    return "Please select whether work stopped or not.";
                }
                else
                    return string.Empty;
            });
            // As with Description, a title made only of spaces or tabs is rejected.
            AddPropertyValidation(() => ReportTitle, () =>
            {
                if (string.IsNullOrWhiteSpace(ReportTitle))
                {
                    return "Hazocc Report Title cannot be blank.";
                }
                else
                    return string.Empty;
            });
        }

        /// <summary>
        /// Sets up the closure-comment section from the workflow that applies to this report. A
        /// null detail leaves every flag, the comment text and the role list as they were. The
        /// fields are written directly, so each change is raised by hand afterwards.
        /// </summary>
        public void SetClosureComments(HazOccApplicableWorkflowDetail applicableWorkflowDetail)
        {
            if (applicableWorkflowDetail != null)
            {
                // The closure comment is shown only for the single-approval workflow. The
                // two-approval layout is driven by IsTwoApprovalClosureComment instead.
                _isSingleApprovalClosureComment = _isClosureCommentVisible = applicableWorkflowDetail.NoOfApprovalsRequired == EnumsHelper.GetKeyValue(HazoccRequiredNumberOfClosureApproval.SingleApproval);
                // This is tested independently of the line above. A count that matches neither key
                // therefore also hides the closure comment, because visibility follows the
                // single-approval test.
                _isTwoApprovalClosureComment = applicableWorkflowDetail.NoOfApprovalsRequired == EnumsHelper.GetKeyValue(HazoccRequiredNumberOfClosureApproval.TwoApproval);
                // MSQ comments take priority. Fleet manager comments are used only when the MSQ
                // text is null, empty or whitespace. The result is read once here, so later edits
                // to either source field do not change it until this method is called again.
                _closureComments = !string.IsNullOrWhiteSpace(MsqComments) ? MsqComments : FleetManagerComments;

                // The notifications are sent only after all four fields are written, so a binding
                // that reacts to one of them already sees the others updated.
                RaisePropertyChanged(() => IsClosureCommentVisible);
                RaisePropertyChanged(() => ClosureComments);
                RaisePropertyChanged(() => IsSingleApprovalClosureComment);
                RaisePropertyChanged(() => IsTwoApprovalClosureComment);

                // Finds the roles whose status entry is Close. When none match, or the list is
                // null, ActionedByRoleNames keeps its earlier value.
                if (applicableWorkflowDetail.ApplicableRolesStatusPriority != null && applicableWorkflowDetail.ApplicableRolesStatusPriority.Any(x => x.StatusId == 
                        EnumsHelper.GetKeyValue<HazOccReportStatus>(HazOccReportStatus.Close)))
                {
                    // Distinct then OrderBy gives each role name once, in ordinal-independent
                    // default string order. For example, Master, Fleet Manager, Master becomes
                    // Fleet Manager, Master.
                    ActionedByRoleNames = applicableWorkflowDetail.ApplicableRolesStatusPriority.Where(x => x.StatusId == EnumsHelper.GetKeyValue<HazOccReportStatus>
                        (HazOccReportStatus.Close)).Select(y => y.RoleName).Distinct().OrderBy(o => o).ToList();
                }
            }
        }

        /// <summary>
        /// Clears and drops the role-name list before the base cleanup runs. The null check lets
        /// Cleanup run more than once.
        /// </summary>
        public override void Cleanup()
        {
            if (_actionedByRoleNames != null)
            {
                // Clear empties the same list instance that a binding may still hold. The field is
                // then written directly, so no ActionedByRoleNames change is raised.
                _actionedByRoleNames.Clear();
                _actionedByRoleNames = null;
            }
            
            // Base cleanup runs last, after this class has let go of its own list.
            base.Cleanup();
        }

        #endregion

        #region Properties

        /// <summary>
        /// All entity-backed properties follow the same pattern. When Entity is null, reads return
        /// null and writes are ignored. The dirty flag is raised only on a real change.
        /// PropertyChanged is raised even when the value is the same, so bound controls and
        /// validation refresh again.
        /// </summary>
        public string ImrId
        {
            get { return Entity?.ImrId; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares by value. For strings, a change only in letter case, or from
                    // null to an empty string, still counts as a change and marks the entity
                    // dirty.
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

        public DateTime? ReportDate
        {
            get { return Entity?.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates compare by value. Setting the same date and time again, or
                    // null over null, does not mark the entity dirty.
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
                        // CreatedBy, CreatedDate and UpdatedDate are plain settable fields here,
                        // and nothing in this file fills them in automatically.
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, a real change here also calls OnObservationDateTimeChanged,
        /// after the dirty mark and before the change notification.
        /// </summary>
        public DateTime? ObservationDateTime
        {
            get { return Entity?.ObservationDateTime;  }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObservationDateTime, value))
                    {
                        Entity.ObservationDateTime = value;
                        AddConditionalIsDirty();
                        // As a partial method, this does nothing unless another part of the class
                        // gives it a body. It runs only on a real change, and the entity already
                        // holds the new value when it is called.
                        OnObservationDateTimeChanged();
                    }
                    RaisePropertyChanged(() => ObservationDateTime);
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

        public string ClassificationId
        {
            get { return Entity?.ClassificationId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassificationId, value))
                    {
                        // ClassificationId and Classification are stored separately, and setting
                        // one does not update the other. RankId and Rank behave the same way.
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
                        // The three raised-by properties are set independently, and nothing here
                        // keeps them consistent with one another.
                        Entity.ObservationRaisedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObservationRaisedBy);
                }
            }
        }

        public string ObservationRaisedByCrewIdTp
        {
            get { return Entity?.ObservationRaisedByCrewIdTp; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObservationRaisedByCrewIdTp, value))
                    {
                        Entity.ObservationRaisedByCrewIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObservationRaisedByCrewIdTp);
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

        public string Description
        {
            get { return Entity?.Description;  }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        // Writing Description does not check it. The blank rule registered in
                        // CreateValidation reads this property whenever that rule is evaluated.
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string ShipOperationId
        {
            get { return Entity?.ShipOperationId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipOperationId, value))
                    {
                        Entity.ShipOperationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipOperationId);
                }
            }
        }

        public string PossibleConsequenceId
        {
            get { return Entity?.PossibleConsequenceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PossibleConsequenceId, value))
                    {
                        Entity.PossibleConsequenceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PossibleConsequenceId);
                }
            }
        }

        public string ImmediateActionTaken
        {
            get { return Entity?.ImmediateActionTaken; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImmediateActionTaken, value))
                    {
                        Entity.ImmediateActionTaken = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImmediateActionTaken);
                }
            }
        }

        public string ActId
        {
            get { return Entity?.ActId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActId, value))
                    {
                        Entity.ActId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActId);
                }
            }
        }

        public string Comments
        {
            get { return Entity?.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        // Comments is separate from MsqComments, FleetManagerComments and
                        // ClosureComments, and SetClosureComments never reads it.
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        /// <summary>
        /// Raw nullable answer behind WorkStoppedYes/WorkStoppedNo. Null means not answered, and
        /// validation rejects that for unsafe act or condition reports.
        /// </summary>
        public bool? HasWorkStopped
        {
            get { return Entity?.HasWorkStopped; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasWorkStopped, value))
                    {
                        // Changing HasWorkStopped here does not update WorkStoppedYes or
                        // WorkStoppedNo. Those flags are derived only in OnInitialised or set
                        // through their own setters.
                        Entity.HasWorkStopped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasWorkStopped);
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
        /// MsqComments and FleetManagerComments feed ClosureComments only when SetClosureComments
        /// runs. Setting them here does not refresh ClosureComments.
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
                        // ImrMSQ and ImrFleetManager are distinct from MsqComments and
                        // FleetManagerComments. SetClosureComments reads only the latter two.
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

        public DateTime? MsqCommentDate
        {
            get { return Entity?.MsqCommentDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqCommentDate, value))
                    {
                        // Each comment date is stored independently of its comment text, so
                        // setting a comment does not stamp its date.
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

        #endregion

        /// <summary>
        /// Runs once the entity is in place. The order matters: the work-stopped flags and report
        /// type must be known before CreateValidation registers rules that depend on them.
        /// </summary>
        void OnInitialised()
        {
            // When HasWorkStopped is null, the block is skipped and no change notification is
            // raised for either radio flag.
            if (HasWorkStopped.HasValue)
            {
                // Convert.ToBoolean on a nullable bool that has a value yields that value. The two
                // flags always end up as opposites here.
                _workStoppedYes = Convert.ToBoolean(HasWorkStopped);
                RaisePropertyChanged(() => WorkStoppedYes);
                _workStoppedNo = !Convert.ToBoolean(HasWorkStopped);
                RaisePropertyChanged(() => WorkStoppedNo);
            }

            // Compares against the unsafe act or condition type key. A blank ReportTypeId counts
            // as not unsafe, so work stopped stays optional.
            _isUnsafeActOrCondition = (!string.IsNullOrWhiteSpace(ReportTypeId) && ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.UnsafeActOrCondition));
            CreateValidation();
        }
        /// <summary>
        /// Declared without a body and returns nothing. The call in the ObservationDateTime setter
        /// is valid whether or not another part of the class implements it.
        /// </summary>
        partial void OnObservationDateTimeChanged();

        public string ClosureComments
        {
            get { return _closureComments; }
            set
            {
                // Unlike the entity-backed properties, this stores into a view-model field, raises
                // the change every time and never marks the entity dirty. The next call to
                // SetClosureComments overwrites it.
                _closureComments = value;
                RaisePropertyChanged(() => ClosureComments);
            }
        }

        public bool IsClosureCommentVisible
        {
            get { return _isClosureCommentVisible; }
            set
            {
                // Setting visibility directly leaves IsSingleApprovalClosureComment unchanged, so
                // the two can differ until SetClosureComments runs again.
                _isClosureCommentVisible = value;
                RaisePropertyChanged(() => IsClosureCommentVisible);
            }
        }

        public bool WorkStoppedYes
        {
            get { return _workStoppedYes; }
            set
            {
                // Only this flag is stored; HasWorkStopped and WorkStoppedNo are left as they are.
                // Validation and saving both read HasWorkStopped, not this flag.
                _workStoppedYes = value;
                RaisePropertyChanged(() => WorkStoppedYes);
            }
        }

        public bool WorkStoppedNo
        {
            get { return _workStoppedNo; }
            set
            {
                // As with WorkStoppedYes, only this flag changes, and the entity's HasWorkStopped
                // is untouched.
                _workStoppedNo = value;
                RaisePropertyChanged(() => WorkStoppedNo);
            }
        }

        public List<string> ActionedByRoleNames
        {
            get { return _actionedByRoleNames; }
            set
            {
                // Replaces the list reference, and null is accepted. Cleanup writes the field to
                // null without going through this setter.
                _actionedByRoleNames = value;
                RaisePropertyChanged(() => ActionedByRoleNames);
            }
        }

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

        public string FirstApprovalClosureComment
        {
            get { return _firstApprovalClosureComment; }
            set
            {
                // This text stays in the view model. It is not copied into the entity, so it is
                // not part of what ExecuteSave sends. The same holds for the second-approval text.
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

        public bool IsFirstApproverCommentsAvailable
        {
            get { return _isFirstApproverCommentsAvailable; }
            set
            {
                // The availability flags change only through their setters in this file. Each set
                // raises its change even when the value is the same.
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
    }
}
