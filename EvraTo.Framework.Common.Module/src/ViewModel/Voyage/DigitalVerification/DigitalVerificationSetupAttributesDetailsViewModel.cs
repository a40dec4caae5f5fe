/*
 * Wraps one vessel setup attribute row for editing. Each entity property passes through to the
 * wrapped entity. Its setter runs an optional Changing hook, writes the value and marks the row
 * dirty only on a real change, then raises change notification even when nothing changed. The
 * owning view model supplies two callbacks: a refresh callback, and one that receives the row's
 * VlkID whenever ValueBit flips. The owner also sets IsMaxDayallowcheck from outside. Flipping
 * ValueBit or that flag can flip IsDeleted on rows carrying the relevant id. Validation of
 * ValueDate and ValueInt depends on the date-mandatory flag and the max-day flag.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationSetupAttributesDetailsViewModel : BaseEntityWrapper<DigitalVerificationSetupAttributesDetails>
    {
        #region Entity Properties

        /// <summary>
        /// Every entity setter shares one pattern: the Changing hook may replace the value by ref,
        /// the entity and dirty state change only when Equals reports a difference, and the
        /// notification at the end fires regardless. With no entity the setter does nothing at all.
        /// </summary>
        public string VseID
        {
            get { return Entity != null ? Entity.VseID : null; }
            set
            {
                if (Entity != null)
                {
                    OnVseIDChanging(ref value);

                    if (!Equals(Entity.VseID, value))
                    {
                        Entity.VseID = value;
                        AddConditionalIsDirty();

                        OnVseIDChanged();
                    }

                    RaisePropertyChanged(() => VseID);
                }
            }
        }

        public string VesID
        {
            get { return Entity != null ? Entity.VesID : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesIDChanging(ref value);

                    if (!Equals(Entity.VesID, value))
                    {
                        Entity.VesID = value;
                        AddConditionalIsDirty();

                        OnVesIDChanged();
                    }

                    RaisePropertyChanged(() => VesID);
                }
            }
        }

        public string VlkID
        {
            get { return Entity != null ? Entity.VlkID : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIDChanging(ref value);

                    if (!Equals(Entity.VlkID, value))
                    {
                        Entity.VlkID = value;
                        AddConditionalIsDirty();

                        OnVlkIDChanged();
                    }

                    RaisePropertyChanged(() => VlkID);
                }
            }
        }

        /// <summary>
        /// ValueBit is the row's on/off switch. Its change step is OnValueBitChanged, which runs
        /// after the new value is already on the entity, so the owner's callback reads the updated
        /// value.
        /// </summary>
        public bool ValueBit
        {
            get { return Entity != null ? Entity.ValueBit : false; }
            set
            {
                if (Entity != null)
                {
                    OnValueBitChanging(ref value);

                    if (!Equals(Entity.ValueBit, value))
                    {
                        Entity.ValueBit = value;
                        AddConditionalIsDirty();

                        // Runs only on an actual change, so assigning the same value again neither
                        // reaches the owner's callback nor touches IsDeleted.
                        OnValueBitChanged();
                    }

                    RaisePropertyChanged(() => ValueBit);
                }
            }
        }

        public int? ValueInt
        {
            get { return Entity != null ? Entity.ValueInt : 0; }
            set
            {
                if (Entity != null)
                {
                    OnValueIntChanging(ref value);

                    if (!Equals(Entity.ValueInt, value))
                    {
                        Entity.ValueInt = value;
                        AddConditionalIsDirty();

                        OnValueIntChanged();
                    }

                    RaisePropertyChanged(() => ValueInt);
                }
            }
        }

        public DateTime? ValueDate
        {
            get { return Entity != null ? Entity.ValueDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    OnValueDateChanging(ref value);

                    if (!Equals(Entity.ValueDate, value))
                    {
                        Entity.ValueDate = value;
                        AddConditionalIsDirty();

                        OnValueDateChanged();
                    }

                    RaisePropertyChanged(() => ValueDate);
                }
            }
        }

        public string ActivatedByUserid
        {
            get { return Entity != null ? Entity.ActivatedByUserid : null; }
            set
            {
                if (Entity != null)
                {
                    OnActivatedByUseridChanging(ref value);

                    if (!Equals(Entity.ActivatedByUserid, value))
                    {
                        Entity.ActivatedByUserid = value;
                        AddConditionalIsDirty();

                        OnActivatedByUseridChanged();
                    }

                    RaisePropertyChanged(() => ActivatedByUserid);
                }
            }
        }

        public string ActivatedByUserName
        {
            get { return Entity != null ? Entity.ActivatedByUserName : null; }
            set
            {
                if (Entity != null)
                {
                    OnActivatedByUserNameChanging(ref value);

                    if (!Equals(Entity.ActivatedByUserName, value))
                    {
                        Entity.ActivatedByUserName = value;
                        AddConditionalIsDirty();

                        OnActivatedByUserNameChanged();
                    }

                    RaisePropertyChanged(() => ActivatedByUserName);
                }
            }
        }

        public DateTime? ActivatedOn
        {
            get { return Entity != null ? Entity.ActivatedOn : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    OnActivatedOnChanging(ref value);

                    if (!Equals(Entity.ActivatedOn, value))
                    {
                        Entity.ActivatedOn = value;
                        AddConditionalIsDirty();

                        OnActivatedOnChanged();
                    }

                    RaisePropertyChanged(() => ActivatedOn);
                }
            }
        }

        /// <summary>
        /// Besides direct edits, IsDeleted is also driven by OnValueBitChanged and by the
        /// IsMaxDayallowcheck setter.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);

                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();

                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Screen-only flag, not stored on the entity; while it is true, ValueInt becomes mandatory
        /// and limited to at most 2.
        /// </summary>
        private bool _isMaxDayallowcheck;
        public bool IsMaxDayallowcheck
        {
            get
            {
                return _isMaxDayallowcheck;
            }
            set
            {
                Set(() => IsMaxDayallowcheck, ref _isMaxDayallowcheck, value);

                // Only a row with a VseID is toggled here: turning the check on keeps the row
                // (IsDeleted false), turning it off marks it deleted. A row without a VseID keeps
                // whatever IsDeleted it had.
                if (_isMaxDayallowcheck && !string.IsNullOrWhiteSpace(Entity.VseID))
                {
                    IsDeleted = false;
                }

                if (!_isMaxDayallowcheck && !string.IsNullOrWhiteSpace(Entity.VseID))
                {
                    IsDeleted = true;
                }
            }
        }
        /// <summary>
        /// Set to true by OnInitialised when the wrapped entity already carried a ValueDate on
        /// load.
        /// </summary>
        private bool _isVerifiedDateNew;
        public bool IsVerifiedDateAlredyExist
        {
            get
            {
                return _isVerifiedDateNew;
            }
            set
            {
                Set(() => IsVerifiedDateAlredyExist, ref _isVerifiedDateNew, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity with dirty tracking started, then stores the owner's callbacks.
        /// The validation rules are registered before this body runs, which works because they read
        /// _isDateMandatory only when they are evaluated.
        /// </summary>
        public DigitalVerificationSetupAttributesDetailsViewModel(DigitalVerificationSetupAttributesDetails entity,
                                                                  INavigationContext context,
                                                                  Action raiseCommandChange,
                                                                  Action<string> onBitValueChanged,
                                                                  bool IsDateMandatory = false)
            : this(entity, context, isStartMarkingDirty: true)
        {
            SetAdditionalData(raiseCommandChange, IsDateMandatory, onBitValueChanged);
        }

        /// <summary>
        /// Builds a blank row for the given vessel and attribute key; the parent view model creates
        /// each of its attribute rows this way.
        /// </summary>
        public DigitalVerificationSetupAttributesDetailsViewModel(INavigationContext context,
                                                                  Action raiseCommandChange,
                                                                  Action<string> onBitValueChanged,
                                                                  string VesselId,
                                                                  string VlkId,
                                                                  bool IsDateMandatory = false)
            : this(context, true)
        {
            // The ids are written straight to the entity, so the setter's dirty marking and
            // Changing/Changed hooks are skipped. The two notifications below are raised by hand
            // so bindings still see the values.
            Entity.VesID = VesselId;
            Entity.VlkID = VlkId;

            RaisePropertyChanged(() => VesID);
            RaisePropertyChanged(() => VlkID);

            SetAdditionalData(raiseCommandChange, IsDateMandatory, onBitValueChanged);
        }
        /// <summary>
        /// Callers using this constructor directly get no callbacks and a non-mandatory date, since
        /// SetAdditionalData never runs; the null checks before each callback cover that case.
        /// </summary>
        public DigitalVerificationSetupAttributesDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DigitalVerificationSetupAttributesDetails(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Existing-entity path: isNew is false and OnCreated is not run, only OnInitialised.
        /// </summary>
        public DigitalVerificationSetupAttributesDetailsViewModel(DigitalVerificationSetupAttributesDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Any of the callbacks may be null; each place that invokes one checks for null first.
        /// </summary>
        private void SetAdditionalData(Action raiseCommandChange, bool IsDateMandatory, Action<string> onBitValueChanged)
        {
            _isDateMandatory = IsDateMandatory;
            _raiseCommandChange = raiseCommandChange;
            _onBitValueChanged = onBitValueChanged;
        }
        /// <summary>
        /// When true, a switched-on row must carry a ValueDate; the parent passes true only for the
        /// verification start-date row.
        /// </summary>
        private bool _isDateMandatory;
        private System.Action _raiseCommandChange;
        private System.Action<string> _onBitValueChanged;
        #region Methods
        /// <summary>
        /// The rules are closures, so they read ValueBit, _isDateMandatory and _isMaxDayallowcheck
        /// at validation time, not at registration.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => ValueDate, () =>
            {
                // Example: date mandatory, ValueBit true and ValueDate null give the start-date
                // error; with ValueBit false the same null date passes.
                if (_isDateMandatory && ValueBit)
                {
                    if (!ValueDate.HasValue)
                    {
                        return "Event start date is mandatory.";
                    }
                }

                return null;
            });
            AddPropertyValidation(() => ValueInt, () =>
            {
                if (_isMaxDayallowcheck && !ValueInt.HasValue)
                {
                    return "Max event day is mandatory.";
                }
                // Example with the max-day check on: null fails as mandatory, 3 fails the limit, 2
                // passes. With the check off, any value passes.
                if (_isMaxDayallowcheck && ValueInt.HasValue && ValueInt.GetValueOrDefault() > 2)
                {
                    return "Max allow day not greater than 2 days.";
                }
                return null;
            });
        }

        /// <summary>
        /// Every constructor reaches this exactly once, through one of the two base-calling
        /// constructors, so each instance registers its rules once.
        /// </summary>
        private void OnInitialised()
        {
            AddValidationRules();


            // Records that the entity arrived with a date, before any edit can change ValueDate.
            if (Entity.ValueDate.HasValue)
            {
                IsVerifiedDateAlredyExist = true;
            }

        }

        /// <summary>
        /// Called from the ValueBit setter only when the value changed. For a row with a VesID,
        /// switching on clears IsDeleted and switching off sets it; a row without one is left
        /// alone.
        /// </summary>
        private void OnValueBitChanged()
        {
            if (Entity.ValueBit && !string.IsNullOrWhiteSpace(Entity.VesID))
            {
                IsDeleted = false;
            }
            else if (!string.IsNullOrWhiteSpace(Entity.VesID))
            {
                IsDeleted = true;
            }

            // The owner receives the attribute key so it can apply cross-row rules. Its handler
            // may set ValueBit on other rows, which re-enters this method on those rows.
            if (_onBitValueChanged != null)
            {
                _onBitValueChanged(VlkID);
            }
        }
        /// <summary>
        /// Hands command refresh to the owner's callback whenever the base class asks for it.
        /// </summary>
        protected override void RaiseCommandChanges()
        {

            if (_raiseCommandChange != null)
            {
                _raiseCommandChange();
            }

        }

        #endregion
        /// <summary>
        /// Optional hooks used by the setters; a Changing hook may rewrite the incoming value by
        /// ref before it is compared. ValueBit has only a Changing hook because its change step is
        /// the private OnValueBitChanged above.
        /// </summary>
        partial void OnVseIDChanging(ref string value);
        partial void OnVseIDChanged();
        partial void OnVesIDChanging(ref string value);
        partial void OnVesIDChanged();
        partial void OnVlkIDChanging(ref string value);
        partial void OnVlkIDChanged();
        partial void OnValueBitChanging(ref bool value);
        partial void OnValueIntChanging(ref int? value);
        partial void OnValueIntChanged();
        partial void OnValueDateChanging(ref DateTime? value);
        partial void OnValueDateChanged();
        partial void OnActivatedByUseridChanging(ref string value);
        partial void OnActivatedByUseridChanged();
        partial void OnActivatedByUserNameChanging(ref string value);
        partial void OnActivatedByUserNameChanged();
        partial void OnActivatedOnChanging(ref DateTime? value);
        partial void OnActivatedOnChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
    }
}
