/*
 * Wraps a WorkPlanningCrewListResponse entity as a bindable view model for one attendee row of a
 * work plan's crew list. Each entity-backed property reads through to Entity. Its setter does
 * nothing when Entity is null. Otherwise it passes the value to a Changing hook, writes it and
 * marks dirty only when it differs, and raises PropertyChanged on every such set. View-only state
 * such as selection, the display name and the other-attendee and pin/password flags lives in
 * private fields. Every constructor ends in OnInitialised, which builds CrewName and registers the
 * other-attendee validations. UpdateAcknowledgeDetails then copies acknowledgement answers in,
 * which can trigger the answer-clearing and section-validation callbacks.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningCrewListResponseViewModel : BaseEntityWrapper<WorkPlanningCrewListResponse>
    {
        #region Fields
        /// <summary>
        /// Callback raised through RaiseOnSelected; it may be left null, since the invocation is
        /// null-conditional.
        /// </summary>
        public Action OnSelected;
        /// <summary>
        /// Callback the owner sets to revalidate the toolbox talk section; it is invoked only when
        /// AcknowledgedOn actually changes value.
        /// </summary>
        public Action ValidateToolboxTalkSection;
        /// <summary>
        /// Plan dates passed in by the two date-taking constructors; they are stored after
        /// OnInitialised has already run.
        /// </summary>
        private DateTime? _cowPlanDate;
        private DateTime? _cowEstCompletionDate;
        /// <summary>
        /// Backing fields for state not stored on the entity, so changing them never marks the
        /// entity dirty.
        /// </summary>
        private bool _isSelected;
        private string _crewName;
        private bool _isOtherAttendee;
        private bool _isAcknowledgementEnable;
        private bool _toolboxTalkWithPinAndPassword;

        #endregion
        #region Properties

        public string WpcId
        {
            // Returns null rather than throwing when no entity is wrapped; the other string
            // properties below follow the same pattern.
            get { return Entity != null ? Entity.WpcId : null; }
            set
            {
                // Without an entity the assignment is dropped silently and no change notification
                // is raised.
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref and may replace it before the
                    // comparison below.
                    OnWpcIdChanging(ref value);
                    // Object.Equals treats two nulls as equal, so assigning null over null neither
                    // marks dirty nor calls the Changed hook.
                    if (!Object.Equals(Entity.WpcId, value))
                    {
                        Entity.WpcId = value;
                        AddConditionalIsDirty();
                        OnWpcIdChanged();
                    }
                    // Raised on every set while an entity exists, even when the value was equal
                    // and nothing was written.
                    RaisePropertyChanged(() => this.WpcId);
                }
            }
        }

        public string DeptId
        {
            get { return Entity != null ? Entity.DeptId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDeptIdChanging(ref value);
                    if (!Object.Equals(Entity.DeptId, value))
                    {
                        Entity.DeptId = value;
                        AddConditionalIsDirty();
                        OnDeptIdChanged();
                    }
                    RaisePropertyChanged(() => this.DeptId);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentShortCodeChanging(ref value);
                    if (!Object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                        OnDepartmentShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        public string Department
        {
            get { return Entity != null ? Entity.Department : null; }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentChanging(ref value);
                    if (!Object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                        OnDepartmentChanged();
                    }
                    RaisePropertyChanged(() => this.Department);
                }
            }
        }

        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCrewIdChanging(ref value);
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string CrewTempId
        {
            get { return Entity != null ? Entity.CrewTempId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCrewTempIdChanging(ref value);
                    if (!Object.Equals(Entity.CrewTempId, value))
                    {
                        Entity.CrewTempId = value;
                        AddConditionalIsDirty();
                        OnCrewTempIdChanged();
                    }
                    RaisePropertyChanged(() => this.CrewTempId);
                }
            }
        }

        public string LastName
        {
            get { return Entity != null ? Entity.LastName : null; }
            set
            {
                if (Entity != null)
                {
                    OnLastNameChanging(ref value);
                    if (!Object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                        OnLastNameChanged();
                    }
                    RaisePropertyChanged(() => this.LastName);
                }
            }
        }

        public string FirstName
        {
            get { return Entity != null ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    OnFirstNameChanging(ref value);
                    if (!Object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                        OnFirstNameChanged();
                    }
                    RaisePropertyChanged(() => this.FirstName);
                }
            }
        }

        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankShortCodeChanging(ref value);
                    if (!Object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                        OnRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string Rank
        {
            get { return Entity != null ? Entity.Rank : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankChanging(ref value);
                    if (!Object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                        OnRankChanged();
                    }
                    RaisePropertyChanged(() => this.Rank);
                }
            }
        }

        public string OtherIdentityNo
        {
            get { return Entity != null ? Entity.OtherIdentityNo : null; }
            set
            {
                if (Entity != null)
                {
                    OnOtherIdentityNoChanging(ref value);
                    if (!Object.Equals(Entity.OtherIdentityNo, value))
                    {
                        Entity.OtherIdentityNo = value;
                        AddConditionalIsDirty();
                        OnOtherIdentityNoChanged();
                    }
                    RaisePropertyChanged(() => this.OtherIdentityNo);
                }
            }
        }

        public string OtherCrewName
        {
            get { return Entity != null ? Entity.OtherCrewName : null; }
            set
            {
                if (Entity != null)
                {
                    OnOtherCrewNameChanging(ref value);
                    if (!Object.Equals(Entity.OtherCrewName, value))
                    {
                        Entity.OtherCrewName = value;
                        AddConditionalIsDirty();
                        OnOtherCrewNameChanged();
                    }
                    RaisePropertyChanged(() => this.OtherCrewName);
                }
            }
        }

        public string OtherPosition
        {
            get { return Entity != null ? Entity.OtherPosition : null; }
            set
            {
                if (Entity != null)
                {
                    OnOtherPositionChanging(ref value);
                    if (!Object.Equals(Entity.OtherPosition, value))
                    {
                        Entity.OtherPosition = value;
                        AddConditionalIsDirty();
                        OnOtherPositionChanged();
                    }
                    RaisePropertyChanged(() => this.OtherPosition);
                }
            }
        }

        public string OtherCompany
        {
            get { return Entity != null ? Entity.OtherCompany : null; }
            set
            {
                if (Entity != null)
                {
                    OnOtherCompanyChanging(ref value);
                    if (!Object.Equals(Entity.OtherCompany, value))
                    {
                        Entity.OtherCompany = value;
                        AddConditionalIsDirty();
                        OnOtherCompanyChanged();
                    }
                    RaisePropertyChanged(() => this.OtherCompany);
                }
            }
        }

        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    OnNotesChanging(ref value);
                    if (!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => this.Notes);
                }
            }
        }

        public bool? IsMeetingAttended
        {
            // With no entity this returns false rather than null, unlike IsAcknowledged, so
            // bindings see an unticked box instead of an indeterminate one.
            get { return Entity != null ? Entity.IsMeetingAttended : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsMeetingAttendedChanging(ref value);
                    if (!Object.Equals(Entity.IsMeetingAttended, value))
                    {
                        Entity.IsMeetingAttended = value;
                        AddConditionalIsDirty();
                        // This Changed hook has a body below: when not in pin/password mode,
                        // moving to false or null clears IsInstructionUnderstood and IsSatisfied
                        // through their own setters.
                        OnIsMeetingAttendedChanged();
                    }
                    RaisePropertyChanged(() => this.IsMeetingAttended);
                }


            }
        }

        public bool? IsInstructionUnderstood
        {
            // Also reports false when no entity is wrapped; it is null-cleared by
            // OnIsMeetingAttendedChanged.
            get { return Entity != null ? Entity.IsInstructionUnderstood : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsInstructionUnderstoodChanging(ref value);
                    if (!Object.Equals(Entity.IsInstructionUnderstood, value))
                    {
                        Entity.IsInstructionUnderstood = value;
                        AddConditionalIsDirty();
                        OnIsInstructionUnderstoodChanged();
                    }
                    RaisePropertyChanged(() => this.IsInstructionUnderstood);
                }
            }
        }

        public bool? IsSatisfied
        {
            get { return Entity != null ? Entity.IsSatisfied : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsSatisfiedChanging(ref value);
                    if (!Object.Equals(Entity.IsSatisfied, value))
                    {
                        Entity.IsSatisfied = value;
                        AddConditionalIsDirty();
                        OnIsSatisfiedChanged();
                    }
                    RaisePropertyChanged(() => this.IsSatisfied);
                }
            }
        }

        public string ToolboxComments
        {
            get { return Entity != null ? Entity.ToolboxComments : null; }
            set
            {
                if (Entity != null)
                {
                    OnToolboxCommentsChanging(ref value);
                    if (!Object.Equals(Entity.ToolboxComments, value))
                    {
                        Entity.ToolboxComments = value;
                        AddConditionalIsDirty();
                        OnToolboxCommentsChanged();
                    }
                    RaisePropertyChanged(() => this.ToolboxComments);
                }
            }
        }

        public bool? IsAcknowledged
        {
            // Unlike the other nullable flags, this one reports null when no entity is wrapped.
            get { return Entity != null ? Entity.IsAcknowledged : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsAcknowledgedChanging(ref value);
                    if (!Object.Equals(Entity.IsAcknowledged, value))
                    {
                        Entity.IsAcknowledged = value;
                        AddConditionalIsDirty();
                        OnIsAcknowledgedChanged();
                    }
                    RaisePropertyChanged(() => this.IsAcknowledged);
                }
            }
        }

        public bool IsDeleted
        {
            // Non-nullable, so the fallback without an entity is plain false.
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public DateTime? AcknowledgedOn
        {
            get { return Entity != null ? Entity.AcknowledgedOn : null; }
            set
            {
                if (Entity != null)
                {
                    OnAcknowledgedOnChanging(ref value);
                    if (!Object.Equals(Entity.AcknowledgedOn, value))
                    {
                        Entity.AcknowledgedOn = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs before PropertyChanged is raised, so
                        // ValidateToolboxTalkSection sees the new date while bindings still show
                        // the old one.
                        OnAcknowledgedOnChanged();
                    }
                    RaisePropertyChanged(() => this.AcknowledgedOn);
                }
            }
        }

        /// <summary>
        /// Ordinary private method, not a partial hook, so this call is always compiled in; it is
        /// skipped only when no validator callback is attached.
        /// </summary>
        private void OnAcknowledgedOnChanged()
        {
            ValidateToolboxTalkSection?.Invoke();
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Set returns true only when the value differs, so OnIsSelectedChanged is not
                // called when the same selection is reassigned.
                if (base.Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        //Extended Property
        public string CrewName
        {
            get
            {
                // Computed once in OnInitialised; later edits to LastName or FirstName do not
                // refresh it.
                return _crewName;
            }

            set
            {
                base.Set(() => CrewName, ref _crewName, value);
            }
        }

        public bool IsOtherAttendee
        {
            // The validations read the backing field directly, so whether they report an error
            // depends on this flag at the time they are evaluated.
            get
            {
                return _isOtherAttendee;
            }

            set
            {
                base.Set(() => IsOtherAttendee, ref _isOtherAttendee, value);
            }
        }

        /// <summary>
        /// Plain bindable flag with no side effects in this file; it is not written to the entity.
        /// </summary>
        public bool IsAcknowledgementEnable
        {
            get
            {
                return _isAcknowledgementEnable;
            }

            set
            {
                base.Set(() => IsAcknowledgementEnable, ref _isAcknowledgementEnable, value);
            }
        }

        /// <summary>
        /// When true, OnIsMeetingAttendedChanged keeps the understood and satisfied answers even
        /// after attendance is cleared.
        /// </summary>
        public bool ToolboxTalkWithPinAndPassword
        {
            get
            {
                return _toolboxTalkWithPinAndPassword;
            }

            set
            {
                base.Set(() => ToolboxTalkWithPinAndPassword, ref _toolboxTalkWithPinAndPassword, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Builds a fresh empty entity, so OnInitialised sees null names and CrewName starts as an
        /// empty string. OnCreated runs first, before the name and validations are set up.
        /// </summary>
        public WorkPlanningCrewListResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkPlanningCrewListResponse(), context, true, isStartMarkingDirty, true)
        {    
            OnCreated();
            OnInitialised();

        }

        /// <summary>
        /// Wraps a loaded entity; the name and validations are built from it.
        /// </summary>
        public WorkPlanningCrewListResponseViewModel(WorkPlanningCrewListResponse entity, INavigationContext context) : base(entity, context, false, true, true)
        {
            // A loaded entity skips OnCreated; only the name and the validations are built.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a fresh, empty entity that marks changes dirty from the start.
        /// </summary>
        public WorkPlanningCrewListResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Chaining runs OnInitialised before these assignments, so the validations are already
        /// registered when the pin/password flag and the dates are stored.
        /// </summary>
        public WorkPlanningCrewListResponseViewModel(WorkPlanningCrewListResponse entity, INavigationContext context, bool toolboxTalkWithPinAndPassword, 
            DateTime? planDate, DateTime? estCompletionDate) : this(entity, context)
        {            
            ToolboxTalkWithPinAndPassword = toolboxTalkWithPinAndPassword;
            _cowPlanDate = planDate;
            _cowEstCompletionDate = estCompletionDate;
        }

        public WorkPlanningCrewListResponseViewModel(INavigationContext context, bool toolboxTalkWithPinAndPassword, 
            DateTime? planDate, DateTime? estCompletionDate) : this(context)
        {
            // The flag is set through its property, so a change notification is raised; the dates
            // go straight into the fields without one.
            ToolboxTalkWithPinAndPassword = toolboxTalkWithPinAndPassword;
            _cowPlanDate = planDate;
            _cowEstCompletionDate = estCompletionDate;
        }
        #endregion

        #region Private Methods

        private void OnInitialised()
        {
            // Joins the names as "last, first" and omits blank parts. For example, LastName "Lee"
            // and FirstName "Sam" give "Lee, Sam", LastName "Lee" alone gives "Lee", and FirstName
            // "Sam" alone gives ", Sam" because the separator is kept.
            CrewName = (!string.IsNullOrWhiteSpace(this.LastName) ? this.LastName : string.Empty)
                       + (!string.IsNullOrWhiteSpace(this.FirstName) ? ", " + this.FirstName : string.Empty);
            
            // Must run after the entity is attached, because the validation lambdas read
            // entity-backed properties when they are evaluated.
            CreateValidations();
        }

        private void OnIsMeetingAttendedChanged()
        {
            // Null counts the same as false here. In pin/password mode the answers are left
            // untouched, so the person's earlier responses survive when attendance is cleared.
            if (!ToolboxTalkWithPinAndPassword && (IsMeetingAttended == null || IsMeetingAttended == false))
            {
                // Each assignment goes through its own setter, so clearing the answers marks the
                // entity dirty and raises change notifications only if they held a value.
                IsInstructionUnderstood = null;
                IsSatisfied = null;
            }
        }

        private void CreateValidations()
        {     
            // An empty string means valid. Each rule reports an error only for an other attendee,
            // and whitespace-only text counts as blank; for crew members all three fields always
            // pass.
            base.AddPropertyValidation(() => OtherCompany, () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherCompany) ? "Company cannot be blank." : string.Empty);
            base.AddPropertyValidation(() => OtherCrewName, () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherCrewName) ? "Name cannot be blank." : string.Empty);
            base.AddPropertyValidation(() => OtherPosition, () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherPosition) ? "Position cannot be blank." : string.Empty);
        }

        private void RaiseOnSelected()
        {
            // Does nothing when no handler is attached.
            OnSelected?.Invoke();
        }

        public void UpdateAcknowledgeDetails(ViewModel.PlannedMaintenance.AcknowledgeCrewDetailRequest crew)
        {
            // A null request leaves every field unchanged.
            if (crew != null)
            {
                // IsMeetingAttended goes first because its hook may clear the two answers. The
                // next two lines then overwrite them, so the final values always come from the
                // request.
                IsMeetingAttended = crew.IsMeetingAttended;
                IsInstructionUnderstood = crew.IsInstructionUnderstood;
                IsSatisfied = crew.IsSatisfiedWithPrecautions;
                // Notes and ToolboxComments both receive the request's ToolboxComments.
                Notes = crew.ToolboxComments;
                ToolboxComments = crew.ToolboxComments;
                IsAcknowledged = crew.IsVerified;
                // Set last so that ValidateToolboxTalkSection, which fires only if the date
                // changes, runs after all the other answers are in place.
                AcknowledgedOn = crew.AcknowledgedOn;
            }
        }
        #endregion

        /// <summary>
        /// Partial hooks declared without a body here. Where no implementing part supplies a body,
        /// the language removes both the declaration and its calls, so the setters above reduce to
        /// compare, write, mark dirty and notify.
        /// </summary>
        partial void OnWpcIdChanging(ref string value);
        partial void OnWpcIdChanged();
        partial void OnDeptIdChanging(ref string value);
        partial void OnDeptIdChanged();
        partial void OnDepartmentShortCodeChanging(ref string value);
        partial void OnDepartmentShortCodeChanged();
        partial void OnDepartmentChanging(ref string value);
        partial void OnDepartmentChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnCrewTempIdChanging(ref string value);
        partial void OnCrewTempIdChanged();
        partial void OnLastNameChanging(ref string value);
        partial void OnLastNameChanged();
        partial void OnFirstNameChanging(ref string value);
        partial void OnFirstNameChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankShortCodeChanging(ref string value);
        partial void OnRankShortCodeChanged();
        partial void OnRankChanging(ref string value);
        partial void OnRankChanged();
        partial void OnOtherIdentityNoChanging(ref string value);
        partial void OnOtherIdentityNoChanged();
        partial void OnOtherCrewNameChanging(ref string value);
        partial void OnOtherCrewNameChanged();
        partial void OnOtherPositionChanging(ref string value);
        partial void OnOtherPositionChanged();
        partial void OnOtherCompanyChanging(ref string value);
        partial void OnOtherCompanyChanged();
        partial void OnNotesChanging(ref string value);
        partial void OnNotesChanged();
        partial void OnIsMeetingAttendedChanging(ref bool? value);
        partial void OnIsInstructionUnderstoodChanging(ref bool? value);
        partial void OnIsInstructionUnderstoodChanged();
        partial void OnIsSatisfiedChanging(ref bool? value);
        partial void OnIsSatisfiedChanged();
        partial void OnToolboxCommentsChanging(ref string value);
        partial void OnToolboxCommentsChanged();
        partial void OnIsAcknowledgedChanging(ref bool? value);
        partial void OnIsAcknowledgedChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnAcknowledgedOnChanging(ref DateTime? value);
    }
}
