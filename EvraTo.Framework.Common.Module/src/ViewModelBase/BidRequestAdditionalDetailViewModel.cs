/*
 * Wraps a BidRequestAdditionalDetail entity so a view can bind to its fields, and keeps no state
 * of its own. Every stored property reads from the wrapped Entity and writes back into it. Each
 * setter compares the incoming value with the stored one, calls AddConditionalIsDirty only on a
 * real change, and then raises a change notification for its own property name. Many fields come
 * as a triple: a typed value, a Str text form and an IsValid flag. The three are stored separately
 * and never derived from one another here. Two read-only grid flags combine a text form with its
 * flag to pick out rows whose entered text was rejected.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All values live in Entity, which comes from the base wrapper, so attaching a different
    /// entity changes every property at once. While Entity is null, getters return null or false
    /// and setters do nothing, so the wrapper can be bound before data arrives without throwing.
    /// </summary>
    public class BidRequestAdditionalDetailViewModel : BaseEntityWrapper<BidRequestAdditionalDetail>
    {
        #region For Grid
        /// <summary>
        /// True only when IsValidManagementFees is false and StrManagementFees holds non-blank
        /// text. Example: text "12x" with the flag false gives true, so the cell is shown as an
        /// error. Text "   " gives false whatever the flag, so untouched cells are not flagged.
        /// With a null Entity the flag reads false and the text reads null, so the result is false.
        /// </summary>
        public Boolean IsInvalidManagementFess => !IsValidManagementFees && !string.IsNullOrWhiteSpace(StrManagementFees);
        /// <summary>
        /// Applies the same rule to the hull value: a non-blank StrHullValue whose IsValidHullValue
        /// is false. Setting either input raises a notification only for that input's own name, not
        /// for this property, so a bound cell learns of the new result only if something else asks
        /// it to re-read.
        /// </summary>
        public Boolean IsInValidHullValue => !IsValidHullValue && !string.IsNullOrWhiteSpace(StrHullValue);
        #endregion

        #region "Pro"
        /// <summary>
        /// The getter uses ?. so a missing entity yields null instead of throwing. The setter below
        /// it is the pattern that every property in this region follows: guard, compare, write,
        /// mark dirty, notify.
        /// </summary>
        public String BidRequestId
        {
            get
            {
                return this.Entity?.BidRequestId;
            }

            set
            {
                // While no entity is attached, the assigned value is dropped with no exception, no
                // dirty mark and no notification. A value bound before Entity is set is lost, not
                // queued for later.
                if(Entity != null)
                {
                    // Object.Equals on strings compares ordinally and is case-sensitive. Changing
                    // "br-1" to "BR-1" is a change and marks the wrapper dirty, while assigning
                    // the same text again is not a change.
                    if (!Object.Equals(this.Entity?.BidRequestId, value))
                    {
                        // The entity field is written before AddConditionalIsDirty runs, so
                        // anything that call looks at already sees the new value.
                        this.Entity.BidRequestId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised whenever Entity exists, even when the value did not change. Bound
                    // controls therefore re-read on every assignment; only the dirty mark depends
                    // on a real change.
                    RaisePropertyChanged(() => this.BidRequestId);
                }
            }
        }

        /// <summary>
        /// Stored apart from BidRequestId; assigning one never updates the other, so callers keep
        /// the pair consistent themselves.
        /// </summary>
        public String BidRequestNumber
        {
            get
            {
                return this.Entity?.BidRequestNumber;
            }

            set
            {
                if(Entity != null)
                {
                    // Reassigning an identical number skips AddConditionalIsDirty. This means a
                    // reload that writes the same values back leaves the dirty state as it was,
                    // apart from whatever notifications the base class handles.
                    if (!Object.Equals(this.Entity?.BidRequestNumber, value))
                    {
                        this.Entity.BidRequestNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BidRequestNumber);
                }
            }
        }

        /// <summary>
        /// Plain text with no Str twin and no validity flag. It is a separate entity field from
        /// BidRequestType near the end of the class, and nothing here copies between the two.
        /// </summary>
        public String RequestType
        {
            get
            {
                return this.Entity?.RequestType;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.RequestType, value))
                    {
                        this.Entity.RequestType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RequestType);
                }
            }
        }


        /// <summary>
        /// Typed fee amount, paired with StrManagementFees and IsValidManagementFees. Writing here
        /// neither rewrites the text nor changes the flag, so the grid's error flag keeps following
        /// the text.
        /// </summary>
        public Decimal? ManagementFees
        {
            get
            {
                return this.Entity?.ManagementFees;
            }

            set
            {
                if(Entity != null)
                {
                    // Both sides are boxed before comparison, and decimal equality compares
                    // numeric value. Replacing 10.00 with 10.0 is therefore not a change: no dirty
                    // mark, though the notification still fires. Null against null is equal, but
                    // null against 0 is not, so clearing a zero fee marks the wrapper dirty.
                    if (!Object.Equals(this.Entity?.ManagementFees, value))
                    {
                        this.Entity.ManagementFees = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ManagementFees);
                }
            }
        }

        /// <summary>
        /// Text form of the fee. Setting it does not parse into ManagementFees or touch
        /// IsValidManagementFees; whatever validates the text must set both itself.
        /// IsInvalidManagementFess reads this text, so blank text always hides the fee error.
        /// </summary>
        public String StrManagementFees
        {
            get
            {
                return this.Entity?.StrManagementFees;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrManagementFees, value))
                    {
                        this.Entity.StrManagementFees = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrManagementFees);
                }
            }
        }

        /// <summary>
        /// The comparison with true turns a missing entity, and any stored value other than true,
        /// into false. A wrapper with no entity therefore reports the fee as not valid, but the
        /// grid still shows no error because the text is null.
        /// </summary>
        public Boolean IsValidManagementFees
        {
            get
            {
                return this.Entity?.IsValidManagementFees == true;
            }

            set
            {
                if(Entity != null)
                {
                    // The comparison uses the entity's raw value, not the getter's collapsed one.
                    // If that stored value can be null, assigning false counts as a change even
                    // though the getter already returned false.
                    if (!Object.Equals(this.Entity?.IsValidManagementFees, value))
                    {
                        this.Entity.IsValidManagementFees = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidManagementFees);
                }
            }
        }

        /// <summary>
        /// One string, however many vessels it names. Nothing here splits it or checks it against
        /// NumberOfVessels.
        /// </summary>
        public String NameOfVessels
        {
            get
            {
                return this.Entity?.NameOfVessels;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.NameOfVessels, value))
                    {
                        this.Entity.NameOfVessels = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NameOfVessels);
                }
            }
        }

        /// <summary>
        /// Nullable year with no range check in this class. Any Int32, including 0 or a negative
        /// number, is stored as given; range rules, if any, belong to whatever sets
        /// IsValidVesselBuiltYear.
        /// </summary>
        public Int32? VesselBuiltYear
        {
            get
            {
                return this.Entity?.VesselBuiltYear;
            }

            set
            {
                if(Entity != null)
                {
                    // Boxed Int32 comparison: assigning 2005 over 2005 is equal and skips the
                    // dirty mark, while null against any year is a change.
                    if (!Object.Equals(this.Entity?.VesselBuiltYear, value))
                    {
                        this.Entity.VesselBuiltYear = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselBuiltYear);
                }
            }
        }

        /// <summary>
        /// Text twin of VesselBuiltYear. Storing "2005" here leaves VesselBuiltYear as it was until
        /// a caller also assigns 2005 to it, so the two can disagree for a while.
        /// </summary>
        public String StrVesselBuiltYear
        {
            get
            {
                return this.Entity?.StrVesselBuiltYear;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrVesselBuiltYear, value))
                    {
                        this.Entity.StrVesselBuiltYear = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrVesselBuiltYear);
                }
            }
        }

        /// <summary>
        /// Written from outside; this class never computes it from the text or the number. Neither
        /// grid flag at the top reads it, so a rejected year is not highlighted by those two.
        /// </summary>
        public Boolean IsValidVesselBuiltYear
        {
            get
            {
                return this.Entity?.IsValidVesselBuiltYear == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidVesselBuiltYear, value))
                    {
                        this.Entity.IsValidVesselBuiltYear = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidVesselBuiltYear);
                }
            }
        }

        /// <summary>
        /// Free text with no Str twin or validity flag, so nothing in this class can mark it as
        /// rejected.
        /// </summary>
        public String VesselBuiltLocation
        {
            get
            {
                return this.Entity?.VesselBuiltLocation;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.VesselBuiltLocation, value))
                    {
                        this.Entity.VesselBuiltLocation = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselBuiltLocation);
                }
            }
        }

        /// <summary>
        /// Independent of MainEngineModel; a maker can be changed without clearing a model that no
        /// longer fits, since no rule here links them.
        /// </summary>
        public String MainEngineMaker
        {
            get
            {
                return this.Entity?.MainEngineMaker;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.MainEngineMaker, value))
                    {
                        this.Entity.MainEngineMaker = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MainEngineMaker);
                }
            }
        }

        /// <summary>
        /// Compared ordinally like every string here, so trailing spaces make a different value and
        /// mark the wrapper dirty.
        /// </summary>
        public String MainEngineModel
        {
            get
            {
                return this.Entity?.MainEngineModel;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.MainEngineModel, value))
                    {
                        this.Entity.MainEngineModel = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MainEngineModel);
                }
            }
        }

        /// <summary>
        /// Typed rating stored as a nullable decimal. As with the fee, 1500 and 1500.00 compare
        /// equal, so switching between them skips the dirty mark.
        /// </summary>
        public Decimal? MainEngineMaximumContinuousRating
        {
            get
            {
                return this.Entity?.MainEngineMaximumContinuousRating;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.MainEngineMaximumContinuousRating, value))
                    {
                        this.Entity.MainEngineMaximumContinuousRating = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MainEngineMaximumContinuousRating);
                }
            }
        }

        /// <summary>
        /// Text version of the main engine rating. It stays as typed even when it cannot be read as
        /// a number, so a user's input survives until IsValidMainEngineMaximumContinuousRating and
        /// the typed value are set by the validating code.
        /// </summary>
        public String StrMainEngineMaximumContinuousRating
        {
            get
            {
                return this.Entity?.StrMainEngineMaximumContinuousRating;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrMainEngineMaximumContinuousRating, value))
                    {
                        this.Entity.StrMainEngineMaximumContinuousRating = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrMainEngineMaximumContinuousRating);
                }
            }
        }

        /// <summary>
        /// Only read through its getter here. No grid flag at the top of the class combines it with
        /// the text, unlike the fee and hull value.
        /// </summary>
        public Boolean IsValidMainEngineMaximumContinuousRating
        {
            get
            {
                return this.Entity?.IsValidMainEngineMaximumContinuousRating == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidMainEngineMaximumContinuousRating, value))
                    {
                        this.Entity.IsValidMainEngineMaximumContinuousRating = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidMainEngineMaximumContinuousRating);
                }
            }
        }

        /// <summary>
        /// Auxiliary engine fields mirror the main engine fields one for one but are kept in
        /// separate entity fields; editing one set never changes the other.
        /// </summary>
        public String AuxillaryEngineMaker
        {
            get
            {
                return this.Entity?.AuxillaryEngineMaker;
            }

            set
            {
                if(Entity != null)
                {
                    // A null maker replaced by text, or text replaced by null, always counts as a
                    // change, because Object.Equals treats null as equal only to null.
                    if (!Object.Equals(this.Entity?.AuxillaryEngineMaker, value))
                    {
                        this.Entity.AuxillaryEngineMaker = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxillaryEngineMaker);
                }
            }
        }

        /// <summary>
        /// Plain model string for the auxiliary engine, with no validity flag.
        /// </summary>
        public String AuxillaryEngineModel
        {
            get
            {
                return this.Entity?.AuxillaryEngineModel;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.AuxillaryEngineModel, value))
                    {
                        this.Entity.AuxillaryEngineModel = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxillaryEngineModel);
                }
            }
        }

        /// <summary>
        /// Nullable decimal rating. Null means no value was entered, which is distinct from 0:
        /// setting 0 over null marks the wrapper dirty.
        /// </summary>
        public Decimal? AuxillaryEngineMaximumContinuousRating
        {
            get
            {
                return this.Entity?.AuxillaryEngineMaximumContinuousRating;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.AuxillaryEngineMaximumContinuousRating, value))
                    {
                        this.Entity.AuxillaryEngineMaximumContinuousRating = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxillaryEngineMaximumContinuousRating);
                }
            }
        }

        /// <summary>
        /// Holds the entered text for the auxiliary rating alongside the typed value. The wrapper
        /// does not convert in either direction.
        /// </summary>
        public String StrAuxillaryEngineMaximumContinuousRating
        {
            get
            {
                return this.Entity?.StrAuxillaryEngineMaximumContinuousRating;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrAuxillaryEngineMaximumContinuousRating, value))
                    {
                        this.Entity.StrAuxillaryEngineMaximumContinuousRating = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrAuxillaryEngineMaximumContinuousRating);
                }
            }
        }

        /// <summary>
        /// Reads false when the entity is missing or the stored flag is not true, so callers cannot
        /// tell "not yet checked" from "rejected" through this getter alone.
        /// </summary>
        public Boolean IsValidAuxillaryEngineMaximumContinuousRating
        {
            get
            {
                return this.Entity?.IsValidAuxillaryEngineMaximumContinuousRating == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidAuxillaryEngineMaximumContinuousRating, value))
                    {
                        this.Entity.IsValidAuxillaryEngineMaximumContinuousRating = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidAuxillaryEngineMaximumContinuousRating);
                }
            }
        }

        /// <summary>
        /// Kept as a string, so comparison is textual: "0123" and "123" are different values and
        /// switching between them marks the wrapper dirty.
        /// </summary>
        public String VesselIMONumber
        {
            get
            {
                return this.Entity?.VesselIMONumber;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.VesselIMONumber, value))
                    {
                        this.Entity.VesselIMONumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselIMONumber);
                }
            }
        }

        /// <summary>
        /// Typed deadweight. Decimal precision and trailing zeros do not affect the change check,
        /// only the numeric value does.
        /// </summary>
        public Decimal? VesselDeadWeight
        {
            get
            {
                return this.Entity?.VesselDeadWeight;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.VesselDeadWeight, value))
                    {
                        this.Entity.VesselDeadWeight = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselDeadWeight);
                }
            }
        }

        /// <summary>
        /// Raw deadweight text. A caller that clears this but not VesselDeadWeight leaves a number
        /// with no text behind it; the wrapper allows that.
        /// </summary>
        public String StrVesselDeadWeight
        {
            get
            {
                return this.Entity?.StrVesselDeadWeight;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrVesselDeadWeight, value))
                    {
                        this.Entity.StrVesselDeadWeight = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrVesselDeadWeight);
                }
            }
        }

        /// <summary>
        /// Follows the same true-only reading as the other flags, so it is false whenever Entity is
        /// null.
        /// </summary>
        public Boolean IsValidVesselDeadWeight
        {
            get
            {
                return this.Entity?.IsValidVesselDeadWeight == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidVesselDeadWeight, value))
                    {
                        this.Entity.IsValidVesselDeadWeight = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidVesselDeadWeight);
                }
            }
        }

        /// <summary>
        /// Has a validity flag but no Str twin, so the string itself is both the entered text and
        /// the stored value.
        /// </summary>
        public String Flag
        {
            get
            {
                return this.Entity?.Flag;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.Flag, value))
                    {
                        this.Entity.Flag = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Flag);
                }
            }
        }

        /// <summary>
        /// Not combined with Flag into a grid error here; a blank Flag with this set to false reads
        /// the same as a rejected one.
        /// </summary>
        public Boolean IsValidFlag
        {
            get
            {
                return this.Entity?.IsValidFlag == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidFlag, value))
                    {
                        this.Entity.IsValidFlag = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidFlag);
                }
            }
        }

        /// <summary>
        /// Nullable integer period. No unit or range is enforced in this class.
        /// </summary>
        public Int32? BudgetPeriod
        {
            get
            {
                return this.Entity?.BudgetPeriod;
            }

            set
            {
                if(Entity != null)
                {
                    // Boxed Int32 comparison, so 12 over 12 is unchanged, and 12 over null is a
                    // change.
                    if (!Object.Equals(this.Entity?.BudgetPeriod, value))
                    {
                        this.Entity.BudgetPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BudgetPeriod);
                }
            }
        }

        /// <summary>
        /// Entered text for the period, independent of BudgetPeriod until a caller copies the
        /// parsed number across.
        /// </summary>
        public String StrBudgetPeriod
        {
            get
            {
                return this.Entity?.StrBudgetPeriod;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrBudgetPeriod, value))
                    {
                        this.Entity.StrBudgetPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrBudgetPeriod);
                }
            }
        }

        /// <summary>
        /// Set by the validating code after it reads StrBudgetPeriod; assigning it alone never
        /// changes the text or the number.
        /// </summary>
        public Boolean IsValidBudgetPeriod
        {
            get
            {
                return this.Entity?.IsValidBudgetPeriod == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidBudgetPeriod, value))
                    {
                        this.Entity.IsValidBudgetPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidBudgetPeriod);
                }
            }
        }

        /// <summary>
        /// Free text with no validity flag or Str twin.
        /// </summary>
        public String TradingArea
        {
            get
            {
                return this.Entity?.TradingArea;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.TradingArea, value))
                    {
                        this.Entity.TradingArea = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TradingArea);
                }
            }
        }

        /// <summary>
        /// Stored as text; its flag is kept beside it and not derived from it here.
        /// </summary>
        public String PreferredOfficeLocation
        {
            get
            {
                return this.Entity?.PreferredOfficeLocation;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.PreferredOfficeLocation, value))
                    {
                        this.Entity.PreferredOfficeLocation = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PreferredOfficeLocation);
                }
            }
        }

        /// <summary>
        /// Reads true only when the entity stores true; assigning the same value again still
        /// notifies but does not mark dirty.
        /// </summary>
        public Boolean IsValidPreferredOfficeLocation
        {
            get
            {
                return this.Entity?.IsValidPreferredOfficeLocation == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidPreferredOfficeLocation, value))
                    {
                        this.Entity.IsValidPreferredOfficeLocation = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidPreferredOfficeLocation);
                }
            }
        }

        /// <summary>
        /// Held as a string rather than a Boolean, so any text is accepted and compared ordinally.
        /// </summary>
        public String GroupServiceExcluded
        {
            get
            {
                return this.Entity?.GroupServiceExcluded;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.GroupServiceExcluded, value))
                    {
                        this.Entity.GroupServiceExcluded = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.GroupServiceExcluded);
                }
            }
        }

        /// <summary>
        /// Typed hull value. The grid error flag does not look at this number, only at StrHullValue
        /// and IsValidHullValue.
        /// </summary>
        public Decimal? HullValue
        {
            get
            {
                return this.Entity?.HullValue;
            }

            set
            {
                if(Entity != null)
                {
                    // Decimal equality by value: 2500000 and 2500000.00 are equal, so no dirty
                    // mark; null and 0 are not.
                    if (!Object.Equals(this.Entity?.HullValue, value))
                    {
                        this.Entity.HullValue = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.HullValue);
                }
            }
        }

        /// <summary>
        /// One input of IsInValidHullValue. Setting this to blank text makes that flag false at
        /// once, even when IsValidHullValue is still false.
        /// </summary>
        public String StrHullValue
        {
            get
            {
                return this.Entity?.StrHullValue;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrHullValue, value))
                    {
                        this.Entity.StrHullValue = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrHullValue);
                }
            }
        }

        /// <summary>
        /// Second input of IsInValidHullValue. With StrHullValue "abc", setting this to false makes
        /// the grid flag true; setting it to true makes it false.
        /// </summary>
        public Boolean IsValidHullValue
        {
            get
            {
                return this.Entity?.IsValidHullValue == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidHullValue, value))
                    {
                        this.Entity.IsValidHullValue = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidHullValue);
                }
            }
        }

        /// <summary>
        /// Free text with no length check in this class; every distinct string, however long, is
        /// stored and marks the wrapper dirty.
        /// </summary>
        public String AdditionalRemarks
        {
            get
            {
                return this.Entity?.AdditionalRemarks;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.AdditionalRemarks, value))
                    {
                        this.Entity.AdditionalRemarks = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AdditionalRemarks);
                }
            }
        }

        /// <summary>
        /// Nullable count. The class does not reject negative values; that is left to whatever sets
        /// IsValidCrewComplement.
        /// </summary>
        public Int32? CrewComplement
        {
            get
            {
                return this.Entity?.CrewComplement;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.CrewComplement, value))
                    {
                        this.Entity.CrewComplement = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewComplement);
                }
            }
        }

        /// <summary>
        /// Text form of the crew complement, not parsed here.
        /// </summary>
        public String StrCrewComplement
        {
            get
            {
                return this.Entity?.StrCrewComplement;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrCrewComplement, value))
                    {
                        this.Entity.StrCrewComplement = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrCrewComplement);
                }
            }
        }

        /// <summary>
        /// Flag for the crew complement. Like every IsValid getter, it collapses a missing entity
        /// to false.
        /// </summary>
        public Boolean IsValidCrewComplement
        {
            get
            {
                return this.Entity?.IsValidCrewComplement == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidCrewComplement, value))
                    {
                        this.Entity.IsValidCrewComplement = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidCrewComplement);
                }
            }
        }

        /// <summary>
        /// Three-state value. Unlike the non-nullable Boolean properties, the getter passes null
        /// through instead of turning it into false, so a bound control can show "not set".
        /// </summary>
        public Boolean? CBA
        {
            get
            {
                return this.Entity?.CBA;
            }

            set
            {
                if(Entity != null)
                {
                    // Null compared with false is unequal, so moving from "not set" to false marks
                    // the wrapper dirty even though both may look unchecked in a view.
                    if (!Object.Equals(this.Entity?.CBA, value))
                    {
                        this.Entity.CBA = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CBA);
                }
            }
        }

        /// <summary>
        /// Text form of CBA. Converting between the text and the nullable Boolean happens outside
        /// this class.
        /// </summary>
        public String StrCBA
        {
            get
            {
                return this.Entity?.StrCBA;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrCBA, value))
                    {
                        this.Entity.StrCBA = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrCBA);
                }
            }
        }

        /// <summary>
        /// Validity flag for the CBA text; it is never computed from StrCBA here.
        /// </summary>
        public Boolean IsValidCBA
        {
            get
            {
                return this.Entity?.IsValidCBA == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidCBA, value))
                    {
                        this.Entity.IsValidCBA = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidCBA);
                }
            }
        }

        /// <summary>
        /// Plain text with no flag, stored exactly as assigned, including its casing.
        /// </summary>
        public String Currency
        {
            get
            {
                return this.Entity?.Currency;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Text value whose flag is kept separately; there is no Str twin because the string is the
        /// value.
        /// </summary>
        public String ManagementType
        {
            get
            {
                return this.Entity?.ManagementType;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.ManagementType, value))
                    {
                        this.Entity.ManagementType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ManagementType);
                }
            }
        }

        /// <summary>
        /// Does not take part in either grid flag at the top of the class.
        /// </summary>
        public Boolean IsValidManagementType
        {
            get
            {
                return this.Entity?.IsValidManagementType == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidManagementType, value))
                    {
                        this.Entity.IsValidManagementType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidManagementType);
                }
            }
        }

        /// <summary>
        /// Client name as text. Nothing here links it to OwnerName or IsExistingClient.
        /// </summary>
        public String ClientName
        {
            get
            {
                return this.Entity?.ClientName;
            }

            set
            {
                if(Entity != null)
                {
                    // Ordinal comparison: a change only in letter case still marks the wrapper
                    // dirty.
                    if (!Object.Equals(this.Entity?.ClientName, value))
                    {
                        this.Entity.ClientName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ClientName);
                }
            }
        }

        /// <summary>
        /// Nullable count with no range check, and not tied to NameOfVessels.
        /// </summary>
        public Int32? NumberOfVessels
        {
            get
            {
                return this.Entity?.NumberOfVessels;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.NumberOfVessels, value))
                    {
                        this.Entity.NumberOfVessels = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NumberOfVessels);
                }
            }
        }

        /// <summary>
        /// Entered text of the vessel count, kept even when it is not a whole number.
        /// </summary>
        public String StrNumberOfVessels
        {
            get
            {
                return this.Entity?.StrNumberOfVessels;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrNumberOfVessels, value))
                    {
                        this.Entity.StrNumberOfVessels = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrNumberOfVessels);
                }
            }
        }

        /// <summary>
        /// Flag for the vessel count text, set by external validation.
        /// </summary>
        public Boolean IsValidNumberOfVessels
        {
            get
            {
                return this.Entity?.IsValidNumberOfVessels == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidNumberOfVessels, value))
                    {
                        this.Entity.IsValidNumberOfVessels = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidNumberOfVessels);
                }
            }
        }

        /// <summary>
        /// Nullable Boolean passed through as is; null, true and false are three distinct stored
        /// states.
        /// </summary>
        public Boolean? IsExistingClient
        {
            get
            {
                return this.Entity?.IsExistingClient;
            }

            set
            {
                if(Entity != null)
                {
                    // Assigning true over null, or null over false, is a change; only an identical
                    // state skips the dirty mark.
                    if (!Object.Equals(this.Entity?.IsExistingClient, value))
                    {
                        this.Entity.IsExistingClient = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsExistingClient);
                }
            }
        }

        /// <summary>
        /// Text form of IsExistingClient, not parsed into it here.
        /// </summary>
        public String StrIsExistingClient
        {
            get
            {
                return this.Entity?.StrIsExistingClient;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrIsExistingClient, value))
                    {
                        this.Entity.StrIsExistingClient = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrIsExistingClient);
                }
            }
        }

        /// <summary>
        /// Flag for that text. The doubled "Is" follows the entity's field name, so a rename here
        /// must match the entity.
        /// </summary>
        public Boolean IsValidIsExistingClient
        {
            get
            {
                return this.Entity?.IsValidIsExistingClient == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidIsExistingClient, value))
                    {
                        this.Entity.IsValidIsExistingClient = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidIsExistingClient);
                }
            }
        }

        /// <summary>
        /// Nullable date. Equality goes through DateTime.Equals, which compares ticks and ignores
        /// Kind, so the same clock time as Utc and as Local counts as unchanged.
        /// </summary>
        public DateTime? BudgetFromDate
        {
            get
            {
                return this.Entity?.BudgetFromDate;
            }

            set
            {
                if(Entity != null)
                {
                    // A date that differs only by milliseconds is a different tick count and
                    // therefore a change that marks the wrapper dirty.
                    if (!Object.Equals(this.Entity?.BudgetFromDate, value))
                    {
                        this.Entity.BudgetFromDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BudgetFromDate);
                }
            }
        }

        /// <summary>
        /// Entered text of the start date. It is not parsed here, so its format is whatever the
        /// caller supplies.
        /// </summary>
        public String StrBudgetFromDate
        {
            get
            {
                return this.Entity?.StrBudgetFromDate;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrBudgetFromDate, value))
                    {
                        this.Entity.StrBudgetFromDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrBudgetFromDate);
                }
            }
        }

        /// <summary>
        /// Set by the code that checks StrBudgetFromDate; assigning it does not change
        /// BudgetFromDate.
        /// </summary>
        public Boolean IsValidBudgetFromDate
        {
            get
            {
                return this.Entity?.IsValidBudgetFromDate == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidBudgetFromDate, value))
                    {
                        this.Entity.IsValidBudgetFromDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidBudgetFromDate);
                }
            }
        }

        /// <summary>
        /// No ordering check against BudgetFromDate: an end date before the start date is stored
        /// without complaint.
        /// </summary>
        public DateTime? BudgetToDate
        {
            get
            {
                return this.Entity?.BudgetToDate;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.BudgetToDate, value))
                    {
                        this.Entity.BudgetToDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BudgetToDate);
                }
            }
        }

        /// <summary>
        /// Entered end-date text, independent of BudgetToDate.
        /// </summary>
        public String StrBudgetToDate
        {
            get
            {
                return this.Entity?.StrBudgetToDate;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrBudgetToDate, value))
                    {
                        this.Entity.StrBudgetToDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrBudgetToDate);
                }
            }
        }

        /// <summary>
        /// Flag for the end-date text. A range check across both dates, if one exists, is outside
        /// this class.
        /// </summary>
        public Boolean IsValidBudgetToDate
        {
            get
            {
                return this.Entity?.IsValidBudgetToDate == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidBudgetToDate, value))
                    {
                        this.Entity.IsValidBudgetToDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidBudgetToDate);
                }
            }
        }

        /// <summary>
        /// Plain text with no validity flag.
        /// </summary>
        public String OwnerName
        {
            get
            {
                return this.Entity?.OwnerName;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.OwnerName, value))
                    {
                        this.Entity.OwnerName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OwnerName);
                }
            }
        }

        /// <summary>
        /// Settable like every other field here. Assigning it marks the wrapper dirty when the tick
        /// count differs, so reloading a created date with different precision can flag the row as
        /// changed.
        /// </summary>
        public DateTime? CreatedDate
        {
            get
            {
                return this.Entity?.CreatedDate;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.CreatedDate, value))
                    {
                        this.Entity.CreatedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedDate);
                }
            }
        }

        /// <summary>
        /// Text version of the created date.
        /// </summary>
        public String StrCreatedDate
        {
            get
            {
                return this.Entity?.StrCreatedDate;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrCreatedDate, value))
                    {
                        this.Entity.StrCreatedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrCreatedDate);
                }
            }
        }

        /// <summary>
        /// Flag for StrCreatedDate; false whenever Entity is null.
        /// </summary>
        public Boolean IsValidCreatedDate
        {
            get
            {
                return this.Entity?.IsValidCreatedDate == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidCreatedDate, value))
                    {
                        this.Entity.IsValidCreatedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidCreatedDate);
                }
            }
        }

        /// <summary>
        /// Nullable date compared by ticks, with the same Kind-blind equality as the budget dates.
        /// </summary>
        public DateTime? RequestedDate
        {
            get
            {
                return this.Entity?.RequestedDate;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.RequestedDate, value))
                    {
                        this.Entity.RequestedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RequestedDate);
                }
            }
        }

        /// <summary>
        /// Text of the requested date, kept as entered.
        /// </summary>
        public String StrRequestedDate
        {
            get
            {
                return this.Entity?.StrRequestedDate;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrRequestedDate, value))
                    {
                        this.Entity.StrRequestedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrRequestedDate);
                }
            }
        }

        /// <summary>
        /// Validity flag for the requested-date text, set from outside.
        /// </summary>
        public Boolean IsValidRequestedDate
        {
            get
            {
                return this.Entity?.IsValidRequestedDate == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidRequestedDate, value))
                    {
                        this.Entity.IsValidRequestedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidRequestedDate);
                }
            }
        }

        /// <summary>
        /// Vessel type as text. Changing it leaves VesselSubType and VesselSubTypeId as they were,
        /// because this class keeps no dependency between them.
        /// </summary>
        public String VesselType
        {
            get
            {
                return this.Entity?.VesselType;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        /// <summary>
        /// Flag for the vessel type, separate from the flag on the subtype.
        /// </summary>
        public Boolean IsValidVesselType
        {
            get
            {
                return this.Entity?.IsValidVesselType == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidVesselType, value))
                    {
                        this.Entity.IsValidVesselType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidVesselType);
                }
            }
        }

        /// <summary>
        /// Subtype name, stored alongside VesselSubTypeId but not looked up from it.
        /// </summary>
        public String VesselSubType
        {
            get
            {
                return this.Entity?.VesselSubType;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.VesselSubType, value))
                    {
                        this.Entity.VesselSubType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselSubType);
                }
            }
        }

        /// <summary>
        /// Reads false when the entity is missing, just like the flag on the vessel type.
        /// </summary>
        public Boolean IsValidVesselSubType
        {
            get
            {
                return this.Entity?.IsValidVesselSubType == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidVesselSubType, value))
                    {
                        this.Entity.IsValidVesselSubType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidVesselSubType);
                }
            }
        }

        /// <summary>
        /// Stored apart from BidRequestId; the wrapper keeps no link between the two identifiers.
        /// </summary>
        public String SFBidRequestId
        {
            get
            {
                return this.Entity?.SFBidRequestId;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.SFBidRequestId, value))
                    {
                        this.Entity.SFBidRequestId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SFBidRequestId);
                }
            }
        }

        /// <summary>
        /// Non-nullable in the wrapper: the getter turns a missing entity into false, and the
        /// setter's comparison still uses the entity's own stored value.
        /// </summary>
        public Boolean IsDirectEmployment
        {
            get
            {
                return this.Entity?.IsDirectEmployment == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsDirectEmployment, value))
                    {
                        this.Entity.IsDirectEmployment = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDirectEmployment);
                }
            }
        }

        /// <summary>
        /// Nullable year with a text twin. Its validity flag is IsValidBudgetYear, which has no
        /// "Bid" in its name.
        /// </summary>
        public Int32? BidBudgetYear
        {
            get
            {
                return this.Entity?.BidBudgetYear;
            }

            set
            {
                if(Entity != null)
                {
                    // Boxed integer comparison: assigning the same year again is not a change.
                    if (!Object.Equals(this.Entity?.BidBudgetYear, value))
                    {
                        this.Entity.BidBudgetYear = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BidBudgetYear);
                }
            }
        }

        /// <summary>
        /// Entered year text. It is not parsed into BidBudgetYear by this class.
        /// </summary>
        public String StrBidBudgetYear
        {
            get
            {
                return this.Entity?.StrBidBudgetYear;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.StrBidBudgetYear, value))
                    {
                        this.Entity.StrBidBudgetYear = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StrBidBudgetYear);
                }
            }
        }

        /// <summary>
        /// Month count held as a nullable decimal, so fractional months such as 6.5 are stored as
        /// given. There is no text twin for it.
        /// </summary>
        public Decimal? BidBudgetMonths
        {
            get
            {
                return this.Entity?.BidBudgetMonths;
            }

            set
            {
                if(Entity != null)
                {
                    // Value equality: 6 and 6.0 compare equal, so switching between them skips the
                    // dirty mark.
                    if (!Object.Equals(this.Entity?.BidBudgetMonths, value))
                    {
                        this.Entity.BidBudgetMonths = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BidBudgetMonths);
                }
            }
        }

        /// <summary>
        /// Validity flag for the bid budget year, named without the "Bid" prefix.
        /// </summary>
        public Boolean IsValidBudgetYear
        {
            get
            {
                return this.Entity?.IsValidBudgetYear == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidBudgetYear, value))
                    {
                        this.Entity.IsValidBudgetYear = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidBudgetYear);
                }
            }
        }

        /// <summary>
        /// Flag for the month count; it is set from outside because this class keeps no month text
        /// to check.
        /// </summary>
        public Boolean IsValidBudgetMonth
        {
            get
            {
                return this.Entity?.IsValidBudgetMonth == true;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.IsValidBudgetMonth, value))
                    {
                        this.Entity.IsValidBudgetMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidBudgetMonth);
                }
            }
        }

        /// <summary>
        /// Identifier stored beside VesselSubType. Neither value is derived from the other, so
        /// callers must update both together.
        /// </summary>
        public String VesselSubTypeId
        {
            get
            {
                return this.Entity?.VesselSubTypeId;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.VesselSubTypeId, value))
                    {
                        this.Entity.VesselSubTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselSubTypeId);
                }
            }
        }

        /// <summary>
        /// Plain text with no flag, compared ordinally like the other strings.
        /// </summary>
        public String WatDescription
        {
            get
            {
                return this.Entity?.WatDescription;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.WatDescription, value))
                    {
                        this.Entity.WatDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WatDescription);
                }
            }
        }

        /// <summary>
        /// Nullable date with no text twin or validity flag; equality ignores Kind.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return this.Entity?.DueDate;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        /// <summary>
        /// Plain string with no validity flag.
        /// </summary>
        public String CoyId
        {
            get
            {
                return this.Entity?.CoyId;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Non-nullable Boolean: a missing entity reads as false, and assignments are dropped until
        /// an entity is attached.
        /// </summary>
        public Boolean IsWon
        {
            get
            {
                return this.Entity?.IsWon == true;
            }

            set
            {
                if(Entity != null)
                {
                    // Assigning false over a stored false skips the dirty mark but still notifies,
                    // like every setter here.
                    if (!Object.Equals(this.Entity?.IsWon, value))
                    {
                        this.Entity.IsWon = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsWon);
                }
            }
        }

        /// <summary>
        /// Text field stored independently of RequestType; it ends the block of entity-backed
        /// properties, all of which follow the same guard, compare, mark and notify order.
        /// </summary>
        public String BidRequestType
        {
            get
            {
                return this.Entity?.BidRequestType;
            }

            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(this.Entity?.BidRequestType, value))
                    {
                        this.Entity.BidRequestType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BidRequestType);
                }
            }
        }
        #endregion
    }
}
