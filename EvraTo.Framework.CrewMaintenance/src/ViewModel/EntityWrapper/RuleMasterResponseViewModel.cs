/*
 * Wraps a `RuleMasterResponse` entity so a view can edit and validate one crew compliance rule.
 * Each entity property reads and writes straight through to the entity, marks the wrapper dirty
 * through `AddConditionalIsDirty` when the value differs, and always raises a change notification.
 * Changes to the validity type and the two sign-on/sign-off flags cascade through private
 * handlers: they recompute the shared UI flags in `SetCustomValidityFlag` and clear fields that no
 * longer apply. Display-only values, such as the period-with-unit strings, are derived once in
 * `OnInitialised`. That method also registers the per-property validation rules, which read the
 * same shared flags.
 */
using System;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    /// <summary>
    /// Two groups of properties sit side by side: entity properties that live on the wrapped
    /// `RuleMasterResponse`, and UI properties that live only in the private fields below.
    /// </summary>
    public class RuleMasterResponseViewModel : BaseEntityWrapper<RuleMasterResponse>
    {
        /// <summary>
        /// Backing fields for the UI-only properties; none of them are written to the entity.
        /// </summary>
        private int _serialNumber;
        /// <summary>
        /// Holds the value and unit joined with no separator, set only in `OnInitialised`.
        /// </summary>
        private string _gracePeriodWithUnit;
        private string _validityWithUnit;
        private string _postSignOffValidityWithUnit;
        /// <summary>
        /// Set only by `SetCustomValidityFlag`; later edits to `ValidThroughSignOff` alone do not
        /// recompute `_isSignOnValidDisable`.
        /// </summary>
        private bool _isCustomValidityReadonly;
        private bool _isValidityEventEnable;
        private bool _isSignOnValidDisable;
        private bool _isSystemCreatedRule;
        private DateTime? _updatedOnDate;
        /// <summary>
        /// A snapshot of `!Active` taken at initialisation; the `Active` setter does not update it.
        /// </summary>
        private bool _inActive;

        #region Entity Property

        /// <summary>
        /// Every entity property follows this pattern. With no entity, the setter does nothing and
        /// raises nothing. Otherwise it compares with `object.Equals`, writes and marks dirty only
        /// on a real change, then raises `PropertyChanged` even when the value was unchanged.
        /// </summary>
        public int Id
        {
            get => Entity != null ? Entity.Id : default(int);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Id);
                }
            }
        }

        public string RuleType
        {
            get => Entity != null ? Entity.RuleType : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RuleType, value))
                    {
                        Entity.RuleType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RuleType);
                }
            }
        }

        public string RuleShortCode
        {
            get => Entity != null ? Entity.RuleShortCode : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RuleShortCode, value))
                    {
                        Entity.RuleShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RuleShortCode);
                }
            }
        }

        public string RuleDescription
        {
            get => Entity != null ? Entity.RuleDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RuleDescription, value))
                    {
                        Entity.RuleDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RuleDescription);
                }
            }
        }

        /// <summary>
        /// `InActive` is not kept in step with this property after construction.
        /// </summary>
        public bool Active
        {
            get => Entity != null ? Entity.Active : default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Active, value))
                    {
                        Entity.Active = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Active);
                }
            }
        }

        /// <summary>
        /// `Equals` on boxed decimals compares numeric value, so assigning 1.00 over 1.0 is not
        /// treated as a change and does not mark the wrapper dirty.
        /// </summary>
        public decimal SortOrder
        {
            get => Entity != null ? Entity.SortOrder : default(decimal);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        /// <summary>
        /// `Equals` on boxed nullables treats null and null as equal, so clearing an already empty
        /// grace period marks nothing dirty. `GracePeriodWithUnit` is not recomputed when this
        /// changes.
        /// </summary>
        public int? GracePeriod
        {
            get => Entity != null ? Entity.GracePeriod : default(int?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GracePeriod, value))
                    {
                        Entity.GracePeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GracePeriod);
                }
            }
        }

        public string GracePeriodUnit
        {
            get => Entity != null ? Entity.GracePeriodUnit : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GracePeriodUnit, value))
                    {
                        Entity.GracePeriodUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GracePeriodUnit);
                }
            }
        }

        /// <summary>
        /// Cleared by `SetCustomValidityFlag` whenever the validity type is not the custom period
        /// and a positive value is present.
        /// </summary>
        public int? Validity
        {
            get => Entity != null ? Entity.Validity : default(int?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Validity, value))
                    {
                        Entity.Validity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Validity);
                }
            }
        }

        public string ValidityUnit
        {
            get => Entity != null ? Entity.ValidityUnit : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidityUnit, value))
                    {
                        Entity.ValidityUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValidityUnit);
                }
            }
        }

        public bool IsMandatory
        {
            get => Entity != null ? Entity.IsMandatory : default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMandatory, value))
                    {
                        Entity.IsMandatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMandatory);
                }
            }
        }

        public string EventTypeCode
        {
            get => Entity != null ? Entity.EventTypeCode : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventTypeCode, value))
                    {
                        Entity.EventTypeCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventTypeCode);
                }
            }
        }

        /// <summary>
        /// Changing the validity type is the main trigger for the cascade: the handler may clear
        /// `Validity`, `ValidityUnit` and the sign-on/sign-off flags.
        /// </summary>
        public string ValidityTypeCode
        {
            get => Entity != null ? Entity.ValidityTypeCode : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidityTypeCode, value))
                    {
                        Entity.ValidityTypeCode = value;
                        AddConditionalIsDirty();
                        // Runs after the dirty mark and before this property's own notification.
                        // Observers of `ValidityTypeCode` therefore see the cascaded field changes
                        // already applied.
                        OnValidityTypeCodeChanged();
                    }
                    RaisePropertyChanged(() => ValidityTypeCode);
                }
            }
        }

        public string Color
        {
            get => Entity != null ? Entity.Color : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Color, value))
                    {
                        Entity.Color = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Color);
                }
            }
        }

        public string ColorName
        {
            get => Entity != null ? Entity.ColorName : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ColorName, value))
                    {
                        Entity.ColorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ColorName);
                }
            }
        }

        public string CustomerId
        {
            get => Entity != null ? Entity.CustomerId : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerId, value))
                    {
                        Entity.CustomerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerId);
                }
            }
        }

        public string CreatedBy
        {
            get => Entity != null ? Entity.CreatedBy : default(string);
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

        public string CreatedByName
        {
            get => Entity != null ? Entity.CreatedByName : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByName, value))
                    {
                        Entity.CreatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedByName);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get => Entity != null ? Entity.CreatedOn : default(DateTime?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public string ModifiedBy
        {
            get => Entity != null ? Entity.ModifiedBy : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModifiedBy, value))
                    {
                        Entity.ModifiedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModifiedBy);
                }
            }
        }

        public string ModifiedByName
        {
            get => Entity != null ? Entity.ModifiedByName : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModifiedByName, value))
                    {
                        Entity.ModifiedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModifiedByName);
                }
            }
        }

        public DateTime? ModifiedOn
        {
            get => Entity != null ? Entity.ModifiedOn : default(DateTime?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModifiedOn, value))
                    {
                        Entity.ModifiedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModifiedOn);
                }
            }
        }

        /// <summary>
        /// Wiped by `OnValidAtSignOffChanged` whenever `ValidThroughSignOff` becomes false.
        /// </summary>
        public int? PostSignOffValidity
        {
            get => Entity != null ? Entity.PostSignOffValidity : default(int?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostSignOffValidity, value))
                    {
                        Entity.PostSignOffValidity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostSignOffValidity);
                }
            }
        }

        public string PostSignOffValidityUnit
        {
            get => Entity != null ? Entity.PostSignOffValidityUnit : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostSignOffValidityUnit, value))
                    {
                        Entity.PostSignOffValidityUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostSignOffValidityUnit);
                }
            }
        }

        public string EventTypeDescription
        {
            get => Entity != null ? Entity.EventTypeDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventTypeDescription, value))
                    {
                        Entity.EventTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventTypeDescription);
                }
            }
        }

        public string ValidityTypeDescription
        {
            get => Entity != null ? Entity.ValidityTypeDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidityTypeDescription, value))
                    {
                        Entity.ValidityTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValidityTypeDescription);
                }
            }
        }

        /// <summary>
        /// Can be set to true automatically by `OnValidityTypeCodeChanged`, or forced to false by
        /// `SetCustomValidityFlag` when events are disabled.
        /// </summary>
        public bool ValidAtSignOn
        {
            get => Entity != null ? Entity.ValidAtSignOn : default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidAtSignOn, value))
                    {
                        Entity.ValidAtSignOn = value;
                        AddConditionalIsDirty();
                        // Only fires on an actual change, so re-assigning the same value does not
                        // re-notify the partner flag.
                        OnValidAtSignOnChanged();
                    }
                    RaisePropertyChanged(() => ValidAtSignOn);
                }
            }
        }

        public bool ValidThroughSignOff
        {
            get => Entity != null ? Entity.ValidThroughSignOff : default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidThroughSignOff, value))
                    {
                        Entity.ValidThroughSignOff = value;
                        AddConditionalIsDirty();
                        // The handler reads the new value, so this must come after the entity is
                        // updated.
                        OnValidAtSignOffChanged();
                    }
                    RaisePropertyChanged(() => ValidThroughSignOff);
                }
            }
        }

        #endregion Entity Property

        #region ctor

        /// <summary>
        /// Wraps an existing entity with dirty marking on from the start.
        /// </summary>
        public RuleMasterResponseViewModel(RuleMasterResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true.
        /// The wrapper then registers validation and derives its display values.
        /// </summary>
        public RuleMasterResponseViewModel(RuleMasterResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public RuleMasterResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh empty `RuleMasterResponse`. In `OnInitialised`, all nullable periods are
        /// null and the validity type is blank, so the custom fields become read-only and events
        /// disabled.
        /// </summary>
        public RuleMasterResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RuleMasterResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not call the base with an entity or run `OnInitialised`. A wrapper built this way
        /// has no validation rules registered and no derived UI values set.
        /// </summary>
        public RuleMasterResponseViewModel()
        {
        }

        /// <summary>
        /// Registers validation before anything else. `SetCustomValidityFlag` may then change
        /// entity properties through their setters, and those changes run after the rules exist.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();

            // The lifted comparison makes null fail the check, so only positive periods produce
            // text. For example, a `GracePeriod` of 30 with unit "Days" gives "30Days", while 0 or
            // null leaves the field null. A null unit yields just "30", because string
            // concatenation treats null as empty.
            if (GracePeriod.HasValue && GracePeriod > 0)
                GracePeriodWithUnit = GracePeriod + GracePeriodUnit;

            if (Validity.HasValue && Validity > 0)
                ValidityWithUnit = Validity + ValidityUnit;

            if (PostSignOffValidity.HasValue && PostSignOffValidity > 0)
                PostSignOffValidityWithUnit = PostSignOffValidity + PostSignOffValidityUnit;

            // An ordinal, case-sensitive match; any other spelling or casing counts as not
            // system-created.
            IsSystemCreatedRule = RuleType == "SYSTEM";
            // Sets the read-only and enable flags from the loaded validity type, and may clear
            // stale validity or sign-on values on the entity.
            SetCustomValidityFlag();
            // Keeps only the calendar date; a null `ModifiedOn` stays null.
            UpdatedOnDate = ModifiedOn?.Date;
            InActive = !Active;
        }

        /// <summary>
        /// Reached only from the `ValidityTypeCode` setter after a real change.
        /// </summary>
        private void OnValidityTypeCodeChanged()
        {
            SetCustomValidityFlag();
            // Turning events on defaults `ValidAtSignOn` to true. This satisfies the "at least one
            // of sign on or sign off" rule without user action; it has no effect if the flag was
            // already true.
            if (IsValidityEventEnable)
            {
                ValidAtSignOn = true;
            }
            // Both flags are announced even when their values did not change, because their
            // validation results depend on `IsValidityEventEnable`, which may just have flipped.
            RaisePropertyChanged(() => ValidAtSignOn);
            RaisePropertyChanged(() => ValidThroughSignOff);
        }

        /// <summary>
        /// The two flags share one "at least one selected" rule, so a change to sign-on is also
        /// announced for sign-off to refresh its result.
        /// </summary>
        private void OnValidAtSignOnChanged()
        {
            RaisePropertyChanged(() => ValidThroughSignOff);
        }

        /// <summary>
        /// Unticking sign-off clears the post-sign-off period and unit through their setters, so
        /// the wrapper is marked dirty for those too. Ticking it leaves them untouched.
        /// </summary>
        private void OnValidAtSignOffChanged()
        {
            if (!ValidThroughSignOff)
            {
                PostSignOffValidity = default(int?);
                PostSignOffValidityUnit = default(string);
            }
            // Announces the partner flag so its shared "at least one" rule is re-evaluated.
            RaisePropertyChanged(() => ValidAtSignOn);
        }

        #endregion ctor

        #region UI Property

        /// <summary>
        /// `SerialNumber` is never assigned inside this class; it is only stored for the view.
        /// </summary>
        public int SerialNumber
        {
            get => _serialNumber;
            set => Set(() => SerialNumber, ref _serialNumber, value);
        }

        public string GracePeriodWithUnit
        {
            get => _gracePeriodWithUnit;
            set => Set(() => GracePeriodWithUnit, ref _gracePeriodWithUnit, value);
        }

        public string ValidityWithUnit
        {
            get => _validityWithUnit;
            set => Set(() => ValidityWithUnit, ref _validityWithUnit, value);
        }

        public string PostSignOffValidityWithUnit
        {
            get => _postSignOffValidityWithUnit;
            set => Set(() => PostSignOffValidityWithUnit, ref _postSignOffValidityWithUnit, value);
        }

        public bool IsCustomValidityReadonly
        {
            get => _isCustomValidityReadonly;
            set => Set(() => IsCustomValidityReadonly, ref _isCustomValidityReadonly, value);
        }

        public bool IsValidityEventEnable
        {
            get => _isValidityEventEnable;
            set => Set(() => IsValidityEventEnable, ref _isValidityEventEnable, value);
        }

        public bool IsSignOnValidDisable
        {
            get => _isSignOnValidDisable;
            set => Set(() => IsSignOnValidDisable, ref _isSignOnValidDisable, value);
        }

        public bool IsSystemCreatedRule
        {
            get => _isSystemCreatedRule;
            set => Set(() => IsSystemCreatedRule, ref _isSystemCreatedRule, value);
        }

        public DateTime? UpdatedOnDate
        {
            get => _updatedOnDate;
            set => Set(() => UpdatedOnDate, ref _updatedOnDate, value);
        }

        public bool InActive
        {
            get => _inActive;
            set => Set(() => InActive, ref _inActive, value);
        }

        /// <summary>
        /// Runs at initialisation and after each validity type change. The three flags are
        /// recomputed first, then entity values the new type does not allow are cleared.
        /// </summary>
        private void SetCustomValidityFlag()
        {
            // A blank code, or any code other than the custom-period key, makes the custom
            // validity fields read-only.
            IsCustomValidityReadonly = string.IsNullOrWhiteSpace(ValidityTypeCode) ||
                                       ValidityTypeCode != EnumMetadataExtensions.GetCachedKey(Start.Data.Enumerations.ValidityType.CustomPeriod);
            // Events are enabled only for a non-blank code that is not the no-expiry key. A blank
            // code therefore disables events and also makes the custom fields read-only.
            IsValidityEventEnable = !string.IsNullOrWhiteSpace(ValidityTypeCode) &&
                                    ValidityTypeCode != EnumMetadataExtensions.GetCachedKey(Start.Data.Enumerations.ValidityType.NoExpiry);
            // Computed before the clearing below, so it reflects the value of
            // `ValidThroughSignOff` from before this call.
            IsSignOnValidDisable = !IsValidityEventEnable || ValidThroughSignOff;
            // `Validity > 0` is false for null, so clearing happens only when a positive period or
            // a non-blank unit is actually present. Going through the setters marks the wrapper
            // dirty.
            if (IsCustomValidityReadonly && (Validity > 0 || !string.IsNullOrWhiteSpace(ValidityUnit)))
            {
                Validity = default(int?);
                ValidityUnit = null;
            }
            // Clearing through the setters runs their handlers. Setting `ValidThroughSignOff` to
            // false from true triggers `OnValidAtSignOffChanged`, which also wipes the
            // post-sign-off period and unit.
            if (!IsValidityEventEnable && (ValidAtSignOn || ValidThroughSignOff))
            {
                ValidAtSignOn = false;
                ValidThroughSignOff = false;
            }
        }

        /// <summary>
        /// Each rule pairs a property with a function returning an error message, or `string.Empty`
        /// when the condition holds. The rules read current values each time they run.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => RuleShortCode, () =>
                string.IsNullOrWhiteSpace(RuleShortCode) ? "Rule short code cannot be blank." : string.Empty);

            AddPropertyValidation(() => RuleDescription, () =>
                string.IsNullOrWhiteSpace(RuleDescription) ? "Rule description cannot be blank." : string.Empty);

            AddPropertyValidation(() => EventTypeCode, () =>
                string.IsNullOrWhiteSpace(EventTypeCode) ? "Event type code cannot be blank or zero." : string.Empty);

            AddPropertyValidation(() => ValidityTypeCode, () =>
                string.IsNullOrWhiteSpace(ValidityTypeCode) ? "Validity type code cannot be blank or zero." : string.Empty);

            // This rule and the next use the same condition on both flags: with events enabled and
            // neither flag ticked, both properties report the same message.
            AddPropertyValidation(() => ValidAtSignOn, () =>
                IsValidityEventEnable && !ValidAtSignOn && !ValidThroughSignOff ? "Select at least one of Valid at Sign On or Valid at Sign Off." : string.Empty);

            AddPropertyValidation(() => ValidThroughSignOff, () =>
                IsValidityEventEnable && !ValidAtSignOn && !ValidThroughSignOff ? "Select at least one of Valid at Sign On or Valid at Sign Off." : string.Empty);

            // Applies only while `ValidThroughSignOff` is ticked. A unit without a positive period
            // flags the period: for example, unit "Days" with period 0 or null gives the error
            // here.
            AddPropertyValidation(() => PostSignOffValidity, () =>
                ValidThroughSignOff && !string.IsNullOrWhiteSpace(PostSignOffValidityUnit) &&
                (!PostSignOffValidity.HasValue || PostSignOffValidity.Value == 0) ? "Post sign off validity cannot be blank or zero." : string.Empty);

            // The mirror case: a positive period with a blank unit flags the unit. A null period
            // and a blank unit together raise neither error.
            AddPropertyValidation(() => PostSignOffValidityUnit, () =>
                ValidThroughSignOff && PostSignOffValidity.HasValue && PostSignOffValidity.Value > 0 &&
                string.IsNullOrWhiteSpace(PostSignOffValidityUnit) ? "Period unit cannot be blank." : string.Empty);

            // A unit entered with a null or zero grace period is an error. With no unit and no
            // period, the grace period is optional and passes.
            AddPropertyValidation(() => GracePeriod, () =>
                !string.IsNullOrWhiteSpace(GracePeriodUnit) && (!GracePeriod.HasValue || GracePeriod.Value == 0) ? "Grace period cannot be blank or zero." : string.Empty);

            // A positive grace period needs a unit. For example, 30 with a blank unit reports
            // "Period unit cannot be blank."
            AddPropertyValidation(() => GracePeriodUnit, () =>
                GracePeriod.HasValue && GracePeriod.Value > 0 && string.IsNullOrWhiteSpace(GracePeriodUnit) ? "Period unit cannot be blank." : string.Empty);

            // Enforced only for the custom-period type, the same case in which
            // `IsCustomValidityReadonly` is false. Null, zero and negative values all fail.
            AddPropertyValidation(() => Validity, () =>
                !string.IsNullOrWhiteSpace(ValidityTypeCode) &&
                ValidityTypeCode == EnumMetadataExtensions.GetCachedKey(Start.Data.Enumerations.ValidityType.CustomPeriod) &&
                (!Validity.HasValue || Validity.Value <= 0) ? "Validity period cannot be blank." : string.Empty);

            // With the custom-period type and a positive validity, the unit must be non-blank. A
            // missing period is reported by the rule above instead.
            AddPropertyValidation(() => ValidityUnit, () =>
                !string.IsNullOrWhiteSpace(ValidityTypeCode) &&
                ValidityTypeCode == EnumMetadataExtensions.GetCachedKey(Start.Data.Enumerations.ValidityType.CustomPeriod) &&
                Validity.HasValue && Validity.Value > 0 &&
                string.IsNullOrWhiteSpace(ValidityUnit) ? "Period unit cannot be blank." : string.Empty);
        }

        #endregion UI Property
    }
}
