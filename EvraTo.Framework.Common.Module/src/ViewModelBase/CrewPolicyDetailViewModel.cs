/*
 * Wraps a CrewPolicyDetail entity for data binding. Each data property reads through to the
 * wrapped entity; on write it stores the value, asks the base to mark the wrapper dirty only when
 * the value actually changed, and raises a change notification. After the base constructor runs,
 * OnInitialised derives a status colour from PolicyStatusId and a selectable flag from
 * IsPolicyAgreed. Header and group selection are plain flags kept on the wrapper rather than on
 * the entity. Two delegate fields can tell an owner about selection changes keyed by
 * PolicyCategoryId, but only the private raise helpers invoke them, not the selection setters.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPolicyDetailViewModel : BaseEntityWrapper<CrewPolicyDetail> , IDragData
    {
        /// <summary>
        /// Backing flag for IsHeaderSelected; it lives only on the wrapper and starts false.
        /// </summary>
        private bool _isHeaderSelected;
        /// <summary>
        /// Public delegate field rather than an event, so assigning with = replaces any earlier
        /// handler. RaiseOnGroupSelectionChanged passes it the category id and the current group
        /// flag.
        /// </summary>
        public Action<string, bool> OnGroupSelectionChanged;
        /// <summary>
        /// RaiseIsHeaderSelectedChanged passes it PolicyCategoryId only; while it is null, nobody
        /// is notified.
        /// </summary>
        public Action<string> OnSelectionChanged;
        private bool _isGroupSelected;
        /// <summary>
        /// Derived from PolicyStatusId by SetPolicyStatusColor and never written to the entity.
        /// </summary>
        private KPI _policyStatusColor;
        /// <summary>
        /// Given its first value from IsPolicyAgreed in OnInitialised.
        /// </summary>
        private bool _canSelect;
        /// <summary>
        /// The entity-backed properties from here down follow this pattern. With no entity, the
        /// getter yields null (or 0/false for the non-nullable ones), and the setter drops the
        /// value without notifying. Otherwise the value is compared with object.Equals: writing
        /// CrewId's current string again skips AddConditionalIsDirty but still raises
        /// PropertyChanged, while a different string is stored on the entity before the dirty call.
        /// </summary>
        public string CrewId { get { return Entity?.CrewId; } set { if (Entity != null) { if (!Equals(Entity.CrewId, value)) { Entity.CrewId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewId); } } }
        public string ServiceId { get { return Entity?.ServiceId; } set { if (Entity != null) { if (!Equals(Entity.ServiceId, value)) { Entity.ServiceId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ServiceId); } } }
        public string PolicyHeaderId { get { return Entity?.PolicyHeaderId; } set { if (Entity != null) { if (!Equals(Entity.PolicyHeaderId, value)) { Entity.PolicyHeaderId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyHeaderId); } } }
        public string PolicyHeaderName { get { return Entity?.PolicyHeaderName; } set { if (Entity != null) { if (!Equals(Entity.PolicyHeaderName, value)) { Entity.PolicyHeaderName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyHeaderName); } } }
        public string PolicyCategoryId { get { return Entity?.PolicyCategoryId; } set { if (Entity != null) { if (!Equals(Entity.PolicyCategoryId, value)) { Entity.PolicyCategoryId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyCategoryId); } } }
        public string PolicyCategoryName { get { return Entity?.PolicyCategoryName; } set { if (Entity != null) { if (!Equals(Entity.PolicyCategoryName, value)) { Entity.PolicyCategoryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyCategoryName); } } }
        /// <summary>
        /// Equals on two boxed DateTime? values compares the dates, so null against null counts as
        /// unchanged and null against a date counts as a change.
        /// </summary>
        public DateTime? PolicyAgreedOn { get { return Entity?.PolicyAgreedOn; } set { if (Entity != null) { if (!Equals(Entity.PolicyAgreedOn, value)) { Entity.PolicyAgreedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyAgreedOn); } } }
        public bool? IsPolicyAgreed { get { return Entity?.IsPolicyAgreed; } set { if (Entity != null) { if (!Equals(Entity.IsPolicyAgreed, value)) { Entity.IsPolicyAgreed = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsPolicyAgreed); } } }
        public bool? IsOneTimePolicy { get { return Entity?.IsOneTimePolicy; } set { if (Entity != null) { if (!Equals(Entity.IsOneTimePolicy, value)) { Entity.IsOneTimePolicy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsOneTimePolicy); } } }
        public bool? IsPolicyHeaderActive { get { return Entity?.IsPolicyHeaderActive; } set { if (Entity != null) { if (!Equals(Entity.IsPolicyHeaderActive, value)) { Entity.IsPolicyHeaderActive = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsPolicyHeaderActive); } } }
        public bool? IsPolicyHeaderDeleted { get { return Entity?.IsPolicyHeaderDeleted; } set { if (Entity != null) { if (!Equals(Entity.IsPolicyHeaderDeleted, value)) { Entity.IsPolicyHeaderDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsPolicyHeaderDeleted); } } }
        public bool? IsPolicyCategoryActive { get { return Entity?.IsPolicyCategoryActive; } set { if (Entity != null) { if (!Equals(Entity.IsPolicyCategoryActive, value)) { Entity.IsPolicyCategoryActive = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsPolicyCategoryActive); } } }
        public bool? IsPolicyCategoryDeleted { get { return Entity?.IsPolicyCategoryDeleted; } set { if (Entity != null) { if (!Equals(Entity.IsPolicyCategoryDeleted, value)) { Entity.IsPolicyCategoryDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsPolicyCategoryDeleted); } } }
        public string PolicyAssignmentId { get { return Entity?.PolicyAssignmentId; } set { if (Entity != null) { if (!Equals(Entity.PolicyAssignmentId, value)) { Entity.PolicyAssignmentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyAssignmentId); } } }
        public string RequestedBy { get { return Entity?.RequestedBy; } set { if (Entity != null) { if (!Equals(Entity.RequestedBy, value)) { Entity.RequestedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RequestedBy); } } }
        public DateTime? RequestedOn { get { return Entity?.RequestedOn; } set { if (Entity != null) { if (!Equals(Entity.RequestedOn, value)) { Entity.RequestedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RequestedOn); } } }
        public DateTime? PolicyAssignmentDueDate { get { return Entity?.PolicyAssignmentDueDate; } set { if (Entity != null) { if (!Equals(Entity.PolicyAssignmentDueDate, value)) { Entity.PolicyAssignmentDueDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyAssignmentDueDate); } } }
        public string PolicyStatusId { get { return Entity?.PolicyStatusId; } set { if (Entity != null) { if (!Equals(Entity.PolicyStatusId, value)) { Entity.PolicyStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyStatusId); } } }
        public string PolicyStatusDesc { get { return Entity?.PolicyStatusDesc; } set { if (Entity != null) { if (!Equals(Entity.PolicyStatusDesc, value)) { Entity.PolicyStatusDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyStatusDesc); } } }
        public DateTime? PolicyLastUpdatedFromCrewDate { get { return Entity?.PolicyLastUpdatedFromCrewDate; } set { if (Entity != null) { if (!Equals(Entity.PolicyLastUpdatedFromCrewDate, value)) { Entity.PolicyLastUpdatedFromCrewDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyLastUpdatedFromCrewDate); } } }
        /// <summary>
        /// Non-nullable, so a missing entity reads as 0 rather than null. Writing 5 over 5 is boxed
        /// and compared by value, leaving the dirty state untouched.
        /// </summary>
        public int AgreedPolicyCount { get { return Entity == null ? 0 : Entity.AgreedPolicyCount; } set { if (Entity != null) { if (!Equals(Entity.AgreedPolicyCount, value)) { Entity.AgreedPolicyCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AgreedPolicyCount); } } }
        public int TotalPolicyCount { get { return Entity == null ? 0 : Entity.TotalPolicyCount; } set { if (Entity != null) { if (!Equals(Entity.TotalPolicyCount, value)) { Entity.TotalPolicyCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TotalPolicyCount); } } }
        public string TemplateId { get { return Entity?.TemplateId; } set { if (Entity != null) { if (!Equals(Entity.TemplateId, value)) { Entity.TemplateId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TemplateId); } } }
        public string PolicyDetailId { get { return Entity?.PolicyDetailId; } set { if (Entity != null) { if (!Equals(Entity.PolicyDetailId, value)) { Entity.PolicyDetailId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyDetailId); } } }
        public string PolicyTypeId { get { return Entity?.PolicyTypeId; } set { if (Entity != null) { if (!Equals(Entity.PolicyTypeId, value)) { Entity.PolicyTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyTypeId); } } }
        public string PolicyTypeDescription { get { return Entity?.PolicyTypeDescription; } set { if (Entity != null) { if (!Equals(Entity.PolicyTypeDescription, value)) { Entity.PolicyTypeDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyTypeDescription); } } }
        public string Reason { get { return Entity?.Reason; } set { if (Entity != null) { if (!Equals(Entity.Reason, value)) { Entity.Reason = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Reason); } } }
        public string PolicyVersionNumber { get { return Entity?.PolicyVersionNumber; } set { if (Entity != null) { if (!Equals(Entity.PolicyVersionNumber, value)) { Entity.PolicyVersionNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyVersionNumber); } } }
        public string PolicyCategoryType { get { return Entity?.PolicyCategoryType; } set { if (Entity != null) { if (!Equals(Entity.PolicyCategoryType, value)) { Entity.PolicyCategoryType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyCategoryType); } } }
        /// <summary>
        /// Reads false when there is no entity, so a binding cannot tell a missing entity from a
        /// false flag.
        /// </summary>
        public bool IsPolicyHasNewVersion { get { return Entity == null ? false : Entity.IsPolicyHasNewVersion; } set { if (Entity != null) { if (!Equals(Entity.IsPolicyHasNewVersion, value)) { Entity.IsPolicyHasNewVersion = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsPolicyHasNewVersion); } } }
        public string VesselName { get { return Entity?.VesselName; } set { if (Entity != null) { if (!Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }
        public DateTime? ServiceStartDate { get { return Entity?.ServiceStartDate; } set { if (Entity != null) { if (!Equals(Entity.ServiceStartDate, value)) { Entity.ServiceStartDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ServiceStartDate); } } }
        public DateTime? ServiceEndDate { get { return Entity?.ServiceEndDate; } set { if (Entity != null) { if (!Equals(Entity.ServiceEndDate, value)) { Entity.ServiceEndDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ServiceEndDate); } } }
        public int? PolicyRowNumber { get { return Entity?.PolicyRowNumber; } set { if (Entity != null) { if (!Equals(Entity.PolicyRowNumber, value)) { Entity.PolicyRowNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PolicyRowNumber); } } }
        public string SfcTypeShortCode { get { return Entity?.SfcTypeShortCode; } set { if (Entity != null) { if (!Equals(Entity.SfcTypeShortCode, value)) { Entity.SfcTypeShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SfcTypeShortCode); } } }
        /// <summary>
        /// Written out in full, but it follows the same compare, store, mark-dirty and notify
        /// sequence as the one-line properties above.
        /// </summary>
        public string PolicyAccessCode
        {
            get
            {
                return Entity != null ? Entity.PolicyAccessCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PolicyAccessCode, value))
                    {
                        Entity.PolicyAccessCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PolicyAccessCode);
                }
            }
        }

        /// <summary>
        /// Same sequence as the properties above; a missing entity reads as false.
        /// </summary>
        public bool IsLatestPolicy
        {
            get
            {
                return Entity != null ? Entity.IsLatestPolicy : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLatestPolicy, value))
                    {
                        Entity.IsLatestPolicy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLatestPolicy);
                }
            }
        }

        /// <summary>
        /// Always hands the base a new CrewPolicyDetail instead of taking one from the caller;
        /// isStartMarkingDirty is passed through unchanged.
        /// </summary>
        public CrewPolicyDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewPolicyDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so the derived colour and CanSelect reflect
            // whatever entity values exist at this moment.
            OnInitialised();
        }
        /// <summary>
        /// Derives the two display values that the entity does not hold. None of the property
        /// setters calls this again, so a later change to PolicyStatusId or IsPolicyAgreed leaves
        /// PolicyStatusColor and CanSelect unchanged unless this is rerun.
        /// </summary>
        private void OnInitialised()
        {
            SetPolicyStatusColor();
            // A null entity gives false. With an entity, IsPolicyAgreed null or false gives true
            // and true gives false: an unagreed row is selectable, an agreed one is not.
            CanSelect = Entity != null && (!Entity.IsPolicyAgreed.GetValueOrDefault());
        }

        /// <summary>
        /// Passes PolicyCategoryId to OnSelectionChanged when a handler is attached and does
        /// nothing otherwise. The handler receives only the category id, not the new
        /// IsHeaderSelected value.
        /// </summary>
        void RaiseIsHeaderSelectedChanged()
        {
            if (OnSelectionChanged != null)
            {
                this.OnSelectionChanged(this.PolicyCategoryId);
            }
        }

        /// <summary>
        /// Hands the handler both PolicyCategoryId and the current _isGroupSelected, so the field
        /// must already hold the new value before this runs.
        /// </summary>
        void RaiseOnGroupSelectionChanged()
        {
            if (OnGroupSelectionChanged != null)
            {
                this.OnGroupSelectionChanged(this.PolicyCategoryId, this._isGroupSelected);
            }
        }

        /// <summary>
        /// Forwards to the group raise helper; neither the IsGroupSelected setter nor
        /// UpdateIsGroupSelectedInternally goes through here.
        /// </summary>
        private void OnIsGroupSelectedChanged()
        {
            RaiseOnGroupSelectionChanged();
        }

        /// <summary>
        /// Stores the group flag and notifies bindings, with no equality check. It does not invoke
        /// OnGroupSelectionChanged, so an owner that sets rows from inside its own handler is not
        /// called back.
        /// </summary>
        public void UpdateIsGroupSelectedInternally(bool value)
        {
            _isGroupSelected = value;
            this.RaisePropertyChanged(() => IsGroupSelected);
        }
        /// <summary>
        /// Same for the header flag: it stores the value and notifies bindings, and
        /// OnSelectionChanged is not invoked.
        /// </summary>
        public void UpdateIsHeaderSelectedInternally(bool value)
        {
            _isHeaderSelected = value;
            this.RaisePropertyChanged(() => IsHeaderSelected);
        }

        private void SetPolicyStatusColor()
        {
            if (PolicyStatusId == EnumsHelper.GetKeyValue(CrewPolicyStatus.P))
            {
                PolicyStatusColor = KPI.None;
            }
            if (PolicyStatusId == EnumsHelper.GetKeyValue(CrewPolicyStatus.A))
            {
                PolicyStatusColor = KPI.Green;
            }
            if (PolicyStatusId == EnumsHelper.GetKeyValue(CrewPolicyStatus.I))
            {
                PolicyStatusColor = KPI.Yellow;
            }
            if (PolicyStatusId == EnumsHelper.GetKeyValue(CrewPolicyStatus.S))
            {
                PolicyStatusColor = KPI.Orange;
            }
            if (PolicyStatusId == EnumsHelper.GetKeyValue(CrewPolicyStatus.C))
            {
                PolicyStatusColor = KPI.None;
            }
        }

        /// <summary>
        /// The flag is held on the wrapper, not the entity, so it never marks the wrapper dirty.
        /// The setter notifies on every write, even an unchanged one, and does not call
        /// OnSelectionChanged.
        /// </summary>
        public bool IsHeaderSelected
        {
            get { return _isHeaderSelected; }
            set
            {
                _isHeaderSelected = value;
                RaisePropertyChanged(() => IsHeaderSelected);
            }
        }

        /// <summary>
        /// Works like IsHeaderSelected: the flag lives on the wrapper, every write notifies, and
        /// OnGroupSelectionChanged is not invoked from here.
        /// </summary>
        public bool IsGroupSelected
        {
            get { return _isGroupSelected; }
            set
            {
                _isGroupSelected = value;
                RaisePropertyChanged(() => IsGroupSelected);
            }
        }

        /// <summary>
        /// The public setter lets other code replace the colour SetPolicyStatusColor derived; every
        /// write notifies, even with the same value.
        /// </summary>
        public KPI PolicyStatusColor
        {
            get { return _policyStatusColor; }
            set
            {
                _policyStatusColor = value;
                RaisePropertyChanged(() => PolicyStatusColor);
            }
        }

        /// <summary>
        /// Also publicly settable; OnInitialised gives it its first value from IsPolicyAgreed, and
        /// every later write notifies.
        /// </summary>
        public bool CanSelect
        {
            get { return _canSelect; }
            set
            {
                _canSelect = value;
                RaisePropertyChanged(() => CanSelect);
            }
        }
    }
}
