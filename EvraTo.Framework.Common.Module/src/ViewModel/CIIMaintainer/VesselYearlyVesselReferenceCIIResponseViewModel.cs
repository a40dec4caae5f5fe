/*
 * Wraps one yearly CII row entity so it can be bound and edited. Each property reads from the
 * entity, falling back to its type's default when there is no entity, and writes back only when
 * the value really differs, marking the row dirty and then calling a Changed hook. The parent
 * setup view model builds these rows, copies recalculated fields onto them by YdtId, and calls
 * Validate on each row before saving. Validation rules are added each time an entity is assigned,
 * and all of them sit on CalculatedCII. When the row becomes dirty, the owner callback runs before
 * the base dirty handling.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer
{
	[Initialiser(nameof(OnInitiated), InitType.OnEntityAssignment)]
    public partial class VesselYearlyVesselReferenceCIIResponseViewModel : BaseEntityWrapper<VesselYearlyVesselReferenceCIIResponse>
    {
        /// <summary>
        /// Unlike the parent, this is called only when the row becomes dirty, not when it is
        /// cleared.
        /// </summary>
        public System.Action RaiseExternalChanges;

        #region Wrapped Property

        public string VrcId
        {
            // With no entity the getter returns null and the setter does nothing at all, not even
            // a change notification, so a value bound before assignment is silently dropped.
            get { return Entity == null ? default(string) : Entity.VrcId; }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook can replace the value by ref before it is compared. When
                    // the final value is equal, the row is not marked dirty but a change
                    // notification is still raised.
                    OnVrcIdChanging(ref value);
                    if (!object.Equals(Entity.VrcId, value))
                    {
                        Entity.VrcId = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs only after the entity holds the new value and
                        // dirty marking has been requested, so a hook reading VrcId sees the
                        // updated value.
                        OnVrcIdChanged();
                    }
                    RaisePropertyChanged(() => this.VrcId);
                }
            }
        }

        /// <summary>
        /// The parent's recalculation uses this as the key that matches service results to rows.
        /// Duplicate YdtIds would update only the first matching row.
        /// </summary>
        public string YdtId
        {
            get { return Entity == null ? default(string) : Entity.YdtId; }
            set
            {
                if (Entity != null)
                {
                    OnYdtIdChanging(ref value);
                    if (!object.Equals(Entity.YdtId, value))
                    {
                        // Changing YdtId on an existing row breaks the parent's matching. A later
                        // recalculation that returns the old id finds no matching row and appends
                        // a new row instead of updating this one.
                        Entity.YdtId = value;
                        AddConditionalIsDirty();
                        OnYdtIdChanged();
                    }
                    RaisePropertyChanged(() => this.YdtId);
                }
            }
        }

        /// <summary>
        /// The parent sorts rows by this text, so the order is by string comparison rather than by
        /// number.
        /// </summary>
        public string YearText
        {
            get { return Entity == null ? default(string) : Entity.YearText; }
            set
            {
                if (Entity != null)
                {
                    OnYearTextChanging(ref value);
                    if (!object.Equals(Entity.YearText, value))
                    {
                        // The parent's recalculation never copies YearText onto an existing row,
                        // so a value set here survives a recalculation.
                        Entity.YearText = value;
                        AddConditionalIsDirty();
                        OnYearTextChanged();
                    }
                    RaisePropertyChanged(() => this.YearText);
                }
            }
        }

        public decimal? ReductionFactor
        {
            // default(decimal?) is null, so with no entity this reads as empty rather than as
            // zero.
            get { return Entity == null ? default(decimal?) : Entity.ReductionFactor; }
            set
            {
                if (Entity != null)
                {
                    OnReductionFactorChanging(ref value);
                    // object.Equals on two decimals ignores scale. For example, 2.50 replaced by
                    // 2.5 compares equal, so the entity keeps 2.50 and the row is not marked
                    // dirty.
                    if (!object.Equals(Entity.ReductionFactor, value))
                    {
                        Entity.ReductionFactor = value;
                        AddConditionalIsDirty();
                        OnReductionFactorChanged();
                    }
                    RaisePropertyChanged(() => this.ReductionFactor);
                }
            }
        }

        public decimal? CalculatedCII
        {
            get { return Entity == null ? default(decimal?) : Entity.CalculatedCII; }
            set
            {
                if (Entity != null)
                {
                    OnCalculatedCIIChanging(ref value);
                    if (!object.Equals(Entity.CalculatedCII, value))
                    {
                        // The parent's recalculation writes this field through the setter, so a
                        // changed result marks the row dirty like a user edit.
                        Entity.CalculatedCII = value;
                        AddConditionalIsDirty();
                        OnCalculatedCIIChanged();
                    }
                    RaisePropertyChanged(() => this.CalculatedCII);
                }
            }
        }

        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string RRGId
        {
            get { return Entity == null ? default(string) : Entity.RRGId; }
            set
            {
                if (Entity != null)
                {
                    OnRRGIdChanging(ref value);
                    if (!object.Equals(Entity.RRGId, value))
                    {
                        Entity.RRGId = value;
                        AddConditionalIsDirty();
                        OnRRGIdChanged();
                    }
                    RaisePropertyChanged(() => this.RRGId);
                }
            }
        }

        public string RatingGrade
        {
            get { return Entity == null ? default(string) : Entity.RatingGrade; }
            set
            {
                if (Entity != null)
                {
                    OnRatingGradeChanging(ref value);
                    if (!object.Equals(Entity.RatingGrade, value))
                    {
                        Entity.RatingGrade = value;
                        AddConditionalIsDirty();
                        OnRatingGradeChanged();
                    }
                    RaisePropertyChanged(() => this.RatingGrade);
                }
            }
        }

        public bool IsRatingRangeSet
        {
            // default(bool) is false, so with no entity the range reads as not set. CalculatedCII
            // is then null too, so validation reports "cannot be blank" first.
            get { return Entity == null ? default(bool) : Entity.IsRatingRangeSet; }
            set
            {
                if (Entity != null)
                {
                    OnIsRatingRangeSetChanging(ref value);
                    if (!object.Equals(Entity.IsRatingRangeSet, value))
                    {
                        Entity.IsRatingRangeSet = value;
                        AddConditionalIsDirty();
                        OnIsRatingRangeSetChanged();
                    }
                    RaisePropertyChanged(() => this.IsRatingRangeSet);
                }
            }
        }

        public string RatingColor
        {
            get { return Entity == null ? default(string) : Entity.RatingColor; }
            set
            {
                if (Entity != null)
                {
                    OnRatingColorChanging(ref value);
                    if (!object.Equals(Entity.RatingColor, value))
                    {
                        Entity.RatingColor = value;
                        AddConditionalIsDirty();
                        OnRatingColorChanged();
                    }
                    RaisePropertyChanged(() => this.RatingColor);
                }
            }
        }

        public decimal? ReferenceCII
        {
            get { return Entity == null ? default(decimal?) : Entity.ReferenceCII; }
            set
            {
                if (Entity != null)
                {
                    // ReferenceCII is overwritten by every successful recalculation, so a value
                    // typed here is replaced by the service's value for a matching YdtId.
                    OnReferenceCIIChanging(ref value);
                    if (!object.Equals(Entity.ReferenceCII, value))
                    {
                        Entity.ReferenceCII = value;
                        AddConditionalIsDirty();
                        OnReferenceCIIChanged();
                    }
                    RaisePropertyChanged(() => this.ReferenceCII);
                }
            }
        }

        #endregion

        /// <summary>
        /// This constructor marks dirty from the start and tells the base the entity is not new.
        /// Unlike the other constructor, it calls neither OnCreated nor OnInitialised. The parent
        /// uses it both when building rows and when adding rows returned by a recalculation.
        /// </summary>
        public VesselYearlyVesselReferenceCIIResponseViewModel(VesselYearlyVesselReferenceCIIResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Creates a row with a new empty entity, so every value starts out null, default or false.
        /// Rows built by the parent use a different constructor that takes an entity and a context.
        /// </summary>
        public VesselYearlyVesselReferenceCIIResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselYearlyVesselReferenceCIIResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, and both run after the base constructor has
            // received the blank entity.
            OnCreated();
            OnInitialised();
        }



        /// <summary>
        /// The owner is not called back when the row is cleared, so clearing dirty state does not
        /// notify the parent.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            // IsDirty is read after the change, so a switch from dirty to clean skips the
            // callback.
            if (IsDirty && RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
            base.OnIsDirtyChanged();
        }


        /// <summary>
        /// Runs each time the row is given an entity (see the class's Initialiser): the CalculatedCII rules.
        /// </summary>
        private void OnInitiated()
        {
            AddValidations();
        }
        
        /// <summary>
        /// All rules sit on CalculatedCII and the first failing rule wins. The order is: null, then
        /// not above 0, then range not set, then no rating id. For example, a value of 0 reports
        /// "less than equal to 0" even when the range is also missing.
        /// </summary>
        private void AddValidations()
        {
            // The rule reads the wrapped properties rather than the entity, so the no-entity
            // defaults apply to it as well.
            AddPropertyValidation(() => CalculatedCII, () =>
            {
                // A null value fails here, so the numeric comparison below never meets a null.
                if (CalculatedCII == null)
                {
                    return string.Format("{0} cannot be blank.", "Calculated CII");
                }
                else if (CalculatedCII <= 0)
                {
                    // With a value of -1.5 this yields "Calculated CII cannot be less than equal
                    // to 0."
                    return string.Format("{0} cannot be less than equal to {1}.", "Calculated CII", "0");
                }
                else if (!IsRatingRangeSet)
                {
                    return "Cannot save data until rating range is set";

                }
                else if (string.IsNullOrWhiteSpace(RRGId))
                {
                    return "Rating is not set .Please recalculate CII";

                }
                // Returning null means CalculatedCII has no error.
                return null;
            });
        }
        /// <summary>
        /// Each property has a Changing and Changed pair. Changing gets the incoming value by ref
        /// before the equality check, and Changed runs only when the entity was actually updated.
        /// </summary>
        partial void OnVrcIdChanging(ref string value);
        partial void OnVrcIdChanged();
        partial void OnYdtIdChanging(ref string value);
        partial void OnYdtIdChanged();
        partial void OnYearTextChanging(ref string value);
        partial void OnYearTextChanged();
        partial void OnReductionFactorChanging(ref decimal? value);
        partial void OnReductionFactorChanged();
        partial void OnCalculatedCIIChanging(ref decimal? value);
        partial void OnCalculatedCIIChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnRRGIdChanging(ref string value);
        partial void OnRRGIdChanged();
        partial void OnRatingGradeChanging(ref string value);
        partial void OnRatingGradeChanged();
        partial void OnIsRatingRangeSetChanging(ref bool value);
        partial void OnIsRatingRangeSetChanged();
        partial void OnRatingColorChanging(ref string value);
        partial void OnRatingColorChanged();
        partial void OnReferenceCIIChanging(ref decimal? value);
        partial void OnReferenceCIIChanged();
    }
}
