/*
 * Wraps a DigitalVerificationDetailResponse entity for data binding and adds a within/outside
 * range choice, a comment-required flag and a rule on Remarks. Most properties pass straight
 * through to the entity: each write runs a rewritable Changing hook, marks the wrapper dirty and
 * runs a Changed hook only on a real change, and raises a change notification. Both constructors
 * call OnCreated and then OnInitialised. OnInitialised reads the loaded entity to set the range
 * flags, the estimate and visibility flags and the comment requirement, then registers the Remarks
 * validation. Later, flipping either range flag writes the matching status key back into the
 * entity, invokes the OnRangeSelected callback, updates IsCommentRequired and revalidates.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationDetailResponseViewModel : BaseEntityWrapper<DigitalVerificationDetailResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public DigitalVerificationDetailResponseViewModel(DigitalVerificationDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public DigitalVerificationDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and lets the caller choose whether dirty marking starts at
        /// once. It differs from the new-entity constructor only in the entity passed and in its
        /// third base argument, false here and true there. OnCreated runs before OnInitialised, and
        /// OnInitialised must run after the entity is attached because every flag it derives is
        /// read from it.
        /// </summary>
        public DigitalVerificationDetailResponseViewModel(DigitalVerificationDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows the same steps. With no Entity, the getter
        /// returns null (or false for the Boolean ones) and the setter does nothing at all, not
        /// even raising a notification. With an Entity, the new value is compared with the stored
        /// one, and dirty marking and the Changed hook run only when they differ. A notification is
        /// raised on every set, changed or not.
        /// </summary>
        public String PlkIdAttribute
        {
            get => Entity?.PlkIdAttribute;
            set
            {
                if (Entity != null)
                {
                    // The hook takes value by ref, so it may rewrite the incoming value before the
                    // comparison and the store below. When no part of the class implements the
                    // hook, the call does nothing and value is left as given.
                    OnPlkIdAttributeChanging(ref value);
                    if (!Equals(Entity.PlkIdAttribute, value))
                    {
                        Entity.PlkIdAttribute = value;
                        AddConditionalIsDirty();
                        OnPlkIdAttributeChanged();
                    }
                    // This is raised even when the value is unchanged, so bound views refresh and
                    // pick up any rewrite the hook made.
                    RaisePropertyChanged(() => PlkIdAttribute);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this once to decide IsAttributeVisible. Changing it later does not
        /// update that flag.
        /// </summary>
        public String ActualValue
        {
            get => Entity?.ActualValue;
            set
            {
                if (Entity != null)
                {
                    OnActualValueChanging(ref value);
                    if (!Equals(Entity.ActualValue, value))
                    {
                        Entity.ActualValue = value;
                        AddConditionalIsDirty();
                        OnActualValueChanged();
                    }
                    RaisePropertyChanged(() => ActualValue);
                }
            }
        }

        /// <summary>
        /// When this and EstValueMax are both non-blank at initialisation, IsRangeEstimate becomes
        /// true. Later edits to either value do not recompute it.
        /// </summary>
        public String EstValueMin
        {
            get => Entity?.EstValueMin;
            set
            {
                if (Entity != null)
                {
                    OnEstValueMinChanging(ref value);
                    if (!Equals(Entity.EstValueMin, value))
                    {
                        Entity.EstValueMin = value;
                        AddConditionalIsDirty();
                        OnEstValueMinChanged();
                    }
                    RaisePropertyChanged(() => EstValueMin);
                }
            }
        }

        public String EstValueMax
        {
            get => Entity?.EstValueMax;
            set
            {
                if (Entity != null)
                {
                    OnEstValueMaxChanging(ref value);
                    if (!Equals(Entity.EstValueMax, value))
                    {
                        Entity.EstValueMax = value;
                        AddConditionalIsDirty();
                        OnEstValueMaxChanged();
                    }
                    RaisePropertyChanged(() => EstValueMax);
                }
            }
        }

        public String AdditionalDetail
        {
            get => Entity?.AdditionalDetail;
            set
            {
                if (Entity != null)
                {
                    OnAdditionalDetailChanging(ref value);
                    if (!Equals(Entity.AdditionalDetail, value))
                    {
                        Entity.AdditionalDetail = value;
                        AddConditionalIsDirty();
                        OnAdditionalDetailChanged();
                    }
                    RaisePropertyChanged(() => AdditionalDetail);
                }
            }
        }

        public String AttributeParams
        {
            get => Entity?.AttributeParams;
            set
            {
                if (Entity != null)
                {
                    OnAttributeParamsChanging(ref value);
                    if (!Equals(Entity.AttributeParams, value))
                    {
                        Entity.AttributeParams = value;
                        AddConditionalIsDirty();
                        OnAttributeParamsChanged();
                    }
                    RaisePropertyChanged(() => AttributeParams);
                }
            }
        }

        /// <summary>
        /// SetPlkIdAttributeStatus writes this from the range flags. OnInitialised reads it back to
        /// set those flags. Assigning it directly after construction leaves IsWithinRange and
        /// IsOutsideRange as they were.
        /// </summary>
        public String PlkIdAttributeStatus
        {
            get => Entity?.PlkIdAttributeStatus;
            set
            {
                if (Entity != null)
                {
                    OnPlkIdAttributeStatusChanging(ref value);
                    if (!Equals(Entity.PlkIdAttributeStatus, value))
                    {
                        Entity.PlkIdAttributeStatus = value;
                        AddConditionalIsDirty();
                        OnPlkIdAttributeStatusChanged();
                    }
                    RaisePropertyChanged(() => PlkIdAttributeStatus);
                }
            }
        }

        public String Header
        {
            get => Entity?.Header;
            set
            {
                if (Entity != null)
                {
                    OnHeaderChanging(ref value);
                    if (!Equals(Entity.Header, value))
                    {
                        Entity.Header = value;
                        AddConditionalIsDirty();
                        OnHeaderChanged();
                    }
                    RaisePropertyChanged(() => Header);
                }
            }
        }

        public String EstLabel
        {
            get => Entity?.EstLabel;
            set
            {
                if (Entity != null)
                {
                    OnEstLabelChanging(ref value);
                    if (!Equals(Entity.EstLabel, value))
                    {
                        Entity.EstLabel = value;
                        AddConditionalIsDirty();
                        OnEstLabelChanged();
                    }
                    RaisePropertyChanged(() => EstLabel);
                }
            }
        }

        public String Unit
        {
            get => Entity?.Unit;
            set
            {
                if (Entity != null)
                {
                    OnUnitChanging(ref value);
                    if (!Equals(Entity.Unit, value))
                    {
                        Entity.Unit = value;
                        AddConditionalIsDirty();
                        OnUnitChanged();
                    }
                    RaisePropertyChanged(() => Unit);
                }
            }
        }

        public String AdditionalDetailLabel
        {
            get => Entity?.AdditionalDetailLabel;
            set
            {
                if (Entity != null)
                {
                    OnAdditionalDetailLabelChanging(ref value);
                    if (!Equals(Entity.AdditionalDetailLabel, value))
                    {
                        Entity.AdditionalDetailLabel = value;
                        AddConditionalIsDirty();
                        OnAdditionalDetailLabelChanged();
                    }
                    RaisePropertyChanged(() => AdditionalDetailLabel);
                }
            }
        }

        /// <summary>
        /// SetCommentRequired compares this display text with the exact, case-sensitive literal
        /// "Outside Range", separately from the key-based range flags.
        /// </summary>
        public String AttributeStatusName
        {
            get => Entity?.AttributeStatusName;
            set
            {
                if (Entity != null)
                {
                    OnAttributeStatusNameChanging(ref value);
                    if (!Equals(Entity.AttributeStatusName, value))
                    {
                        Entity.AttributeStatusName = value;
                        AddConditionalIsDirty();
                        OnAttributeStatusNameChanged();
                    }
                    RaisePropertyChanged(() => AttributeStatusName);
                }
            }
        }

        public String AttributeStatusColor
        {
            get => Entity?.AttributeStatusColor;
            set
            {
                if (Entity != null)
                {
                    OnAttributeStatusColorChanging(ref value);
                    if (!Equals(Entity.AttributeStatusColor, value))
                    {
                        Entity.AttributeStatusColor = value;
                        AddConditionalIsDirty();
                        OnAttributeStatusColorChanged();
                    }
                    RaisePropertyChanged(() => AttributeStatusColor);
                }
            }
        }

        /// <summary>
        /// The rule registered in CreateValidations reports an error when this is blank and a
        /// comment is required on a visible attribute.
        /// </summary>
        public String Remarks
        {
            get => Entity?.Remarks;
            set
            {
                if (Entity != null)
                {
                    OnRemarksChanging(ref value);
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                        OnRemarksChanged();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no entity. SetCommentRequired only looks at
        /// AttributeStatusName when this and IsAttributeVisible are both true.
        /// </summary>
        public Boolean IsAttributeStatusCalculated
        {
            get => Entity?.IsAttributeStatusCalculated ?? default;
            set
            {
                if (Entity != null)
                {
                    OnIsAttributeStatusCalculatedChanging(ref value);
                    if (!Equals(Entity.IsAttributeStatusCalculated, value))
                    {
                        Entity.IsAttributeStatusCalculated = value;
                        AddConditionalIsDirty();
                        OnIsAttributeStatusCalculatedChanged();
                    }
                    RaisePropertyChanged(() => IsAttributeStatusCalculated);
                }
            }
        }

        public Boolean IsSynopsisRequired
        {
            get => Entity?.IsSynopsisRequired ?? default;
            set
            {
                if (Entity != null)
                {
                    OnIsSynopsisRequiredChanging(ref value);
                    if (!Equals(Entity.IsSynopsisRequired, value))
                    {
                        Entity.IsSynopsisRequired = value;
                        AddConditionalIsDirty();
                        OnIsSynopsisRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsSynopsisRequired);
                }
            }
        }

        public Boolean IsDeck
        {
            get => Entity?.IsDeck ?? default;
            set
            {
                if (Entity != null)
                {
                    OnIsDeckChanging(ref value);
                    if (!Equals(Entity.IsDeck, value))
                    {
                        Entity.IsDeck = value;
                        AddConditionalIsDirty();
                        OnIsDeckChanged();
                    }
                    RaisePropertyChanged(() => IsDeck);
                }
            }
        }

        public Boolean IsEngine
        {
            get => Entity?.IsEngine ?? default;
            set
            {
                if (Entity != null)
                {
                    OnIsEngineChanging(ref value);
                    if (!Equals(Entity.IsEngine, value))
                    {
                        Entity.IsEngine = value;
                        AddConditionalIsDirty();
                        OnIsEngineChanged();
                    }
                    RaisePropertyChanged(() => IsEngine);
                }
            }
        }

        public String Info
        {
            get => Entity?.Info;
            set
            {
                if (Entity != null)
                {
                    OnInfoChanging(ref value);
                    if (!Equals(Entity.Info, value))
                    {
                        Entity.Info = value;
                        AddConditionalIsDirty();
                        OnInfoChanged();
                    }
                    RaisePropertyChanged(() => Info);
                }
            }
        }

        public String DvaId
        {
            get => Entity?.DvaId;
            set
            {
                if (Entity != null)
                {
                    OnDvaIdChanging(ref value);
                    if (!Equals(Entity.DvaId, value))
                    {
                        Entity.DvaId = value;
                        AddConditionalIsDirty();
                        OnDvaIdChanged();
                    }
                    RaisePropertyChanged(() => DvaId);
                }
            }
        }

        public String RunningHoursNote
        {
            get => Entity?.RunningHoursNote;
            set
            {
                if (Entity != null)
                {
                    OnRunningHoursNoteChanging(ref value);
                    if (!Equals(Entity.RunningHoursNote, value))
                    {
                        Entity.RunningHoursNote = value;
                        AddConditionalIsDirty();
                        OnRunningHoursNoteChanged();
                    }
                    RaisePropertyChanged(() => RunningHoursNote);
                }
            }
        }

        public String MERunningHours
        {
            get => Entity?.MERunningHours;
            set
            {
                if (Entity != null)
                {
                    OnMERunningHoursChanging(ref value);
                    if (!Equals(Entity.MERunningHours, value))
                    {
                        Entity.MERunningHours = value;
                        AddConditionalIsDirty();
                        OnMERunningHoursChanged();
                    }
                    RaisePropertyChanged(() => MERunningHours);
                }
            }
        }

        private String _radioButtongGroupName;
        /// <summary>
        /// View-only state kept in this wrapper. It is not stored in the entity and never marks the
        /// wrapper dirty.
        /// </summary>
        public String RadioButtonGroupName
        {
            get { return _radioButtongGroupName; }
            set { Set(() => RadioButtonGroupName, ref _radioButtongGroupName, value); }
        }

        private Boolean _isWithinRange;
        /// <summary>
        /// The two range flags are kept as complements after any change through either setter.
        /// Setting the same value again does nothing, because Set returns false and the whole block
        /// is skipped.
        /// </summary>
        public Boolean IsWithinRange
        {
            get { return _isWithinRange; }
            set
            {
                if (Set(() => IsWithinRange, ref _isWithinRange, value))
                {
                    // Writing the other flag's field directly, instead of going through its
                    // setter, avoids a loop in which each setter calls the other and repeats the
                    // status write and the callback. Its notification is raised by hand to make up
                    // for that.
                    _isOutsideRange = !value;
                    RaisePropertyChanged(() => IsOutsideRange);

                    // The status must be written before RaiseOnRangeSelected so that the callback
                    // and the validation see the entity already updated. For example, choosing
                    // within range stores the WithinRange key, clears IsCommentRequired and
                    // revalidates Remarks.
                    SetPlkIdAttributeStatus();
                    RaiseOnRangeSelected();
                }
            }
        }

        private Boolean _isOutsideRange;
        /// <summary>
        /// Mirror of IsWithinRange. For example, setting this to true makes IsWithinRange false,
        /// stores the OutsideRange key through the PlkIdAttributeStatus setter (marking the wrapper
        /// dirty if the key changed), makes IsCommentRequired true and revalidates, so a blank
        /// Remarks on a visible attribute then reports an error.
        /// </summary>
        public Boolean IsOutsideRange
        {
            get { return _isOutsideRange; }
            set
            {
                if (Set(() => IsOutsideRange, ref _isOutsideRange, value))
                {
                    _isWithinRange = !value;
                    RaisePropertyChanged(() => IsWithinRange);

                    SetPlkIdAttributeStatus();
                    RaiseOnRangeSelected();
                }
            }
        }

        private Boolean _isCommentRequired;
        /// <summary>
        /// RaiseOnRangeSelected and SetCommentRequired assign this. The Remarks rule reads it,
        /// together with IsAttributeVisible.
        /// </summary>
        public Boolean IsCommentRequired
        {
            get { return _isCommentRequired; }
            set { Set(() => IsCommentRequired, ref _isCommentRequired, value); }
        }

        private Boolean _isRangeEstimate;
        /// <summary>
        /// Set only in OnInitialised: true when both estimate bounds hold non-blank text.
        /// </summary>
        public Boolean IsRangeEstimate
        {
            get { return _isRangeEstimate; }
            set { Set(() => IsRangeEstimate, ref _isRangeEstimate, value); }
        }

        private Boolean _isAttributeVisible;
        /// <summary>
        /// Starts false. OnInitialised can only turn it on and never turns it off. It gates both
        /// SetCommentRequired and the Remarks rule.
        /// </summary>
        public Boolean IsAttributeVisible
        {
            get { return _isAttributeVisible; }
            set { Set(() => IsAttributeVisible, ref _isAttributeVisible, value); }
        }

        /// <summary>
        /// Invoked after each real change of either range flag and before IsCommentRequired is
        /// updated, so a handler still sees the previous requirement. As a public delegate field, a
        /// plain assignment replaces any handler already attached.
        /// </summary>
        public Action OnRangeSelected;
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a freshly created, empty entity, so OnInitialised finds a blank status and values
        /// and leaves every derived flag false.
        /// </summary>
        public DigitalVerificationDetailResponseViewModel(INavigationContext context,
            Boolean isStartMarkingDirty)
            : base(new DigitalVerificationDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the view-only flags from the entity without running the setters' side effects.
        /// Nothing is written back to the entity, the callback is not invoked and nothing is
        /// validated during construction.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(PlkIdAttributeStatus))
            {
                // Only the WithinRange key counts as within range. Any other non-blank status,
                // whether the OutsideRange key or an unrecognised text, makes the item count as
                // outside range. A blank status leaves both flags false, so neither option is
                // shown as chosen.
                _isWithinRange = PlkIdAttributeStatus == EnumsHelper.GetKeyValue(DigitalNoonVerificationResponse.WithinRange);
                _isOutsideRange = !_isWithinRange;

                RaisePropertyChanged(() => IsWithinRange);
                RaisePropertyChanged(() => IsOutsideRange);
            }

            // For example, a min of "1" and a max of "5" gives true, while a min of "1" with a
            // blank max gives false.
            IsRangeEstimate = !string.IsNullOrWhiteSpace(EstValueMin) && !string.IsNullOrWhiteSpace(EstValueMax);

            // ActualValue is visible when it is non-blank and is either not a decimal at all or a
            // decimal above zero. For example, "abc" and "12.5" are visible, while "0", "-3" and
            // whitespace are not. decimal.TryParse with no format provider uses the current
            // culture, so whether a text like "1,5" parses depends on that culture.
            if (!string.IsNullOrWhiteSpace(ActualValue)
                && (!decimal.TryParse(ActualValue.ToString().Trim(), out decimal parsedDecimal)
                || (decimal.TryParse(ActualValue.ToString().Trim(), out parsedDecimal) && parsedDecimal > 0)))
            {
                IsAttributeVisible = true;
            }

            // This must run after the visibility decision, because SetCommentRequired reads
            // IsAttributeVisible. The validation is registered last, once the flags it reads are
            // in place.
            SetCommentRequired();
            CreateValidations();
        }

        /// <summary>
        /// Runs only from the range setters after a real change. The comment requirement follows
        /// the outside-range choice directly: outside requires a comment and within clears the
        /// requirement.
        /// </summary>
        private void RaiseOnRangeSelected()
        {
            OnRangeSelected?.Invoke();
            IsCommentRequired = IsOutsideRange;

            // Re-runs the registered rules right away, so the Remarks error appears or disappears
            // as soon as the range choice changes.
            this.Validate();
        }

        /// <summary>
        /// Assigns through the PlkIdAttributeStatus property rather than the entity. That runs its
        /// Changing and Changed hooks, marks the wrapper dirty only when the stored key really
        /// changes, and raises its notification.
        /// </summary>
        private void SetPlkIdAttributeStatus()
        {
            if (_isWithinRange)
            {
                PlkIdAttributeStatus = EnumsHelper.GetKeyValue(DigitalNoonVerificationResponse.WithinRange);
            }
            else if (_isOutsideRange)
            {
                PlkIdAttributeStatus = EnumsHelper.GetKeyValue(DigitalNoonVerificationResponse.OutsideRange);
            }
            else
            {
                PlkIdAttributeStatus = null;
            }
        }

        /// <summary>
        /// When either condition is false, IsCommentRequired is left as it was, which is false at
        /// construction. For example, a calculated, visible attribute whose status name is "Within
        /// Range" gets false, and one named "Outside Range" gets true.
        /// </summary>
        private void SetCommentRequired()
        {
            if (IsAttributeStatusCalculated && IsAttributeVisible)
            {
                IsCommentRequired = AttributeStatusName == "Outside Range";
            }
        }

        /// <summary>
        /// The rule returns an error message, or null when Remarks passes. It reads the flags at
        /// validation time rather than at registration, so later changes to IsCommentRequired take
        /// effect on the next validation.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Remarks, () =>
            {
                if (IsAttributeVisible && IsCommentRequired && string.IsNullOrWhiteSpace(Remarks))
                {
                    return "Comments cannot be blank.";
                }

                return null;
            });
        }
        #endregion
        /// <summary>
        /// Optional hooks called by the entity-backed setters above. A Changing hook can replace
        /// the incoming value before the comparison. A Changed hook runs only after the entity
        /// field has actually changed, and before the change notification.
        /// </summary>
        partial void OnPlkIdAttributeChanging(ref String value);
        partial void OnPlkIdAttributeChanged();
        partial void OnActualValueChanging(ref String value);
        partial void OnActualValueChanged();
        partial void OnEstValueMinChanging(ref String value);
        partial void OnEstValueMinChanged();
        partial void OnEstValueMaxChanging(ref String value);
        partial void OnEstValueMaxChanged();
        partial void OnAdditionalDetailChanging(ref String value);
        partial void OnAdditionalDetailChanged();
        partial void OnAttributeParamsChanging(ref String value);
        partial void OnAttributeParamsChanged();
        partial void OnPlkIdAttributeStatusChanging(ref String value);
        partial void OnPlkIdAttributeStatusChanged();
        partial void OnHeaderChanging(ref String value);
        partial void OnHeaderChanged();
        partial void OnEstLabelChanging(ref String value);
        partial void OnEstLabelChanged();
        partial void OnUnitChanging(ref String value);
        partial void OnUnitChanged();
        partial void OnAdditionalDetailLabelChanging(ref String value);
        partial void OnAdditionalDetailLabelChanged();
        partial void OnAttributeStatusNameChanging(ref String value);
        partial void OnAttributeStatusNameChanged();
        partial void OnAttributeStatusColorChanging(ref String value);
        partial void OnAttributeStatusColorChanged();
        partial void OnRemarksChanging(ref String value);
        partial void OnRemarksChanged();
        partial void OnIsAttributeStatusCalculatedChanging(ref Boolean value);
        partial void OnIsAttributeStatusCalculatedChanged();
        partial void OnIsSynopsisRequiredChanging(ref Boolean value);
        partial void OnIsSynopsisRequiredChanged();
        partial void OnIsDeckChanging(ref Boolean value);
        partial void OnIsDeckChanged();
        partial void OnIsEngineChanging(ref Boolean value);
        partial void OnIsEngineChanged();
        partial void OnInfoChanging(ref String value);
        partial void OnInfoChanged();
        partial void OnDvaIdChanging(ref String value);
        partial void OnDvaIdChanged();
        partial void OnRunningHoursNoteChanging(ref String value);
        partial void OnRunningHoursNoteChanged();
        partial void OnMERunningHoursChanging(ref String value);
        partial void OnMERunningHoursChanged();
    }
}
