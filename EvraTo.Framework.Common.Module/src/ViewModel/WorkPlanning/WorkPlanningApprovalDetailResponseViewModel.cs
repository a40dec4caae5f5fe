/*
 * Wraps a WorkPlanningApprovalDetailResponse entity so a view can bind to one approver's line in a
 * work-planning approval. Most properties pass straight through to the entity, marking the wrapper
 * dirty and raising change notifications. A second group lives only in the view model as UI state.
 * IsApproved and IsRejected turn a choice into an authority status key, picked according to
 * WorkPlanningStatusId, and write that key to MlaIdAuthorityStatus. Construction runs
 * OnInitialised, which builds CrewFullName, pre-ticks IsApproved when approver or remark data
 * already exists, and registers the Remarks validation that depends on IsRejected and IsReopened.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningApprovalDetailResponseViewModel : BaseEntityWrapper<WorkPlanningApprovalDetailResponse>
    {
	    # pragma warning disable 1591

        /// <summary>
        /// Every entity-backed property follows this pattern: with no entity wrapped, the getter
        /// returns the type's default and the setter does nothing.
        /// </summary>
        public string PpdId
        {
            get { return Entity == null ? null : Entity.PpdId;  }
            // The Changing hook receives the value by ref and may replace it before the
            // comparison. The entity is written, AddConditionalIsDirty is called and the Changed
            // hook runs only if the value differs, but PropertyChanged is raised on every set
            // while an entity exists, even when nothing changed.
            set { if (Entity != null) { OnPpdIdChanging(ref value);  if (Entity.PpdId != value){ Entity.PpdId = value; AddConditionalIsDirty();  OnPpdIdChanged(); } RaisePropertyChanged(() => PpdId); } }
        }
        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId;  }
            set { if (Entity != null) { OnVesIdChanging(ref value);  if (Entity.VesId != value){ Entity.VesId = value; AddConditionalIsDirty();  OnVesIdChanged(); } RaisePropertyChanged(() => VesId); } }
        }
        public string PpwId
        {
            get { return Entity == null ? null : Entity.PpwId;  }
            set { if (Entity != null) { OnPpwIdChanging(ref value);  if (Entity.PpwId != value){ Entity.PpwId = value; AddConditionalIsDirty();  OnPpwIdChanged(); } RaisePropertyChanged(() => PpwId); } }
        }
        public string MlaIdPermitAuthority
        {
            get { return Entity == null ? null : Entity.MlaIdPermitAuthority;  }
            set { if (Entity != null) { OnMlaIdPermitAuthorityChanging(ref value);  if (Entity.MlaIdPermitAuthority != value){ Entity.MlaIdPermitAuthority = value; AddConditionalIsDirty();  OnMlaIdPermitAuthorityChanged(); } RaisePropertyChanged(() => MlaIdPermitAuthority); } }
        }
        public string MlaIdAuthorityStatus
        {
            get { return Entity == null ? null : Entity.MlaIdAuthorityStatus;  }
            // The IsApproved and IsRejected setters write this property, so a status choice
            // reaches the entity through this setter and marks the wrapper dirty like a direct
            // edit.
            set { if (Entity != null) { OnMlaIdAuthorityStatusChanging(ref value);  if (Entity.MlaIdAuthorityStatus != value){ Entity.MlaIdAuthorityStatus = value; AddConditionalIsDirty();  OnMlaIdAuthorityStatusChanged(); } RaisePropertyChanged(() => MlaIdAuthorityStatus); } }
        }
        public string ApproverCrwId
        {
            get { return Entity == null ? null : Entity.ApproverCrwId;  }
            // ApproverCrwId, ApproverCrwIdTemp and ApproverUsrId are checked in OnInitialised, and
            // any non-blank one marks the line as approved.
            set { if (Entity != null) { OnApproverCrwIdChanging(ref value);  if (Entity.ApproverCrwId != value){ Entity.ApproverCrwId = value; AddConditionalIsDirty();  OnApproverCrwIdChanged(); } RaisePropertyChanged(() => ApproverCrwId); } }
        }
        public string ApproverCrwIdTemp
        {
            get { return Entity == null ? null : Entity.ApproverCrwIdTemp;  }
            set { if (Entity != null) { OnApproverCrwIdTempChanging(ref value);  if (Entity.ApproverCrwIdTemp != value){ Entity.ApproverCrwIdTemp = value; AddConditionalIsDirty();  OnApproverCrwIdTempChanged(); } RaisePropertyChanged(() => ApproverCrwIdTemp); } }
        }
        public string ApproverCrwRnkId
        {
            get { return Entity == null ? null : Entity.ApproverCrwRnkId;  }
            set { if (Entity != null) { OnApproverCrwRnkIdChanging(ref value);  if (Entity.ApproverCrwRnkId != value){ Entity.ApproverCrwRnkId = value; AddConditionalIsDirty();  OnApproverCrwRnkIdChanged(); } RaisePropertyChanged(() => ApproverCrwRnkId); } }
        }
        public string ApproverUsrId
        {
            get { return Entity == null ? null : Entity.ApproverUsrId;  }
            set { if (Entity != null) { OnApproverUsrIdChanging(ref value);  if (Entity.ApproverUsrId != value){ Entity.ApproverUsrId = value; AddConditionalIsDirty();  OnApproverUsrIdChanged(); } RaisePropertyChanged(() => ApproverUsrId); } }
        }
        public string ApproverUsrRoleId
        {
            get { return Entity == null ? null : Entity.ApproverUsrRoleId;  }
            set { if (Entity != null) { OnApproverUsrRoleIdChanging(ref value);  if (Entity.ApproverUsrRoleId != value){ Entity.ApproverUsrRoleId = value; AddConditionalIsDirty();  OnApproverUsrRoleIdChanged(); } RaisePropertyChanged(() => ApproverUsrRoleId); } }
        }
        public string Remarks
        {
            get { return Entity == null ? null : Entity.Remarks;  }
            // CreateValidations checks this value: blank or whitespace-only remarks fail only
            // while IsRejected or IsReopened is true.
            set { if (Entity != null) { OnRemarksChanging(ref value);  if (Entity.Remarks != value){ Entity.Remarks = value; AddConditionalIsDirty();  OnRemarksChanged(); } RaisePropertyChanged(() => Remarks); } }
        }
        public bool IsDeleted
        {
            // Returns false rather than null when no entity is wrapped, since the property is a
            // non-nullable bool.
            get { return Entity == null ? false : Entity.IsDeleted;  }
            set { if (Entity != null) { OnIsDeletedChanging(ref value);  if (Entity.IsDeleted != value){ Entity.IsDeleted = value; AddConditionalIsDirty();  OnIsDeletedChanged(); } RaisePropertyChanged(() => IsDeleted); } }
        }
        public string ApproverCrwForename
        {
            get { return Entity == null ? null : Entity.ApproverCrwForename;  }
            // Forename and surname feed CrewFullName, but only once in OnInitialised, so changing
            // them later does not rebuild it.
            set { if (Entity != null) { OnApproverCrwForenameChanging(ref value);  if (Entity.ApproverCrwForename != value){ Entity.ApproverCrwForename = value; AddConditionalIsDirty();  OnApproverCrwForenameChanged(); } RaisePropertyChanged(() => ApproverCrwForename); } }
        }
        public string ApproverCrwMiddlename
        {
            get { return Entity == null ? null : Entity.ApproverCrwMiddlename;  }
            set { if (Entity != null) { OnApproverCrwMiddlenameChanging(ref value);  if (Entity.ApproverCrwMiddlename != value){ Entity.ApproverCrwMiddlename = value; AddConditionalIsDirty();  OnApproverCrwMiddlenameChanged(); } RaisePropertyChanged(() => ApproverCrwMiddlename); } }
        }
        public string ApproverCrwSurname
        {
            get { return Entity == null ? null : Entity.ApproverCrwSurname;  }
            set { if (Entity != null) { OnApproverCrwSurnameChanging(ref value);  if (Entity.ApproverCrwSurname != value){ Entity.ApproverCrwSurname = value; AddConditionalIsDirty();  OnApproverCrwSurnameChanged(); } RaisePropertyChanged(() => ApproverCrwSurname); } }
        }
        public string ApproverRnkShortCode
        {
            get { return Entity == null ? null : Entity.ApproverRnkShortCode;  }
            set { if (Entity != null) { OnApproverRnkShortCodeChanging(ref value);  if (Entity.ApproverRnkShortCode != value){ Entity.ApproverRnkShortCode = value; AddConditionalIsDirty();  OnApproverRnkShortCodeChanged(); } RaisePropertyChanged(() => ApproverRnkShortCode); } }
        }
        public string ApproverRank
        {
            get { return Entity == null ? null : Entity.ApproverRank;  }
            set { if (Entity != null) { OnApproverRankChanging(ref value);  if (Entity.ApproverRank != value){ Entity.ApproverRank = value; AddConditionalIsDirty();  OnApproverRankChanged(); } RaisePropertyChanged(() => ApproverRank); } }
        }
        public string ApproverUserName
        {
            get { return Entity == null ? null : Entity.ApproverUserName;  }
            set { if (Entity != null) { OnApproverUserNameChanging(ref value);  if (Entity.ApproverUserName != value){ Entity.ApproverUserName = value; AddConditionalIsDirty();  OnApproverUserNameChanged(); } RaisePropertyChanged(() => ApproverUserName); } }
        }
        public string ApproverUsrRole
        {
            get { return Entity == null ? null : Entity.ApproverUsrRole;  }
            set { if (Entity != null) { OnApproverUsrRoleChanging(ref value);  if (Entity.ApproverUsrRole != value){ Entity.ApproverUsrRole = value; AddConditionalIsDirty();  OnApproverUsrRoleChanged(); } RaisePropertyChanged(() => ApproverUsrRole); } }
        }
        public string AuthorityName
        {
            get { return Entity == null ? null : Entity.AuthorityName;  }
            set { if (Entity != null) { OnAuthorityNameChanging(ref value);  if (Entity.AuthorityName != value){ Entity.AuthorityName = value; AddConditionalIsDirty();  OnAuthorityNameChanged(); } RaisePropertyChanged(() => AuthorityName); } }
        }
        /// <summary>
        /// The fields from here on are held only in the view model, not in the wrapped entity, and
        /// their setters use the base Set helper without calling AddConditionalIsDirty.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// The CrewFullName property
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                Set(() => CrewFullName, ref _crewFullName, value);
            }
        }
        /// <summary>
        /// Linked e-permit view models for this approval line; replacing the collection instance
        /// raises PropertyChanged for Permits.
        /// </summary>
        private SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> _permits;
        /// <summary>
        /// The Permits property
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> Permits
        {
            get { return _permits; }
            set
            {
                Set(() => Permits, ref _permits, value);
            }
        }
        /// <summary>
        /// Chooses which status enum IsApproved and IsRejected map to, and it is read only at the
        /// moment either flag is ticked, so it must be set first.
        /// </summary>
        private string _workPlanningStatusId;
        /// <summary>
        /// The WorkPlanningStatusId property
        /// </summary>
        public string WorkPlanningStatusId
        {
            get { return _workPlanningStatusId; }
            set
            {
                Set(() => WorkPlanningStatusId, ref _workPlanningStatusId, value);
            }
        }
        private bool _isApproved;
        /// <summary>
        /// The IsApproved property
        /// </summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set
            {
                // The mapping runs only when Set reports that the value actually changed and the
                // new value is true; setting false leaves MlaIdAuthorityStatus untouched.
                if (Set(() => IsApproved, ref _isApproved, value))
                {
                    if (value)
                    {
                        // Each stage has its own status enum with differently named members:
                        // Approved for permit approval, Approve for area authority and office. A
                        // WorkPlanningStatusId that matches none of the three stages leaves
                        // MlaIdAuthorityStatus unchanged.
                        if (WorkPlanningStatusId == WorkPlanningStatus.AwaitingPermitApproval.GetKeyValue())
                        {
                            MlaIdAuthorityStatus = COWPermitApprovalStatus.Approved.GetKeyValue();
                        }
                        else if (WorkPlanningStatusId == WorkPlanningStatus.AwaitingAreaAuthorityApproval.GetKeyValue())
                        {
                            MlaIdAuthorityStatus = COWAreaAuthorityApprovalStatus.Approve.GetKeyValue();
                        }
                        else if (WorkPlanningStatusId == WorkPlanningStatus.AwaitingOfficeApproval.GetKeyValue())
                        {
                            MlaIdAuthorityStatus = COWOfficeApprovalStatus.Approve.GetKeyValue();
                        }
                    }
                }
            }
        }
        private bool _isRejected;
        /// <summary>
        /// The IsRejected property
        /// </summary>
        public bool IsRejected
        {
            get { return _isRejected; }
            set
            {
                // Mirrors IsApproved using the reject members of the same three enums; neither
                // setter clears the other flag.
                if (Set(() => IsRejected, ref _isRejected, value))
                {
                    if (value)
                    {
                        if (WorkPlanningStatusId == WorkPlanningStatus.AwaitingPermitApproval.GetKeyValue())
                        {
                            MlaIdAuthorityStatus = COWPermitApprovalStatus.Rejected.GetKeyValue();
                        }
                        else if (WorkPlanningStatusId == WorkPlanningStatus.AwaitingAreaAuthorityApproval.GetKeyValue())
                        {
                            MlaIdAuthorityStatus = COWAreaAuthorityApprovalStatus.Reject.GetKeyValue();
                        }
                        else if (WorkPlanningStatusId == WorkPlanningStatus.AwaitingOfficeApproval.GetKeyValue())
                        {
                            MlaIdAuthorityStatus = COWOfficeApprovalStatus.Reject.GetKeyValue();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Together with IsRejected, this flag makes Remarks required in the validation registered
        /// by CreateValidations.
        /// </summary>
        private bool _isReopened;
        /// <summary>
        /// The IsReopened property
        /// </summary>
        public bool IsReopened
        {
            get { return _isReopened; }
            set
            {
                Set(() => IsReopened, ref _isReopened, value);
            }
        }
        /// <summary>
        /// Stored only in the view model; changing it raises PropertyChanged through Set.
        /// </summary>
        private bool _isRemarksMandatory;
        /// <summary>
        /// The IsRemarksMandatory property
        /// </summary>
        public bool IsRemarksMandatory
        {
            get { return _isRemarksMandatory; }
            set
            {
                Set(() => IsRemarksMandatory, ref _isRemarksMandatory, value);
            }
        }
        private string _radioButtonGroupName;
        /// <summary>
        /// The RadioButtonGroupName property
        /// </summary>
        public string RadioButtonGroupName
        {
            get { return _radioButtonGroupName; }
            set
            {
                Set(() => RadioButtonGroupName, ref _radioButtonGroupName, value);
            }
        }

        private bool _canUserUpdateDetails;
        /// <summary>
        /// The CanUserUpdateDetails property
        /// </summary>
        public bool CanUserUpdateDetails
        {
            get { return _canUserUpdateDetails; }
            set
            {
                Set(() => CanUserUpdateDetails, ref _canUserUpdateDetails, value);
            }
        }

		# pragma warning restore 1591

        /// <summary>
        /// Creates a fresh empty entity and passes true as the third base argument, where the
        /// entity-wrapping constructor passes false. OnCreated runs before OnInitialised, so
        /// anything it sets is visible when CrewFullName and IsApproved are derived.
        /// </summary>
        public WorkPlanningApprovalDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new WorkPlanningApprovalDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            //Partial method
            OnCreated();
            //Partial method
            OnInitialised();  
        }

        /// <summary>
        /// Wraps the supplied entity and, unlike the other constructor, does not call OnCreated.
        /// </summary>
        public WorkPlanningApprovalDetailResponseViewModel(WorkPlanningApprovalDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs once per construction after the entity is in place, so the derived values reflect
        /// the entity's contents at that moment.
        /// </summary>
        private void OnInitialised()
        {
            // Middle name is left out and null parts become empty, e.g. forename "Ana" with a null
            // surname gives "Ana ", and both null gives a single space.
            CrewFullName = ApproverCrwForename + " " + ApproverCrwSurname;

            // Any approver identifier or a remark counts as an existing response; whitespace-only
            // strings count as empty.
            if (!string.IsNullOrWhiteSpace(ApproverCrwId) || !string.IsNullOrWhiteSpace(ApproverCrwIdTemp) || !string.IsNullOrWhiteSpace(ApproverUsrId)
                || !string.IsNullOrWhiteSpace(Remarks))
            {
                // In this file's code _workPlanningStatusId is still null here, so none of the
                // status branches in the IsApproved setter match and MlaIdAuthorityStatus keeps
                // the entity's value.
                IsApproved = true;
            }

            // Registered after the seeding above, once per instance.
            CreateValidations();
        }

        private void CreateValidations()
        {
            //Add validations for properties in here
            AddPropertyValidation(() => Remarks, () =>
            {
                // Returns the message for a failing rule and null for a passing one. For example,
                // IsRejected true with Remarks "  " fails, while IsApproved alone with empty
                // Remarks passes.
                if ((IsRejected || IsReopened) && string.IsNullOrWhiteSpace(Remarks))
                {
                    return "Remarks cannot be blank";
                }

                return null;
            });
        }
        /// <summary>
        /// Hook declarations for the entity-backed setters. A Changing hook may rewrite the
        /// incoming value, and a hook with no implementation, along with its calls, has no effect.
        /// </summary>
        partial void OnPpdIdChanging(ref string value);
        partial void OnPpdIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnMlaIdPermitAuthorityChanging(ref string value);
        partial void OnMlaIdPermitAuthorityChanged();
        partial void OnMlaIdAuthorityStatusChanging(ref string value);
        partial void OnMlaIdAuthorityStatusChanged();
        partial void OnApproverCrwIdChanging(ref string value);
        partial void OnApproverCrwIdChanged();
        partial void OnApproverCrwIdTempChanging(ref string value);
        partial void OnApproverCrwIdTempChanged();
        partial void OnApproverCrwRnkIdChanging(ref string value);
        partial void OnApproverCrwRnkIdChanged();
        partial void OnApproverUsrIdChanging(ref string value);
        partial void OnApproverUsrIdChanged();
        partial void OnApproverUsrRoleIdChanging(ref string value);
        partial void OnApproverUsrRoleIdChanged();
        partial void OnRemarksChanging(ref string value);
        partial void OnRemarksChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnApproverCrwForenameChanging(ref string value);
        partial void OnApproverCrwForenameChanged();
        partial void OnApproverCrwMiddlenameChanging(ref string value);
        partial void OnApproverCrwMiddlenameChanged();
        partial void OnApproverCrwSurnameChanging(ref string value);
        partial void OnApproverCrwSurnameChanged();
        partial void OnApproverRnkShortCodeChanging(ref string value);
        partial void OnApproverRnkShortCodeChanged();
        partial void OnApproverRankChanging(ref string value);
        partial void OnApproverRankChanged();
        partial void OnApproverUserNameChanging(ref string value);
        partial void OnApproverUserNameChanged();
        partial void OnApproverUsrRoleChanging(ref string value);
        partial void OnApproverUsrRoleChanged();
        partial void OnAuthorityNameChanging(ref string value);
        partial void OnAuthorityNameChanged();
    }
}
