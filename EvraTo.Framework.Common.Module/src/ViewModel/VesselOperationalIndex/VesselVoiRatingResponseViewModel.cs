/*
 * Wraps a VesselVoiRatingResponse entity so its rating value, colour, impact, meaning, example and
 * icon can be bound and edited. Every entity property reads through to the entity and returns a
 * default when none is attached. On write it runs its changing hook, stores and marks the record
 * dirty only on a real change, runs its changed hook and then notifies. Two constructors wrap an
 * existing entity, and a third creates an empty entity and runs the creation calls.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.StringResources;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    public partial class VesselVoiRatingResponseViewModel : BaseEntityWrapper<VesselVoiRatingResponse>
    {
        /// <summary>
        /// Wraps an existing entity; isStartMarkingDirty goes to the base unchanged, and OnCreated
        /// and OnInitialised are not called on this path.
        /// </summary>
        public VesselVoiRatingResponseViewModel(VesselVoiRatingResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselVoiRatingResponseViewModel(VesselVoiRatingResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Entity Properties
        /// <summary>
        /// VesselId here is stored on the entity, so unlike a standalone id field, changing it
        /// marks the record dirty.
        /// </summary>
        public System.String VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            // Like the other entity properties, reads return null and writes are ignored while no
            // entity is attached.
            set
            {
                if (this.Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    // The changing hook may rewrite the value by ref, so the equality check runs
                    // on the adjusted value.
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// RatingId, like every other property here, has no validation in this wrapper beyond what
        /// its changing hook does.
        /// </summary>
        public System.String RatingId
        {
            get { return this.Entity != null ? this.Entity.RatingId : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRatingIdChanging(ref value);
                    if (!Equals(this.Entity.RatingId, value))
                    {
                        this.Entity.RatingId = value;
                        AddConditionalIsDirty();
                        OnRatingIdChanged();
                    }
                    RaisePropertyChanged(() => RatingId);
                }
            }
        }

        public System.Int32 RatingValue
        {
            // Returns zero when no entity is attached, the same as a stored rating value of zero.
            get { return this.Entity != null ? this.Entity.RatingValue : default(int); }
            set
            {
                // Checked before the hook, so no hook runs while the entity is missing.
                if (this.Entity != null)
                {
                    OnRatingValueChanging(ref value);
                    // An unchanged value neither marks the record dirty nor fires the changed
                    // hook, but change notification is still raised below.
                    if (!Equals(this.Entity.RatingValue, value))
                    {
                        this.Entity.RatingValue = value;
                        AddConditionalIsDirty();
                        OnRatingValueChanged();
                    }
                    // Raised after the dirty mark and the changed hook, so listeners see the final
                    // stored value.
                    RaisePropertyChanged(() => RatingValue);
                }
            }
        }

        /// <summary>
        /// RatingColor is a plain string here; nothing in this wrapper parses or checks it.
        /// </summary>
        public System.String RatingColor
        {
            get { return this.Entity != null ? this.Entity.RatingColor : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRatingColorChanging(ref value);
                    if (!Equals(this.Entity.RatingColor, value))
                    {
                        this.Entity.RatingColor = value;
                        AddConditionalIsDirty();
                        OnRatingColorChanged();
                    }
                    RaisePropertyChanged(() => RatingColor);
                }
            }
        }

        /// <summary>
        /// Impact, Meaning and Example are independent free-text fields; setting one raises
        /// notification for that property only.
        /// </summary>
        public System.String Impact
        {
            get { return this.Entity != null ? this.Entity.Impact : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnImpactChanging(ref value);
                    // Null and an empty string count as different values, so switching between
                    // them marks the record dirty.
                    if (!Equals(this.Entity.Impact, value))
                    {
                        this.Entity.Impact = value;
                        AddConditionalIsDirty();
                        OnImpactChanged();
                    }
                    RaisePropertyChanged(() => Impact);
                }
            }
        }

        /// <summary>
        /// Meaning has no length limit or trimming here; the value is stored exactly as set unless
        /// its changing hook alters it.
        /// </summary>
        public System.String Meaning
        {
            get { return this.Entity != null ? this.Entity.Meaning : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnMeaningChanging(ref value);
                    if (!Equals(this.Entity.Meaning, value))
                    {
                        this.Entity.Meaning = value;
                        AddConditionalIsDirty();
                        OnMeaningChanged();
                    }
                    RaisePropertyChanged(() => Meaning);
                }
            }
        }

        public System.String Example
        {
            get { return this.Entity != null ? this.Entity.Example : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnExampleChanging(ref value);
                    if (!Equals(this.Entity.Example, value))
                    {
                        this.Entity.Example = value;
                        AddConditionalIsDirty();
                        OnExampleChanged();
                    }
                    RaisePropertyChanged(() => Example);
                }
            }
        }

        public System.String Icon
        {
            get { return this.Entity != null ? this.Entity.Icon : null; }
            // Icon is stored as given; setting the same icon string twice marks the record dirty
            // only the first time, and only if it differed from the stored value.
            set
            {
                if (this.Entity != null)
                {
                    OnIconChanging(ref value);
                    if (!Equals(this.Entity.Icon, value))
                    {
                        this.Entity.Icon = value;
                        AddConditionalIsDirty();
                        OnIconChanged();
                    }
                    RaisePropertyChanged(() => Icon);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with a new empty response entity, so properties can be bound before real data is
        /// assigned.
        /// </summary>
        public VesselVoiRatingResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselVoiRatingResponse(), context, true, isStartMarkingDirty)
        {
            // Runs only for the new-entity constructor, first OnCreated and then OnInitialised.
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// Optional per-property hooks; any left unimplemented in the other parts of this partial
        /// class make their setter calls do nothing, and an unimplemented changing hook passes the
        /// value through unchanged.
        /// </summary>
        partial void OnVesselIdChanging(ref System.String value);
        partial void OnVesselIdChanged();
        partial void OnRatingIdChanging(ref System.String value);
        partial void OnRatingIdChanged();
        /// <summary>
        /// The rating value hook works on an int by ref, so it can adjust the number before the
        /// equality check.
        /// </summary>
        partial void OnRatingValueChanging(ref System.Int32 value);
        partial void OnRatingValueChanged();
        partial void OnRatingColorChanging(ref System.String value);
        partial void OnRatingColorChanged();
        partial void OnImpactChanging(ref System.String value);
        partial void OnImpactChanged();
        partial void OnMeaningChanging(ref System.String value);
        partial void OnMeaningChanged();
        partial void OnExampleChanging(ref System.String value);
        partial void OnExampleChanged();
        partial void OnIconChanging(ref System.String value);
        partial void OnIconChanged();
    }

}
