/*
 * Exposes the fields of a VoyageLandingPageDetails entity as bindable view-model properties on a
 * BaseEntityWrapper subclass. Each getter reads straight from the wrapped Entity and yields null
 * while no entity is attached. Each setter runs the same sequence. First, a partial Changing hook
 * may rewrite the incoming value. The result is then compared with the entity's stored value, and
 * only a real difference is written, followed by AddConditionalIsDirty and a partial Changed hook.
 * A property-changed notification follows whenever an entity exists. The Changing/Changed
 * declarations at the end give other parts of the class points to coerce input or react to an
 * edit.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    /// <summary>
    /// Wrapper for VoyageLandingPageDetails.
    /// </summary> 
    public partial class VoyageLandingPageDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageLandingPageDetails>
    {
        /// <summary>Sets the BilgeRob of the underlying entity</summary>
        public decimal? BilgeRob
        {
            // The conditional gives a null decimal? when no entity is attached, so a binding
            // evaluated before the entity is assigned reads null instead of failing on Entity. The
            // same null also appears when the entity itself holds null, and callers cannot tell
            // the two cases apart from this value.
            get { return Entity == null ? null : this.Entity.BilgeRob; }
            set
            {
                // With no entity the assignment is dropped silently. Nothing is stored, neither
                // hook runs and no notification is raised, so a value set before the entity is
                // attached is lost rather than queued.
                if (Entity != null)
                {
                    // The hook gets value by reference, so whatever it leaves there is what is
                    // compared and stored. If no part of the class implements it, the call does
                    // nothing and the input passes through unchanged.
                    OnBilgeRobChanging(ref value);
                    // Object.Equals compares boxed decimals by numeric value and treats null as
                    // equal to null. For example, a stored 5 and an incoming 5.00 count as equal,
                    // so nothing is written and the dirty state is left alone.
                    if (!Object.Equals(this.Entity.BilgeRob, value))
                    {
                        // The write happens before the dirty call and the Changed hook, so both
                        // already see the entity holding the new value.
                        this.Entity.BilgeRob = value;
                        // Reached only when the value really differs, so assigning the same number
                        // again and again never calls it.
                        AddConditionalIsDirty();
                        // Runs after the write. An implementation that sets other properties makes
                        // their notifications fire before this property's own notification.
                        OnBilgeRobChanged();
                    }
                    // Sits outside the equality check, so it fires on every set while an entity
                    // exists. If the Changing hook coerces the input back to the stored value,
                    // bound controls are still told to re-read and show the stored value instead
                    // of what they sent. MvvmLight takes the property name from the lambda.
                    RaisePropertyChanged(() => this.BilgeRob);
                }
            }
        }

        /// <summary>Sets the SlopsRob of the underlying entity</summary>
        public decimal? SlopsRob
        {
            // Same read-through pattern as BilgeRob, against the entity's SlopsRob.
            get { return Entity == null ? null : this.Entity.SlopsRob; }
            set
            {
                if (Entity != null)
                {
                    // Any coercion of SlopsRob, such as rounding, must happen in this hook to take
                    // effect before the comparison. Changes made in OnSlopsRobChanged come after
                    // the dirty call.
                    OnSlopsRobChanging(ref value);
                    // Worked example: stored 12.50, incoming 12.5. Equals is true, so no write, no
                    // dirty call and no Changed hook, yet the notification below still fires.
                    if (!Object.Equals(this.Entity.SlopsRob, value))
                    {
                        this.Entity.SlopsRob = value;
                        AddConditionalIsDirty();
                        OnSlopsRobChanged();
                    }
                    RaisePropertyChanged(() => this.SlopsRob);
                }
            }
        }

        /// <summary>Sets the SewageRob of the underlying entity</summary>
        public decimal? SewageRob
        {
            // Null when no entity is attached, otherwise the entity's SewageRob as stored, with no
            // scaling or rounding applied here.
            get { return Entity == null ? null : this.Entity.SewageRob; }
            set
            {
                if (Entity != null)
                {
                    // The setter itself does no sign or range check. A negative amount reaches the
                    // entity unless this hook replaces it.
                    OnSewageRobChanging(ref value);
                    if (!Object.Equals(this.Entity.SewageRob, value))
                    {
                        this.Entity.SewageRob = value;
                        AddConditionalIsDirty();
                        OnSewageRobChanged();
                    }
                    RaisePropertyChanged(() => this.SewageRob);
                }
            }
        }

        /// <summary>Sets the RemainingDistance of the underlying entity</summary>
        public float? RemainingDistance
        {
            // Unlike the neighbouring amounts, this is float? rather than decimal?, so code
            // combining it with DistanceTravelled needs an explicit conversion in either
            // direction.
            get { return Entity == null ? null : this.Entity.RemainingDistance; }
            set
            {
                if (Entity != null)
                {
                    OnRemainingDistanceChanging(ref value);
                    // With float values, Equals treats NaN as equal to NaN and 0.0f as equal to
                    // -0.0f. Setting NaN over a stored NaN, or -0 over 0, therefore counts as no
                    // change.
                    if (!Object.Equals(this.Entity.RemainingDistance, value))
                    {
                        this.Entity.RemainingDistance = value;
                        AddConditionalIsDirty();
                        OnRemainingDistanceChanged();
                    }
                    RaisePropertyChanged(() => this.RemainingDistance);
                }
            }
        }

        /// <summary>Sets the DistanceTravelled of the underlying entity</summary>
        public decimal? DistanceTravelled
        {
            // A decimal?, so values keep their decimal digits exactly. Comparison is by numeric
            // value, not by scale.
            get { return Entity == null ? null : this.Entity.DistanceTravelled; }
            set
            {
                if (Entity != null)
                {
                    // Hook point for adjusting DistanceTravelled. Whatever it leaves in value,
                    // including null, is what gets compared.
                    OnDistanceTravelledChanging(ref value);
                    if (!Object.Equals(this.Entity.DistanceTravelled, value))
                    {
                        this.Entity.DistanceTravelled = value;
                        AddConditionalIsDirty();
                        OnDistanceTravelledChanged();
                    }
                    RaisePropertyChanged(() => this.DistanceTravelled);
                }
            }
        }

        /// <summary>Sets the FWDomesticCapacity of the underlying entity</summary>
        public decimal? FWDomesticCapacity
        {
            // Reads the entity's FWDomesticCapacity, or null with no entity.
            get { return Entity == null ? null : this.Entity.FWDomesticCapacity; }
            set
            {
                if (Entity != null)
                {
                    OnFWDomesticCapacityChanging(ref value);
                    // Assigning null over a stored number is a change: Equals(number, null) is
                    // false, so the entity is cleared and the dirty call runs.
                    if (!Object.Equals(this.Entity.FWDomesticCapacity, value))
                    {
                        this.Entity.FWDomesticCapacity = value;
                        AddConditionalIsDirty();
                        OnFWDomesticCapacityChanged();
                    }
                    RaisePropertyChanged(() => this.FWDomesticCapacity);
                }
            }
        }

        /// <summary>Sets the FWTechnicalCapacity of the underlying entity</summary>
        public decimal? FWTechnicalCapacity
        {
            // Same read-through as FWDomesticCapacity, against FWTechnicalCapacity.
            get { return Entity == null ? null : this.Entity.FWTechnicalCapacity; }
            set
            {
                if (Entity != null)
                {
                    // Like every Changing hook here, this runs even when the new value equals the
                    // stored one, because the comparison comes after it.
                    OnFWTechnicalCapacityChanging(ref value);
                    if (!Object.Equals(this.Entity.FWTechnicalCapacity, value))
                    {
                        this.Entity.FWTechnicalCapacity = value;
                        AddConditionalIsDirty();
                        OnFWTechnicalCapacityChanged();
                    }
                    RaisePropertyChanged(() => this.FWTechnicalCapacity);
                }
            }
        }

        /// <summary>Sets the BilgeCapacity of the underlying entity</summary>
        public decimal? BilgeCapacity
        {
            // Null while no entity is attached. Setting it in that state has no effect and raises
            // nothing.
            get { return Entity == null ? null : this.Entity.BilgeCapacity; }
            set
            {
                if (Entity != null)
                {
                    OnBilgeCapacityChanging(ref value);
                    // Only a numerically different value, or a switch between null and a number,
                    // gets past this test.
                    if (!Object.Equals(this.Entity.BilgeCapacity, value))
                    {
                        this.Entity.BilgeCapacity = value;
                        AddConditionalIsDirty();
                        OnBilgeCapacityChanged();
                    }
                    RaisePropertyChanged(() => this.BilgeCapacity);
                }
            }
        }

        /// <summary>Sets the SludgeCapacity of the underlying entity</summary>
        public decimal? SludgeCapacity
        {
            // Reads SludgeCapacity from the entity with the usual null fallback.
            get { return Entity == null ? null : this.Entity.SludgeCapacity; }
            set
            {
                if (Entity != null)
                {
                    OnSludgeCapacityChanging(ref value);
                    if (!Object.Equals(this.Entity.SludgeCapacity, value))
                    {
                        this.Entity.SludgeCapacity = value;
                        AddConditionalIsDirty();
                        // Called only after SludgeCapacity is written and AddConditionalIsDirty
                        // has run.
                        OnSludgeCapacityChanged();
                    }
                    RaisePropertyChanged(() => this.SludgeCapacity);
                }
            }
        }

        /// <summary>Sets the SlopCapacity of the underlying entity</summary>
        public decimal? SlopCapacity
        {
            // Reads SlopCapacity. This is a separate entity field from SlopsRob above, with its
            // own hooks.
            get { return Entity == null ? null : this.Entity.SlopCapacity; }
            set
            {
                if (Entity != null)
                {
                    // No limit is enforced on SlopCapacity here. Any decimal, including zero or a
                    // negative, is accepted unless this hook changes it.
                    OnSlopCapacityChanging(ref value);
                    if (!Object.Equals(this.Entity.SlopCapacity, value))
                    {
                        this.Entity.SlopCapacity = value;
                        AddConditionalIsDirty();
                        OnSlopCapacityChanged();
                    }
                    RaisePropertyChanged(() => this.SlopCapacity);
                }
            }
        }

        /// <summary>Sets the SewageCapacity of the underlying entity</summary>
        public decimal? SewageCapacity
        {
            // Reads SewageCapacity, or null with no entity.
            get { return Entity == null ? null : this.Entity.SewageCapacity; }
            set
            {
                if (Entity != null)
                {
                    OnSewageCapacityChanging(ref value);
                    if (!Object.Equals(this.Entity.SewageCapacity, value))
                    {
                        this.Entity.SewageCapacity = value;
                        AddConditionalIsDirty();
                        OnSewageCapacityChanged();
                    }
                    // Raised even when SewageCapacity did not change, as long as an entity exists.
                    RaisePropertyChanged(() => this.SewageCapacity);
                }
            }
        }

        /// <summary>Sets the VesselProfileType of the underlying entity</summary> 
        public string VesselProfileType
        {
            // First string-valued property. It follows the same pattern, with null as the
            // no-entity result.
            get { return Entity == null ? null : Entity.VesselProfileType; }
            set
            {
                if (Entity != null)
                {
                    OnVesselProfileTypeChanging(ref value);
                    // String equality here is ordinal and case-sensitive. "a" replacing "A" counts
                    // as a change and marks dirty. An empty string and null also differ, so
                    // clearing a text box to "" over a stored null is written.
                    if (!Object.Equals(this.Entity.VesselProfileType, value))
                    {
                        this.Entity.VesselProfileType = value;
                        AddConditionalIsDirty();
                        OnVesselProfileTypeChanged();
                    }
                    RaisePropertyChanged(() => this.VesselProfileType);
                }
            }
        }

        /// <summary>Sets the VesselName of the underlying entity</summary> 
        public string VesselName
        {
            // Returns the entity's VesselName or null. No trimming or formatting is applied on
            // read.
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    // Any trimming or normalising of VesselName has to happen in this hook.
                    // Otherwise text that differs only in whitespace is treated as a new value.
                    OnVesselNameChanging(ref value);
                    if (!Object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>Sets the VesselDescription of the underlying entity</summary> 
        public string VesselDescription
        {
            // Reads VesselDescription with the same null fallback as the other strings.
            get { return Entity == null ? null : Entity.VesselDescription; }
            set
            {
                if (Entity != null)
                {
                    OnVesselDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.VesselDescription, value))
                    {
                        // The string reference is stored as received, after the Changing hook.
                        this.Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                        OnVesselDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }

        /// <summary>Sets the VesselBuiltDate of the underlying entity</summary> 
        public System.DateTime? VesselBuiltDate
        {
            // The nullable DateTime comes back unchanged. No time-zone conversion takes place
            // here.
            get { return Entity == null ? null : this.Entity.VesselBuiltDate; }
            set
            {
                if (Entity != null)
                {
                    OnVesselBuiltDateChanging(ref value);
                    // DateTime equality compares ticks only. A new value with the same ticks but a
                    // different Kind, for example UTC versus local, counts as equal and is not
                    // written.
                    if (!Object.Equals(this.Entity.VesselBuiltDate, value))
                    {
                        this.Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                        OnVesselBuiltDateChanged();
                    }
                    RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        /// <summary>Sets the IsNextPositionAvailable of the underlying entity</summary> 
        public bool? IsNextPositionAvailable
        {
            // A three-state flag. The getter's null can mean either no entity or an entity holding
            // null.
            get { return Entity == null ? null : this.Entity.IsNextPositionAvailable; }
            set
            {
                if (Entity != null)
                {
                    OnIsNextPositionAvailableChanging(ref value);
                    // Moving between null and false is a change, because boxed null and boxed
                    // false are not equal. Such a move marks dirty and runs the Changed hook.
                    if (!Object.Equals(this.Entity.IsNextPositionAvailable, value))
                    {
                        this.Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                        OnIsNextPositionAvailableChanged();
                    }
                    RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        /// <summary>Sets the VoiRatingValue of the underlying entity</summary> 
        public int? VoiRatingValue
        {
            // Integer value read from the entity, or null with no entity.
            get { return Entity == null ? null : this.Entity.VoiRatingValue; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingValueChanging(ref value);
                    // Boxed int? values compare by value, so 3 over 3 is no change and null over 0
                    // is a change.
                    if (!Object.Equals(this.Entity.VoiRatingValue, value))
                    {
                        this.Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                        OnVoiRatingValueChanged();
                    }
                    RaisePropertyChanged(() => this.VoiRatingValue);
                }
            }
        }

        /// <summary>Sets the VoiRatingColor of the underlying entity</summary> 
        public string VoiRatingColor
        {
            // Reads the VoiRatingColor string as stored on the entity. No colour parsing happens
            // here.
            get { return Entity == null ? null : Entity.VoiRatingColor; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingColorChanging(ref value);
                    // The color string is compared as text, so two spellings of the same colour
                    // count as different values.
                    if (!Object.Equals(this.Entity.VoiRatingColor, value))
                    {
                        this.Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                        OnVoiRatingColorChanged();
                    }
                    RaisePropertyChanged(() => this.VoiRatingColor);
                }
            }
        }

        /// <summary>Sets the VoiRatingId of the underlying entity</summary> 
        public string VoiRatingId
        {
            // Reads VoiRatingId, or null.
            get { return Entity == null ? null : Entity.VoiRatingId; }
            set
            {
                if (Entity != null)
                {
                    // Like every setter here, this one lets the hook replace the id before the
                    // comparison. A hook that nulls the value clears the entity field.
                    OnVoiRatingIdChanging(ref value);
                    if (!Object.Equals(this.Entity.VoiRatingId, value))
                    {
                        this.Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                        OnVoiRatingIdChanged();
                    }
                    RaisePropertyChanged(() => this.VoiRatingId);
                }
            }
        }

        /// <summary>Sets the VoiRatingImpact of the underlying entity</summary> 
        public string VoiRatingImpact
        {
            // Returns the entity's VoiRatingImpact text, or null.
            get { return Entity == null ? null : Entity.VoiRatingImpact; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingImpactChanging(ref value);
                    if (!Object.Equals(this.Entity.VoiRatingImpact, value))
                    {
                        this.Entity.VoiRatingImpact = value;
                        AddConditionalIsDirty();
                        OnVoiRatingImpactChanged();
                    }
                    // The expression names VoiRatingImpact itself, so renaming the property keeps
                    // the notification name in step.
                    RaisePropertyChanged(() => this.VoiRatingImpact);
                }
            }
        }

        /// <summary>Sets the RightShipValue of the underlying entity</summary>
        public decimal? RightShipValue
        {
            // Decimal rating read straight from the entity, or null.
            get { return Entity == null ? null : this.Entity.RightShipValue; }
            set
            {
                if (Entity != null)
                {
                    OnRightShipValueChanging(ref value);
                    // A numeric comparison, so a value that differs only in trailing zeros is not
                    // written.
                    if (!Object.Equals(this.Entity.RightShipValue, value))
                    {
                        this.Entity.RightShipValue = value;
                        AddConditionalIsDirty();
                        OnRightShipValueChanged();
                    }
                    RaisePropertyChanged(() => this.RightShipValue);
                }
            }
        }

        /// <summary>Sets the GHGRating of the underlying entity</summary> 
        public string GHGRating
        {
            // Reads GHGRating as text, or null.
            get { return Entity == null ? null : Entity.GHGRating; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingChanging(ref value);
                    // A case-sensitive ordinal comparison decides whether GHGRating is rewritten.
                    if (!Object.Equals(this.Entity.GHGRating, value))
                    {
                        this.Entity.GHGRating = value;
                        AddConditionalIsDirty();
                        OnGHGRatingChanged();
                    }
                    RaisePropertyChanged(() => this.GHGRating);
                }
            }
        }

        /// <summary>Sets the GHGRatingBackgroundColor of the underlying entity</summary> 
        public string GHGRatingBackgroundColor
        {
            // Reads the background colour string for the GHG rating, or null.
            get { return Entity == null ? null : Entity.GHGRatingBackgroundColor; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingBackgroundColorChanging(ref value);
                    if (!Object.Equals(this.Entity.GHGRatingBackgroundColor, value))
                    {
                        this.Entity.GHGRatingBackgroundColor = value;
                        AddConditionalIsDirty();
                        // Runs only when GHGRatingBackgroundColor really changed. Reacting to a
                        // rating change therefore belongs in OnGHGRatingChanged, not here.
                        OnGHGRatingBackgroundColorChanged();
                    }
                    RaisePropertyChanged(() => this.GHGRatingBackgroundColor);
                }
            }
        }

        /// <summary>Sets the GHGRatingFontColor of the underlying entity</summary> 
        public string GHGRatingFontColor
        {
            // Reads the font colour string for the GHG rating, or null.
            get { return Entity == null ? null : Entity.GHGRatingFontColor; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingFontColorChanging(ref value);
                    if (!Object.Equals(this.Entity.GHGRatingFontColor, value))
                    {
                        this.Entity.GHGRatingFontColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingFontColorChanged();
                    }
                    // Notifies bindings of GHGRatingFontColor on every set while an entity exists.
                    RaisePropertyChanged(() => this.GHGRatingFontColor);
                }
            }
        }

        /// <summary>Sets the CIIRatingValue of the underlying entity</summary>
        public decimal? CIIRatingValue
        {
            // Decimal CII value from the entity, or null.
            get { return Entity == null ? null : this.Entity.CIIRatingValue; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingValueChanging(ref value);
                    // 4.10 and 4.1 compare equal here, so re-entering the same number in another
                    // format leaves the entity untouched.
                    if (!Object.Equals(this.Entity.CIIRatingValue, value))
                    {
                        this.Entity.CIIRatingValue = value;
                        AddConditionalIsDirty();
                        OnCIIRatingValueChanged();
                    }
                    RaisePropertyChanged(() => this.CIIRatingValue);
                }
            }
        }

        /// <summary>Sets the CIIRatingGrade of the underlying entity</summary> 
        public string CIIRatingGrade
        {
            // Reads CIIRatingGrade text, or null.
            get { return Entity == null ? null : Entity.CIIRatingGrade; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingGradeChanging(ref value);
                    // Grade text comparison is case-sensitive, so "a" and "A" are distinct grades
                    // to this check.
                    if (!Object.Equals(this.Entity.CIIRatingGrade, value))
                    {
                        this.Entity.CIIRatingGrade = value;
                        AddConditionalIsDirty();
                        OnCIIRatingGradeChanged();
                    }
                    RaisePropertyChanged(() => this.CIIRatingGrade);
                }
            }
        }

        /// <summary>Sets the CIIRatingColor of the underlying entity</summary> 
        public string CIIRatingColor
        {
            // Reads CIIRatingColor, or null.
            get { return Entity == null ? null : Entity.CIIRatingColor; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingColorChanging(ref value);
                    if (!Object.Equals(this.Entity.CIIRatingColor, value))
                    {
                        this.Entity.CIIRatingColor = value;
                        AddConditionalIsDirty();
                        // Called only after an actual CIIRatingColor write.
                        OnCIIRatingColorChanged();
                    }
                    RaisePropertyChanged(() => this.CIIRatingColor);
                }
            }
        }

        /// <summary>Sets the CIIAttainedValue of the underlying entity</summary>
        public decimal? CIIAttainedValue
        {
            // Decimal attained value read from the entity, or null.
            get { return Entity == null ? null : this.Entity.CIIAttainedValue; }
            set
            {
                if (Entity != null)
                {
                    // Any rounding to a fixed number of places must happen in this hook to affect
                    // the comparison and the stored value.
                    OnCIIAttainedValueChanging(ref value);
                    if (!Object.Equals(this.Entity.CIIAttainedValue, value))
                    {
                        this.Entity.CIIAttainedValue = value;
                        AddConditionalIsDirty();
                        OnCIIAttainedValueChanged();
                    }
                    RaisePropertyChanged(() => this.CIIAttainedValue);
                }
            }
        }

        /// <summary>Sets the PLKIDRecordType of the underlying entity</summary> 
        public string PLKIDRecordType
        {
            // Reads PLKIDRecordType as stored, or null.
            get { return Entity == null ? null : Entity.PLKIDRecordType; }
            set
            {
                if (Entity != null)
                {
                    OnPLKIDRecordTypeChanging(ref value);
                    // Ordinal string comparison decides whether PLKIDRecordType is written.
                    if (!Object.Equals(this.Entity.PLKIDRecordType, value))
                    {
                        this.Entity.PLKIDRecordType = value;
                        AddConditionalIsDirty();
                        OnPLKIDRecordTypeChanged();
                    }
                    RaisePropertyChanged(() => this.PLKIDRecordType);
                }
            }
        }

        /// <summary>Sets the NextPortName of the underlying entity</summary> 
        public string NextPortName
        {
            // Returns NextPortName, or null with no entity.
            get { return Entity == null ? null : Entity.NextPortName; }
            set
            {
                if (Entity != null)
                {
                    OnNextPortNameChanging(ref value);
                    // A name differing only in case or whitespace is treated as a change.
                    if (!Object.Equals(this.Entity.NextPortName, value))
                    {
                        this.Entity.NextPortName = value;
                        AddConditionalIsDirty();
                        OnNextPortNameChanged();
                    }
                    RaisePropertyChanged(() => this.NextPortName);
                }
            }
        }

        /// <summary>Sets the NextCntCode of the underlying entity</summary> 
        public string NextCntCode
        {
            // Reads NextCntCode, or null.
            get { return Entity == null ? null : Entity.NextCntCode; }
            set
            {
                if (Entity != null)
                {
                    // No length or format check is applied to the code here. Any string, including
                    // empty, is accepted unless the hook replaces it.
                    OnNextCntCodeChanging(ref value);
                    if (!Object.Equals(this.Entity.NextCntCode, value))
                    {
                        this.Entity.NextCntCode = value;
                        AddConditionalIsDirty();
                        OnNextCntCodeChanged();
                    }
                    RaisePropertyChanged(() => this.NextCntCode);
                }
            }
        }

        /// <summary>Sets the LastestEventDate of the underlying entity</summary> 
        public System.DateTime? LastestEventDate
        {
            // Reads LastestEventDate under that exact name, which must match the entity member.
            get { return Entity == null ? null : this.Entity.LastestEventDate; }
            set
            {
                if (Entity != null)
                {
                    OnLastestEventDateChanging(ref value);
                    // Compared by ticks. A value that differs by even one tick is written and
                    // marks dirty.
                    if (!Object.Equals(this.Entity.LastestEventDate, value))
                    {
                        this.Entity.LastestEventDate = value;
                        AddConditionalIsDirty();
                        OnLastestEventDateChanged();
                    }
                    RaisePropertyChanged(() => this.LastestEventDate);
                }
            }
        }

        /// <summary>Sets the IsAgentAvailable of the underlying entity</summary> 
        public bool? IsAgentAvailable
        {
            // Three-state flag from the entity, or null with no entity.
            get { return Entity == null ? null : this.Entity.IsAgentAvailable; }
            set
            {
                if (Entity != null)
                {
                    OnIsAgentAvailableChanging(ref value);
                    if (!Object.Equals(this.Entity.IsAgentAvailable, value))
                    {
                        // Stores true, false or null exactly as left by
                        // OnIsAgentAvailableChanging.
                        this.Entity.IsAgentAvailable = value;
                        AddConditionalIsDirty();
                        OnIsAgentAvailableChanged();
                    }
                    RaisePropertyChanged(() => this.IsAgentAvailable);
                }
            }
        }

        /// <summary>Sets the LantitudeDegree of the underlying entity</summary> 
        public int? LantitudeDegree
        {
            // Whole degrees, spelled LantitudeDegree to match the entity member this getter reads.
            get { return Entity == null ? null : this.Entity.LantitudeDegree; }
            set
            {
                if (Entity != null)
                {
                    // The setter enforces no degree range. Values like 200 or -5 reach the entity
                    // unless this hook bounds them.
                    OnLantitudeDegreeChanging(ref value);
                    if (!Object.Equals(this.Entity.LantitudeDegree, value))
                    {
                        this.Entity.LantitudeDegree = value;
                        AddConditionalIsDirty();
                        OnLantitudeDegreeChanged();
                    }
                    RaisePropertyChanged(() => this.LantitudeDegree);
                }
            }
        }

        /// <summary>Sets the LantitudeMinute of the underlying entity</summary> 
        public int? LantitudeMinute
        {
            // Reads LantitudeMinute from the entity, or null.
            get { return Entity == null ? null : this.Entity.LantitudeMinute; }
            set
            {
                if (Entity != null)
                {
                    // No 0 to 59 limit is applied here. A hook implementation is the place to
                    // enforce one.
                    OnLantitudeMinuteChanging(ref value);
                    if (!Object.Equals(this.Entity.LantitudeMinute, value))
                    {
                        this.Entity.LantitudeMinute = value;
                        AddConditionalIsDirty();
                        OnLantitudeMinuteChanged();
                    }
                    RaisePropertyChanged(() => this.LantitudeMinute);
                }
            }
        }

        /// <summary>Sets the LantitudeDirection of the underlying entity</summary> 
        public string LantitudeDirection
        {
            // The direction is kept as free text, not an enum, so any string can be stored.
            get { return Entity == null ? null : Entity.LantitudeDirection; }
            set
            {
                if (Entity != null)
                {
                    OnLantitudeDirectionChanging(ref value);
                    // Case-sensitive: "n" replacing "N" is a change.
                    if (!Object.Equals(this.Entity.LantitudeDirection, value))
                    {
                        this.Entity.LantitudeDirection = value;
                        AddConditionalIsDirty();
                        OnLantitudeDirectionChanged();
                    }
                    RaisePropertyChanged(() => this.LantitudeDirection);
                }
            }
        }

        /// <summary>Sets the LongitudeDegree of the underlying entity</summary> 
        public int? LongitudeDegree
        {
            // Whole longitude degrees from the entity, or null.
            get { return Entity == null ? null : this.Entity.LongitudeDegree; }
            set
            {
                if (Entity != null)
                {
                    // As with the latitude fields, no degree range is checked in this setter.
                    OnLongitudeDegreeChanging(ref value);
                    if (!Object.Equals(this.Entity.LongitudeDegree, value))
                    {
                        this.Entity.LongitudeDegree = value;
                        AddConditionalIsDirty();
                        OnLongitudeDegreeChanged();
                    }
                    RaisePropertyChanged(() => this.LongitudeDegree);
                }
            }
        }

        /// <summary>Sets the LongitudeMinute of the underlying entity</summary> 
        public int? LongitudeMinute
        {
            // Reads LongitudeMinute, or null.
            get { return Entity == null ? null : this.Entity.LongitudeMinute; }
            set
            {
                if (Entity != null)
                {
                    OnLongitudeMinuteChanging(ref value);
                    // Degree, minute and direction are separate properties. Changing one never
                    // compares or touches the others.
                    if (!Object.Equals(this.Entity.LongitudeMinute, value))
                    {
                        this.Entity.LongitudeMinute = value;
                        AddConditionalIsDirty();
                        OnLongitudeMinuteChanged();
                    }
                    RaisePropertyChanged(() => this.LongitudeMinute);
                }
            }
        }

        /// <summary>Sets the LongitudeDirection of the underlying entity</summary> 
        public string LongitudeDirection
        {
            // Free-text direction, read as stored, or null.
            get { return Entity == null ? null : Entity.LongitudeDirection; }
            set
            {
                if (Entity != null)
                {
                    OnLongitudeDirectionChanging(ref value);
                    if (!Object.Equals(this.Entity.LongitudeDirection, value))
                    {
                        // Written only after passing the ordinal comparison.
                        this.Entity.LongitudeDirection = value;
                        AddConditionalIsDirty();
                        OnLongitudeDirectionChanged();
                    }
                    RaisePropertyChanged(() => this.LongitudeDirection);
                }
            }
        }

        /// <summary>Sets the IsDelay of the underlying entity</summary> 
        public bool? IsDelay
        {
            // Three-state delay flag, or null with no entity.
            get { return Entity == null ? null : this.Entity.IsDelay; }
            set
            {
                if (Entity != null)
                {
                    OnIsDelayChanging(ref value);
                    // null to true, null to false, and true to false all count as changes.
                    if (!Object.Equals(this.Entity.IsDelay, value))
                    {
                        this.Entity.IsDelay = value;
                        AddConditionalIsDirty();
                        OnIsDelayChanged();
                    }
                    RaisePropertyChanged(() => this.IsDelay);
                }
            }
        }

        /// <summary>Sets the SecurityLevel of the underlying entity</summary> 
        public string SecurityLevel
        {
            // Reads SecurityLevel as text, or null.
            get { return Entity == null ? null : Entity.SecurityLevel; }
            set
            {
                if (Entity != null)
                {
                    // Whatever level text this hook leaves in value is stored verbatim. No mapping
                    // to numbers happens here.
                    OnSecurityLevelChanging(ref value);
                    if (!Object.Equals(this.Entity.SecurityLevel, value))
                    {
                        this.Entity.SecurityLevel = value;
                        AddConditionalIsDirty();
                        OnSecurityLevelChanged();
                    }
                    RaisePropertyChanged(() => this.SecurityLevel);
                }
            }
        }

        /// <summary>Sets the NextPortDate of the underlying entity</summary> 
        public System.DateTime? NextPortDate
        {
            // Reads NextPortDate, or null.
            get { return Entity == null ? null : this.Entity.NextPortDate; }
            set
            {
                if (Entity != null)
                {
                    OnNextPortDateChanging(ref value);
                    if (!Object.Equals(this.Entity.NextPortDate, value))
                    {
                        this.Entity.NextPortDate = value;
                        AddConditionalIsDirty();
                        // Runs after NextPortDate is stored and dirty-marked. Logic that depends
                        // on the new date, such as recomputing related values, fits here.
                        OnNextPortDateChanged();
                    }
                    RaisePropertyChanged(() => this.NextPortDate);
                }
            }
        }
        /// <summary>
        /// Each Changing/Changed pair serves one property. The Changing form takes the incoming
        /// value by ref and may replace it before comparison. The Changed form takes nothing and
        /// runs only after a real write. Being void partial methods, any pair without an
        /// implementation becomes a no-op call.
        /// </summary>
        partial void OnBilgeRobChanging(ref decimal? value);
        partial void OnBilgeRobChanged();
        partial void OnSlopsRobChanging(ref decimal? value);
        partial void OnSlopsRobChanged();
        partial void OnSewageRobChanging(ref decimal? value);
        partial void OnSewageRobChanged();
        /// <summary>
        /// The parameter is float? to match RemainingDistance. An implementation must keep that
        /// exact type.
        /// </summary>
        partial void OnRemainingDistanceChanging(ref float? value);
        partial void OnRemainingDistanceChanged();
        partial void OnDistanceTravelledChanging(ref decimal? value);
        partial void OnDistanceTravelledChanged();
        partial void OnFWDomesticCapacityChanging(ref decimal? value);
        partial void OnFWDomesticCapacityChanged();
        partial void OnFWTechnicalCapacityChanging(ref decimal? value);
        partial void OnFWTechnicalCapacityChanged();
        partial void OnBilgeCapacityChanging(ref decimal? value);
        partial void OnBilgeCapacityChanged();
        partial void OnSludgeCapacityChanging(ref decimal? value);
        partial void OnSludgeCapacityChanged();
        partial void OnSlopCapacityChanging(ref decimal? value);
        partial void OnSlopCapacityChanged();
        partial void OnSewageCapacityChanging(ref decimal? value);
        partial void OnSewageCapacityChanged();
        /// <summary>
        /// From here the string hooks take ref string. Setting value to null in one of them clears
        /// the entity field when it was not already null.
        /// </summary>
        partial void OnVesselProfileTypeChanging(ref string value);
        partial void OnVesselProfileTypeChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        /// <summary>
        /// DateTime? hooks can shift or truncate the time, for example dropping seconds, before the
        /// tick comparison runs.
        /// </summary>
        partial void OnVesselBuiltDateChanging(ref System.DateTime? value);
        partial void OnVesselBuiltDateChanged();
        /// <summary>
        /// bool? hooks may turn null into a definite true or false before the value is compared.
        /// </summary>
        partial void OnIsNextPositionAvailableChanging(ref bool? value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref decimal? value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
        partial void OnNextPortNameChanging(ref string value);
        partial void OnNextPortNameChanged();
        partial void OnNextCntCodeChanging(ref string value);
        partial void OnNextCntCodeChanged();
        partial void OnLastestEventDateChanging(ref System.DateTime? value);
        partial void OnLastestEventDateChanged();
        partial void OnIsAgentAvailableChanging(ref bool? value);
        partial void OnIsAgentAvailableChanged();
        partial void OnLantitudeDegreeChanging(ref int? value);
        partial void OnLantitudeDegreeChanged();
        partial void OnLantitudeMinuteChanging(ref int? value);
        partial void OnLantitudeMinuteChanged();
        partial void OnLantitudeDirectionChanging(ref string value);
        partial void OnLantitudeDirectionChanged();
        partial void OnLongitudeDegreeChanging(ref int? value);
        partial void OnLongitudeDegreeChanged();
        partial void OnLongitudeMinuteChanging(ref int? value);
        partial void OnLongitudeMinuteChanged();
        partial void OnLongitudeDirectionChanging(ref string value);
        partial void OnLongitudeDirectionChanged();
        partial void OnIsDelayChanging(ref bool? value);
        partial void OnIsDelayChanged();
        partial void OnSecurityLevelChanging(ref string value);
        partial void OnSecurityLevelChanged();
        partial void OnNextPortDateChanging(ref System.DateTime? value);
        partial void OnNextPortDateChanged();
        /// <summary>
        /// The setters above call none of the hooks from here down, so implementing one of these
        /// has no effect through those setters.
        /// </summary>
        partial void OnDivisionFactorChanging(ref decimal? value);
        partial void OnDivisionFactorChanged();
        partial void OnVesselImoNumberChanging(ref string value);
        partial void OnVesselImoNumberChanged();
        partial void OnIsPortBadWeatherChanging(ref bool? value);
        partial void OnIsPortBadWeatherChanged();
        partial void OnCharterIdChanging(ref string value);
        partial void OnCharterIdChanged();
        partial void OnFromPortIdChanging(ref string value);
        partial void OnFromPortIdChanged();
        partial void OnHasFromPortAlertChanging(ref bool? value);
        partial void OnHasFromPortAlertChanged();
        partial void OnToPortIdChanging(ref string value);
        partial void OnToPortIdChanged();
        partial void OnHasToPortAlertChanging(ref bool? value);
        partial void OnHasToPortAlertChanged();
        partial void OnNextPortIdChanging(ref string value);
        partial void OnNextPortIdChanged();
        partial void OnHasNextPortAlertChanging(ref bool? value);
        partial void OnHasNextPortAlertChanged();
        partial void OnDeadweightChanging(ref int? value);
        partial void OnDeadweightChanged();
        partial void OnGrossTonnageChanging(ref decimal? value);
        partial void OnGrossTonnageChanged();
        partial void OnVoyIdChanging(ref string value);
        partial void OnVoyIdChanged();
        /// <summary>
        /// This hook takes a plain bool, so its value is never null, unlike the bool? flags
        /// elsewhere.
        /// </summary>
        partial void OnHasDailyOrderChanging(ref bool value);
        partial void OnHasDailyOrderChanged();
        partial void OnHasVoyageOrderChanging(ref bool value);
        partial void OnHasVoyageOrderChanged();
        /// <summary>
        /// Also a non-nullable bool, so an implementation only ever sees true or false.
        /// </summary>
        partial void OnCIIWithCorrectionChanging(ref bool value);
        partial void OnCIIWithCorrectionChanged();
        partial void OnAwtVesselConfirmationCountChanging(ref int? value);
        partial void OnAwtVesselConfirmationCountChanged();
        partial void OnAwtOfficeConfirmationCountChanging(ref int? value);
        partial void OnAwtOfficeConfirmationCountChanged();
        /// <summary>
        /// global::System.DateTime? is the same type as DateTime?. The global:: prefix only stops a
        /// nested namespace named System from taking precedence.
        /// </summary>
        partial void OnLastVerifiedEventDateChanging(ref global::System.DateTime? value);
        partial void OnLastVerifiedEventDateChanged();
        partial void OnVerifiedOnChanging(ref global::System.DateTime? value);
        partial void OnVerifiedOnChanged();
        partial void OnVerifiedByCrwNameChanging(ref string value);
        partial void OnVerifiedByCrwNameChanged();
        partial void OnVerifiedByRnkChanging(ref string value);
        partial void OnVerifiedByRnkChanged();
        partial void OnPortCallSourceNameChanging(ref string value);
        partial void OnPortCallSourceNameChanged();
        partial void OnNextPortCallSourceNameChanging(ref string value);
        partial void OnNextPortCallSourceNameChanged();
        partial void OnAwtSignOffActivityCountChanging(ref int? value);
        partial void OnAwtSignOffActivityCountChanged();
        /// <summary>
        /// Names with underscores such as VES_ID are used exactly as written and must match the
        /// members they pair with.
        /// </summary>
        partial void OnVES_IDChanging(ref string value);
        partial void OnVES_IDChanged();
        partial void OnPOS_IDChanging(ref string value);
        partial void OnPOS_IDChanged();
        partial void OnPLA_IDChanging(ref string value);
        partial void OnPLA_IDChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnPosTypeChanging(ref string value);
        partial void OnPosTypeChanged();
        /// <summary>
        /// Plain DateTime? here resolves through the using System directive to the same type as the
        /// fully qualified forms.
        /// </summary>
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnFromPortNameChanging(ref string value);
        partial void OnFromPortNameChanged();
        partial void OnFromCntCodeChanging(ref string value);
        partial void OnFromCntCodeChanged();
        partial void OnToPortNameChanging(ref string value);
        partial void OnToPortNameChanged();
        partial void OnToCntCodeChanging(ref string value);
        partial void OnToCntCodeChanged();
        /// <summary>
        /// TotalDistance uses a non-nullable decimal, so the hook cannot set null. A zero value is
        /// the lowest it can store without a sign restriction.
        /// </summary>
        partial void OnTotalDistanceChanging(ref decimal value);
        partial void OnTotalDistanceChanged();
        partial void OnCharterCompanyChanging(ref string value);
        partial void OnCharterCompanyChanged();
        partial void OnCharterVesselCodeChanging(ref string value);
        partial void OnCharterVesselCodeChanged();
        partial void OnCharterNumberChanging(ref string value);
        partial void OnCharterNumberChanged();
        partial void OnCharterTypeChanging(ref string value);
        partial void OnCharterTypeChanged();
        /// <summary>
        /// int? hooks such as this one can replace null with a number, or the reverse, before
        /// comparison.
        /// </summary>
        partial void OnCharterVoyageChanging(ref int? value);
        partial void OnCharterVoyageChanged();
        partial void OnCharterSpeedChanging(ref decimal? value);
        partial void OnCharterSpeedChanged();
        partial void OnCharterSwellLengthDescChanging(ref string value);
        partial void OnCharterSwellLengthDescChanged();
        partial void OnCharterWindForceDescChanging(ref string value);
        partial void OnCharterWindForceDescChanged();
        partial void OnCharterWindForceScaleChanging(ref int? value);
        partial void OnCharterWindForceScaleChanged();
        partial void OnCharterSwellLengthIdChanging(ref string value);
        partial void OnCharterSwellLengthIdChanged();
        /// <summary>
        /// Date and status hooks come in matching groups for Eosp, Berth, UnBerth and Faop. Each
        /// date and each status has its own independent pair.
        /// </summary>
        partial void OnEospDateChanging(ref DateTime? value);
        partial void OnEospDateChanged();
        partial void OnBerthDateChanging(ref DateTime? value);
        partial void OnBerthDateChanged();
        partial void OnUnBerthDateChanging(ref DateTime? value);
        partial void OnUnBerthDateChanged();
        partial void OnFaopDateChanging(ref DateTime? value);
        partial void OnFaopDateChanged();
        /// <summary>
        /// Status values are strings, so any mapping between a status and its date is left to
        /// implementations.
        /// </summary>
        partial void OnEospStatusChanging(ref string value);
        partial void OnEospStatusChanged();
        partial void OnBerthStatusChanging(ref string value);
        partial void OnBerthStatusChanged();
        partial void OnUnBerthStatusChanging(ref string value);
        partial void OnUnBerthStatusChanged();
        partial void OnFaopStatusChanging(ref string value);
        partial void OnFaopStatusChanged();
        partial void OnAvgSpeedChanging(ref decimal? value);
        partial void OnAvgSpeedChanged();
        /// <summary>
        /// Count hooks use int?, letting null stand apart from an explicit zero.
        /// </summary>
        partial void OnMECountChanging(ref int? value);
        partial void OnMECountChanged();
        partial void OnDGCountChanging(ref int? value);
        partial void OnDGCountChanged();
        partial void OnTGCountChanging(ref int? value);
        partial void OnTGCountChanged();
        partial void OnFWGCountChanging(ref int? value);
        partial void OnFWGCountChanged();
        partial void OnSGCountChanging(ref int? value);
        partial void OnSGCountChanged();
        /// <summary>
        /// These decimal? hooks follow the same ref pattern as the Rob properties above.
        /// </summary>
        partial void OnDomesticFWRobChanging(ref decimal? value);
        partial void OnDomesticFWRobChanged();
        partial void OnTechnicalFWRobChanging(ref decimal? value);
        partial void OnTechnicalFWRobChanged();
        partial void OnSludgeRobChanging(ref decimal? value);
        partial void OnSludgeRobChanged();
    }
}
