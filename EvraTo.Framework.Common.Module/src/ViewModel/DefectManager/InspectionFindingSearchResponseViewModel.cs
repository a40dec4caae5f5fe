/*
 * Wraps one InspectionFindingSearchResponse entity as a bindable view model for a row of
 * inspection finding search results, and adds state that exists only in the view model for
 * checking, enabling, hiding and labelling the row. Each entity-backed property follows the same
 * steps. A Changing hook may rewrite the incoming value, then an equality check runs, then the
 * entity is written, AddConditionalIsDirty is called, a Changed hook runs, and finally a
 * property-changed notification is raised. The row-state properties live in private fields and are
 * never copied into the entity. The partial hook declarations at the end let another part of this
 * partial class intercept single fields, and SetResponsibilityName derives a display label from
 * the rank, role or third-party position fields.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class InspectionFindingSearchResponseViewModel : BaseEntityWrapper<InspectionFindingSearchResponse>
    {
        #region Defination

        /// <summary>
        /// A public delegate field rather than an event, so any holder can invoke it or overwrite
        /// it. Assigning with = replaces every earlier handler, while += adds one. Only the
        /// IsChecked setter invokes it here.
        /// </summary>
        public Action SelectionChanged;
        public Action OnNavigate;
        /// <summary>
        /// These four backing fields are never read from or written to Entity, so changing them
        /// does not alter the wrapped data and never reaches AddConditionalIsDirty.
        /// </summary>
        private bool _isChecked;
        private bool _isCheckBoxEnable;
        private bool _isHidden;
        private string _responsibility;

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // The handler runs only when Set returns true, and it runs after Set has been
                // given the new value, so a subscriber reading IsChecked sees the state that
                // caused the call.
                if (this.Set(() => this.IsChecked, ref _isChecked, value))
                {
                    // The null check covers rows with no subscriber; without one, a change to
                    // IsChecked still goes through Set but nothing else happens.
                    if (SelectionChanged != null)
                        SelectionChanged();
                }
            }
        }
        public bool IsCheckBoxEnable
        {
            get
            {
                return _isCheckBoxEnable;
            }
            set
            {
                this.Set(() => this.IsCheckBoxEnable, ref _isCheckBoxEnable, value);
            }
        }
        public bool IsHidden
        {
            get
            {
                return _isHidden;
            }
            set
            {
                this.Set(() => this.IsHidden, ref _isHidden, value);
            }
        }
        /// <summary>
        /// A display value set only through this property or SetResponsibilityName. That method
        /// leaves it unchanged when none of its source fields qualifies.
        /// </summary>
        public string Responsibility
        {
            get
            {
                return _responsibility;
            }
            set
            {
                this.Set(() => this.Responsibility, ref _responsibility, value);
            }
        }

        #endregion

        #region Main Properties
        public string InspectionId
        {
            get
            {
                // With no entity wrapped, the getter yields null (the default for string) instead
                // of throwing, and the other entity-backed getters do the same with their own
                // defaults.
                return Entity == null ? default : Entity.InspectionId;
            }
            set
            {
                // With no entity, the setter drops the value and raises no notification, so a
                // binding that writes here gets no feedback.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so an implementation elsewhere in the
                    // partial class can normalise or replace it before the comparison. If no part
                    // implements the hook, the call does nothing.
                    OnInspectionIdChanging(ref value);
                    // Static object.Equals compares string contents and treats null as equal to
                    // null. For example, assigning "A1" when Entity.InspectionId is already "A1"
                    // skips the write, the dirty marking and the Changed hook.
                    if (!Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        // Called only for real changes, so re-assigning an equal value never marks
                        // the wrapper dirty through this setter. The Changed hook that follows
                        // already sees the new entity value.
                        AddConditionalIsDirty();
                        OnInspectionIdChanged();
                    }
                    // Raised even when the value was equal and nothing was written, so listeners
                    // are notified every time the setter runs while an entity is present.
                    RaisePropertyChanged(() => this.InspectionId);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity == null ? default : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string FindingId
        {
            get
            {
                // Same read-and-write sequence as InspectionId; FindingId is stored as a string
                // and nothing here checks its format.
                return Entity == null ? default : Entity.FindingId;
            }
            set
            {
                if (Entity != null)
                {
                    OnFindingIdChanging(ref value);
                    if (!Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        AddConditionalIsDirty();
                        OnFindingIdChanged();
                    }
                    RaisePropertyChanged(() => this.FindingId);
                }
            }
        }
        public string VesRefNo
        {
            get
            {
                return Entity == null ? default : Entity.VesRefNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesRefNoChanging(ref value);
                    if (!Equals(Entity.VesRefNo, value))
                    {
                        Entity.VesRefNo = value;
                        AddConditionalIsDirty();
                        OnVesRefNoChanged();
                    }
                    RaisePropertyChanged(() => this.VesRefNo);
                }
            }
        }
        public string ChapterRefNo
        {
            get
            {
                return Entity == null ? default : Entity.ChapterRefNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnChapterRefNoChanging(ref value);
                    if (!Equals(Entity.ChapterRefNo, value))
                    {
                        Entity.ChapterRefNo = value;
                        AddConditionalIsDirty();
                        OnChapterRefNoChanged();
                    }
                    RaisePropertyChanged(() => this.ChapterRefNo);
                }
            }
        }
        public string FindingTypeId
        {
            get
            {
                return Entity == null ? default : Entity.FindingTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnFindingTypeIdChanging(ref value);
                    if (!Equals(Entity.FindingTypeId, value))
                    {
                        Entity.FindingTypeId = value;
                        AddConditionalIsDirty();
                        OnFindingTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.FindingTypeId);
                }
            }
        }
        public string InspectionType
        {
            get
            {
                return Entity == null ? default : Entity.InspectionType;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionTypeChanging(ref value);
                    if (!Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                        OnInspectionTypeChanged();
                    }
                    RaisePropertyChanged(() => this.InspectionType);
                }
            }
        }
        public string Type
        {
            get
            {
                // Type and InspectionType are separate entity fields, each with its own hooks, and
                // setting one does not affect the other.
                return Entity == null ? default : Entity.Type;
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeChanging(ref value);
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                        OnTypeChanged();
                    }
                    RaisePropertyChanged(() => this.Type);
                }
            }
        }
        public DateTime? DateDue
        {
            get
            {
                // Returns null when there is no entity, the same as an entity with no due date, so
                // callers cannot tell those two cases apart from this getter.
                return Entity == null ? default(DateTime?) : Entity.DateDue;
            }
            set
            {
                if (Entity != null)
                {
                    OnDateDueChanging(ref value);
                    // Both nullable dates are boxed before comparison. Two nulls are equal, and
                    // two dates compare by DateTime equality, which looks at ticks and ignores
                    // Kind. So moving between a local and a UTC value with the same ticks counts
                    // as no change.
                    if (!Equals(Entity.DateDue, value))
                    {
                        Entity.DateDue = value;
                        AddConditionalIsDirty();
                        OnDateDueChanged();
                    }
                    RaisePropertyChanged(() => this.DateDue);
                }
            }
        }
        public string Description
        {
            get
            {
                return Entity == null ? default : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public string RiskAssessmentAreaName
        {
            get
            {
                return Entity == null ? default : Entity.RiskAssessmentAreaName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskAssessmentAreaNameChanging(ref value);
                    if (!Equals(Entity.RiskAssessmentAreaName, value))
                    {
                        Entity.RiskAssessmentAreaName = value;
                        AddConditionalIsDirty();
                        OnRiskAssessmentAreaNameChanged();
                    }
                    RaisePropertyChanged(() => this.RiskAssessmentAreaName);
                }
            }
        }
        public int? ActionCount
        {
            get
            {
                // Null here means either no entity or a missing count, which is distinct from 0.
                return Entity == null ? default(int?) : Entity.ActionCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnActionCountChanging(ref value);
                    // Boxed int? comparison treats null and 0 as different, so changing the count
                    // from null to 0 is written, marks dirty and runs OnActionCountChanged.
                    if (!Equals(Entity.ActionCount, value))
                    {
                        Entity.ActionCount = value;
                        AddConditionalIsDirty();
                        OnActionCountChanged();
                    }
                    RaisePropertyChanged(() => this.ActionCount);
                }
            }
        }
        public int? ClearedActionCount
        {
            get
            {
                return Entity == null ? default(int?) : Entity.ClearedActionCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnClearedActionCountChanging(ref value);
                    // Nothing in this setter relates ClearedActionCount to ActionCount. A cleared
                    // count larger than the total is stored as given.
                    if (!Equals(Entity.ClearedActionCount, value))
                    {
                        Entity.ClearedActionCount = value;
                        AddConditionalIsDirty();
                        OnClearedActionCountChanged();
                    }
                    RaisePropertyChanged(() => this.ClearedActionCount);
                }
            }
        }
        public bool IsDefectLinked
        {
            get
            {
                // Returns false when there is no entity, which looks the same as an entity that is
                // not linked to a defect.
                return Entity == null ? default : Entity.IsDefectLinked;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDefectLinkedChanging(ref value);
                    if (!Equals(Entity.IsDefectLinked, value))
                    {
                        Entity.IsDefectLinked = value;
                        AddConditionalIsDirty();
                        OnIsDefectLinkedChanged();
                    }
                    RaisePropertyChanged(() => this.IsDefectLinked);
                }
            }
        }
        public DateTime? DateCleared
        {
            get
            {
                // Follows the DateDue rules, with null for no entity and tick-based equality. No
                // ordering against DateDue is checked.
                return Entity == null ? default(DateTime?) : Entity.DateCleared;
            }
            set
            {
                if (Entity != null)
                {
                    OnDateClearedChanging(ref value);
                    if (!Equals(Entity.DateCleared, value))
                    {
                        Entity.DateCleared = value;
                        AddConditionalIsDirty();
                        OnDateClearedChanged();
                    }
                    RaisePropertyChanged(() => this.DateCleared);
                }
            }
        }
        public string VlkIdResponsibility
        {
            get
            {
                // This field gates SetResponsibilityName: when it is null, empty or whitespace, no
                // responsibility label is derived.
                return Entity == null ? default : Entity.VlkIdResponsibility;
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdResponsibilityChanging(ref value);
                    if (!Equals(Entity.VlkIdResponsibility, value))
                    {
                        Entity.VlkIdResponsibility = value;
                        AddConditionalIsDirty();
                        OnVlkIdResponsibilityChanged();
                    }
                    RaisePropertyChanged(() => this.VlkIdResponsibility);
                }
            }
        }
        public string RankId
        {
            get
            {
                return Entity == null ? default : Entity.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }
        public string RankName
        {
            get
            {
                // First choice in SetResponsibilityName. Changing it here does not update
                // Responsibility by itself; the label changes only when that method runs again.
                return Entity == null ? default : Entity.RankName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRankNameChanging(ref value);
                    if (!Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                        OnRankNameChanged();
                    }
                    RaisePropertyChanged(() => this.RankName);
                }
            }
        }
        public string RoleName
        {
            get
            {
                // Second choice in SetResponsibilityName, used only when RankName is null, empty
                // or whitespace.
                return Entity == null ? default : Entity.RoleName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => this.RoleName);
                }
            }
        }
        public string ThirdPartyPosition
        {
            get
            {
                // Last choice in SetResponsibilityName, used only when both RankName and RoleName
                // are blank.
                return Entity == null ? default : Entity.ThirdPartyPosition;
            }
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyPositionChanging(ref value);
                    if (!Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged(() => this.ThirdPartyPosition);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Builds a fresh, empty InspectionFindingSearchResponse and passes true as the third base
        /// argument, where the entity-taking constructor passes false. This is the only constructor
        /// that calls OnCreated, and it calls it before OnInitialised.
        /// </summary>
        public InspectionFindingSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionFindingSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, so callers that only supply an entity
        /// get that behaviour by default.
        /// </summary>
        public InspectionFindingSearchResponseViewModel(InspectionFindingSearchResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity instead of creating one and passes false as the third base
        /// argument. It calls only OnInitialised, not OnCreated.
        /// </summary>
        public InspectionFindingSearchResponseViewModel(InspectionFindingSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Picks the first of RankName, RoleName and ThirdPartyPosition that is not null, empty or
        /// whitespace, and only when VlkIdResponsibility is present. For example, if
        /// VlkIdResponsibility is "R1", RankName is "  " and RoleName is "Master", Responsibility
        /// becomes "Master".
        /// </summary>
        private void SetResponsibilityName()
        {
            // When VlkIdResponsibility is blank, the method returns without touching
            // Responsibility, so any earlier label stays rather than being cleared.
            if (!string.IsNullOrWhiteSpace(this.VlkIdResponsibility))
            {
                // The order of checks sets the priority. If all three candidates are blank,
                // Responsibility is left as it was, not set to null or empty.
                if (!string.IsNullOrWhiteSpace(this.RankName))
                    this.Responsibility = this.RankName;
                else if (!string.IsNullOrWhiteSpace(this.RoleName))
                    this.Responsibility = this.RoleName;
                else if (!string.IsNullOrWhiteSpace(this.ThirdPartyPosition))
                    this.Responsibility = this.ThirdPartyPosition;
            }
        }
        #endregion
        /// <summary>
        /// Each pair of hooks is a partial method with no body here. Calls to a hook that no part
        /// of the class implements do nothing, so the setters work the same whether or not a hook
        /// exists.
        /// </summary>
        partial void OnInspectionIdChanging(ref string value);
        partial void OnInspectionIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnFindingIdChanging(ref string value);
        partial void OnFindingIdChanged();
        partial void OnVesRefNoChanging(ref string value);
        partial void OnVesRefNoChanged();
        partial void OnChapterRefNoChanging(ref string value);
        partial void OnChapterRefNoChanged();
        partial void OnFindingTypeIdChanging(ref string value);
        partial void OnFindingTypeIdChanged();
        partial void OnInspectionTypeChanging(ref string value);
        partial void OnInspectionTypeChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        /// <summary>
        /// The DateDue hook can set value to null or to another date before the equality check, and
        /// the replaced value is what gets stored.
        /// </summary>
        partial void OnDateDueChanging(ref DateTime? value);
        partial void OnDateDueChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnRiskAssessmentAreaNameChanging(ref string value);
        partial void OnRiskAssessmentAreaNameChanged();
        /// <summary>
        /// The count hooks receive int? by ref, so an implementation could, for example, turn a
        /// negative count into null before it reaches the entity.
        /// </summary>
        partial void OnActionCountChanging(ref int? value);
        partial void OnActionCountChanged();
        partial void OnClearedActionCountChanging(ref int? value);
        partial void OnClearedActionCountChanged();
        /// <summary>
        /// The IsDefectLinked hook receives a plain bool by ref and can flip it before the entity
        /// is compared and written.
        /// </summary>
        partial void OnIsDefectLinkedChanging(ref bool value);
        partial void OnIsDefectLinkedChanged();
        partial void OnDateClearedChanging(ref DateTime? value);
        partial void OnDateClearedChanged();
        partial void OnVlkIdResponsibilityChanging(ref string value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankNameChanging(ref string value);
        partial void OnRankNameChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        /// <summary>
        /// The ThirdPartyPosition hooks close the list; every entity-backed property above has
        /// exactly one Changing and one Changed declaration here.
        /// </summary>
        partial void OnThirdPartyPositionChanging(ref string value);
        partial void OnThirdPartyPositionChanged();
    }
}
