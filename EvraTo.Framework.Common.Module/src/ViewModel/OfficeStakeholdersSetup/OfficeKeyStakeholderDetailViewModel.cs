/*
 * Wraps an office key-stakeholder detail record for binding. Each entity field is exposed as a
 * property that reads through to the wrapped entity. On a real change, the property writes the
 * value back, calls AddConditionalIsDirty and fires a per-property partial hook. With no entity
 * present, getters return defaults and setters do nothing. Every constructor runs OnCreated and
 * then OnInitialised, which registers validation of the start and end dates, and dirty-state
 * changes are passed to the RaiseExternalChange callback before the base handling runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup
{
    using System;
    using System.Linq;
    using GalaSoft.MvvmLight;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
    public partial class OfficeKeyStakeholderDetailViewModel : BaseEntityWrapper<OfficeKeyStakeholderDetail>
    {
        /// <summary>
        /// Delegates to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public OfficeKeyStakeholderDetailViewModel(OfficeKeyStakeholderDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a supplied entity and passes false as the base's third argument, where the
        /// constructor that creates a fresh entity passes true; the other two flags match.
        /// </summary>
        public OfficeKeyStakeholderDetailViewModel(OfficeKeyStakeholderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated is a partial hook. OnInitialised must run to register the date validators,
            // and the other constructor calls the same pair.
            OnCreated();
            OnInitialised();
        }

        #region External Events Handlers
        /// <summary>
        /// A single callback slot invoked from OnIsDirtyChanged; assigning with = replaces any
        /// previous listener.
        /// </summary>
        public Action RaiseExternalChange;
        #endregion External Events Handlers

        #region Properties
        /// <summary>
        /// A view-only flag that lives on the wrapper, not the entity. Its setter goes through Set
        /// and does not call AddConditionalIsDirty.
        /// </summary>
        private bool _isVisible = false;
        public string CmpId
        {
            get
            {
                // A missing entity reads as null rather than throwing, and the setter likewise
                // ignores writes until an entity is present.
                return  Entity != null ? Entity.CmpId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref and may replace it before the
                    // comparison, so the stored value is whatever the hook leaves. Object.Equals
                    // handles null on either side, and an unchanged value skips both dirty marking
                    // and the Changed hook.
                    OnCmpIdChanging(ref value);
                    if (!Object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                        OnCmpIdChanged();
                    }
                    // Raised even when nothing changed, so a binding whose value the hook rewrote,
                    // or which matched the stored value, still reads back the current value.
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }
        public string OkuId
        {
            get
            {
                return  Entity != null ? Entity.OkuId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnOkuIdChanging(ref value);
                    if (!Object.Equals(Entity.OkuId, value))
                    {
                        Entity.OkuId = value;
                        AddConditionalIsDirty();
                        OnOkuIdChanged();
                    }
                    RaisePropertyChanged(() => OkuId);
                }
            }
        }
        public string UsrId
        {
            get
            {
                return  Entity != null ? Entity.UsrId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnUsrIdChanging(ref value);
                    if (!Object.Equals(Entity.UsrId, value))
                    {
                        Entity.UsrId = value;
                        AddConditionalIsDirty();
                        OnUsrIdChanged();
                    }
                    RaisePropertyChanged(() => UsrId);
                }
            }
        }
        public string UsrName
        {
            get
            {
                return  Entity != null ? Entity.UsrName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnUsrNameChanging(ref value);
                    if (!Object.Equals(Entity.UsrName, value))
                    {
                        Entity.UsrName = value;
                        AddConditionalIsDirty();
                        OnUsrNameChanged();
                    }
                    RaisePropertyChanged(() => UsrName);
                }
            }
        }
        public string VlkIdPosition
        {
            get
            {
                return  Entity != null ? Entity.VlkIdPosition : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Follows the same Changing, compare, store, dirty, Changed, notify sequence
                    // as every entity-backed property here.
                    OnVlkIdPositionChanging(ref value);
                    if (!Object.Equals(Entity.VlkIdPosition, value))
                    {
                        Entity.VlkIdPosition = value;
                        AddConditionalIsDirty();
                        OnVlkIdPositionChanged();
                    }
                    RaisePropertyChanged(() => VlkIdPosition);
                }
            }
        }
        public string Position
        {
            get
            {
                return  Entity != null ? Entity.Position : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    if (!Object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        public string Department
        {
            get
            {
                return  Entity != null ? Entity.Department : default(string);
            }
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
                    RaisePropertyChanged(() => Department);
                }
            }
        }
        public string Role
        {
            get
            {
                return  Entity != null ? Entity.Role : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleChanging(ref value);
                    if (!Object.Equals(Entity.Role, value))
                    {
                        Entity.Role = value;
                        AddConditionalIsDirty();
                        OnRoleChanged();
                    }
                    RaisePropertyChanged(() => Role);
                }
            }
        }
        public DateTime? OkuStartDate
        {
            get
            {
                return  Entity == null ? default(DateTime?) : Entity.OkuStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnOkuStartDateChanging(ref value);
                    // Object.Equals boxes the nullable values: two nulls compare equal, while null
                    // against a date counts as a change and marks the record dirty.
                    if (!Object.Equals(Entity.OkuStartDate, value))
                    {
                        Entity.OkuStartDate = value;
                        AddConditionalIsDirty();
                        OnOkuStartDateChanged();
                    }
                    RaisePropertyChanged(() => OkuStartDate);
                }
            }
        }
        public DateTime? OkuEndDate
        {
            get
            {
                return  Entity == null ? default(DateTime?) : Entity.OkuEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnOkuEndDateChanging(ref value);
                    if (!Object.Equals(Entity.OkuEndDate, value))
                    {
                        Entity.OkuEndDate = value;
                        AddConditionalIsDirty();
                        OnOkuEndDateChanged();
                    }
                    RaisePropertyChanged(() => OkuEndDate);
                }
            }
        }
        public bool OkuDeleted
        {
            get
            {
                // Reads false when there is no entity.
                return Entity != null && Entity.OkuDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnOkuDeletedChanging(ref value);
                    // Equal bools box to equal values, so setting the same flag again neither
                    // marks the record dirty nor calls OnOkuDeletedChanged.
                    if (!Object.Equals(Entity.OkuDeleted, value))
                    {
                        Entity.OkuDeleted = value;
                        AddConditionalIsDirty();
                        OnOkuDeletedChanged();
                    }
                    RaisePropertyChanged(() => OkuDeleted);
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Creates a fresh empty entity to wrap and passes true as the base's third argument. The
        /// caller chooses whether dirty marking starts at once.
        /// </summary>
        public OfficeKeyStakeholderDetailViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(new OfficeKeyStakeholderDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion Constructor

        #region Public Methods
        protected override void OnIsDirtyChanged()
        {
            // The external listener is told before the base handling runs; an unassigned slot is
            // skipped.
            if (RaiseExternalChange != null) RaiseExternalChange();
            base.OnIsDirtyChanged();
        }
        #endregion Public Methods

        #region Validation

        private void OnInitialised()
        {
            // Each constructor calls this once, so every instance registers its validators exactly
            // once.
            CreateValidation();
        }

        private void CreateValidation()
        {
            // Each rule pairs a property with a function that returns its message. Both functions
            // read the current start and end values, so each rule's result depends on the other
            // date.
            AddPropertyValidation(() => OkuStartDate, () => IsValidOkuStartDate());
            AddPropertyValidation(() => OkuEndDate, () => IsValidOkuEndDate());
        }

        private string IsValidOkuStartDate()
        {
            // A missing start date is reported first and stops the remaining checks.
            if (OkuStartDate == null)
            {
                return "From date cannot be blank.";
            }
            else if (OkuStartDate >= OkuEndDate)
            {
                // The >= test on two nullable dates is false when either one is null, so with no
                // end date only the blank check applies. Equal start and end dates also fail here,
                // because the test is >= rather than >.
                return "From date cannot be greater than to date.";
            }
            return string.Empty;
        }

        public string IsValidOkuEndDate()
        {
            // The end date has no blank check: if either date is null, the lifted comparison is
            // false and the end date passes. Equal dates, which fail the start rule, fail this
            // rule as well.
            if (OkuStartDate >= OkuEndDate)
            {
                return "To date cannot be less than from date.";
            }
            return string.Empty;
        }

        #endregion Validation

        /// <summary>
        /// These hooks run around each property write. Any that no other part of the class
        /// implements are removed along with their calls.
        /// </summary>
        partial void OnCmpIdChanging(ref string value);
        partial void OnCmpIdChanged();
        partial void OnOkuIdChanging(ref string value);
        partial void OnOkuIdChanged();
        partial void OnUsrIdChanging(ref string value);
        partial void OnUsrIdChanged();
        partial void OnUsrNameChanging(ref string value);
        partial void OnUsrNameChanged();
        partial void OnVlkIdPositionChanging(ref string value);
        partial void OnVlkIdPositionChanged();
        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanged();
        partial void OnDepartmentChanging(ref string value);
        partial void OnDepartmentChanged();
        partial void OnRoleChanging(ref string value);
        partial void OnRoleChanged();
        partial void OnOkuStartDateChanging(ref DateTime? value);
        partial void OnOkuStartDateChanged();
        partial void OnOkuEndDateChanging(ref DateTime? value);
        partial void OnOkuEndDateChanged();
        partial void OnOkuDeletedChanging(ref bool value);
        partial void OnOkuDeletedChanged();
    }
}
