/*
 * Wraps a BudgetDefaultDetail entity so a crew budget default record can be bound, tracked for
 * changes and validated. Most properties pass straight through to the wrapped Entity. Their
 * getters fall back to null or 0 when there is no entity, and their setters write only changed
 * values, call AddConditionalIsDirty and raise a change notification. Lookup selections and three
 * budget dates live in fields of the view model instead, and CreateValidationRules registers
 * required-value, non-zero and year-order checks over both kinds. Construction registers those
 * rules first, then OnInitialised derives vessel ages from the stored build years, clamps negative
 * deadweights and turns integer budget years into January 1 dates. Vessel-age setters rewrite the
 * matching build years, and a real change of CrewVesTypeID invokes the crewVesselTypeChanged
 * callback.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using System.ComponentModel.DataAnnotations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetDefaultDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetDefaultDetail>
    {
        #region Fields

        /// <summary>
        /// These are set by the owning view and invoked when the crew vessel type changes. Cleanup
        /// nulls them.
        /// </summary>
        public Action crewVesselTypeChanged;
        public Action crewVesselSubTypeChanged;
        /// <summary>
        /// Backing fields for the Selected* lookup properties. They are held only here, apart from
        /// the entity's string id and description properties, and a setter of one does not update
        /// the other.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedVesselType;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedSubVesselType;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedTradingArea;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedCBA;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedWageGroup;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedFlag;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedWageScale;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedCostBasis;
        /// <summary>
        /// Backing fields for the three date properties. OnInitialised fills them with January 1 of
        /// the entity's integer years, and their setters do not write back to the entity.
        /// </summary>
        private DateTime? _crewBudgetYear;
        private DateTime? _budgetFromYear;
        private DateTime? _budgetToYear;

        #endregion


        #region Validation

        /// <summary>
        /// Registers one rule per validated property through AddPropertyValidation. Each lambda
        /// reads the current property value when it is evaluated, not when it is registered, so
        /// later assignments are seen. It returns a message for an error, or null when the value
        /// passes. OnInitialised calls this before it assigns any property.
        /// </summary>
        private void CreateValidationRules()
        {
            // Only null fails for this lookup and the ones below. Any selected Lookup object
            // passes, whatever its contents.
            AddPropertyValidation(() => this.SelectedWageGroup, () =>
            {
                if (SelectedWageGroup == null)
                {
                    return "Wage group cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => this.SelectedCBA, () =>
            {
                if (SelectedCBA == null)
                {
                    return "Collective Bargaining Agreement cannot be blank.";
                }

                return null;
            });

            // The selected lookup is checked here, not CrewVesTypeID, so the entity's string id
            // can hold a value while this rule still reports the selection as missing.
            AddPropertyValidation(() => this.SelectedVesselType, () =>
            {
                if (SelectedVesselType == null)
                {
                    return "Vessel type is missing.";
                }

                return null;
            });

            AddPropertyValidation(() => this.SelectedSubVesselType, () =>
            {
                if (SelectedSubVesselType == null)
                {
                    return "Vessel Sub Type cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => this.VictualingRate, () =>
            {
                // Only zero is rejected; negative rates pass this rule.
                if (VictualingRate == 0)
                {
                    return "Victualling Rate cannot be 0.";
                }

                return null;
            });

            // Checks the SelectedFlag lookup. FlagId and FlagName on the entity have no rule of
            // their own in this method.
            AddPropertyValidation(() => this.SelectedFlag, () =>
            {
                if (SelectedFlag == null)
                {
                    return "Vessel flag cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => this.SelectedTradingArea, () =>
            {
                if (SelectedTradingArea == null)
                {
                    return "Trading Area is not valid.";
                }

                return null;
            });

            AddPropertyValidation(() => this.SelectedWageScale, () =>
            {
                if (SelectedWageScale == null)
                {
                    return "Wages cannot be blank.";
                }

                return null;
            });

            // BudgetMonth is a nullable decimal, so 0 and null are told apart and get different
            // messages. For example, 0 gives the "cannot be 0" message, and null, which includes
            // the no-entity case, gives "cannot be blank".
            AddPropertyValidation(() => this.BudgetMonth, () =>
            {

                // This check comes first, but with a null BudgetMonth the comparison is false and
                // the null check below still applies.
                if (BudgetMonth == 0)
                {
                    return "Number of Months cannot be 0." ;
                }
                if (BudgetMonth == null)
                {
                    return "Number of Month cannot be blank";
                }

                return null;
            });

            // BudgetFromYear stays null when FromBudgetYear was 0 at initialisation, so this rule
            // reports it as empty until a date is chosen.
            AddPropertyValidation(() => this.BudgetFromYear, () =>
            {
                if (BudgetFromYear == null)
                {                    
                    return "Budget from cannot be empty";
                }
                // A null BudgetToYear makes this lifted comparison false, so a missing upper bound
                // is not reported here. It is reported by the BudgetToYear rule instead.
                if (BudgetFromYear > BudgetToYear)
                {
                    return "From Budget Year Greater than To Budget Year";
                }

                return null;
            });

            // Works with the rule above. With From at 2025-01-01 and To at 2024-01-01, both rules
            // return the same message. With both at 2024-01-01, both pass.
            AddPropertyValidation(() => this.BudgetToYear, () =>
            {
                if (BudgetToYear == null)
                {
                    return "Budget to cannot be empty";
                }
                // Mirrors the BudgetFromYear check so the error appears on whichever field the
                // user edits. Equal years pass the check.
                if (BudgetFromYear > BudgetToYear)
                {
                    return "From Budget Year Greater than To Budget Year";
                }

                return null;
            });

            // Checks the SelectedCostBasis lookup. The Costbasis enum value on the entity has no
            // rule in this method.
            AddPropertyValidation(() => this.SelectedCostBasis, () =>
            {
                if (SelectedCostBasis == null)
                {
                    return "Cost Basis cannot be blank.";
                }

                return null;
            });

            // Only the upper age bound is required to be non-zero. FromVesselAge may be 0, which
            // means a new vessel.
            AddPropertyValidation(() => this.ToVesselAge, () =>
            {
                // A decimal age such as 0.5 is non-zero and passes, even though the casts in the
                // age handlers truncate it to 0 when the build year is derived.
                if (ToVesselAge == 0)
                {
                    return "Age to cannot be 0.";
                }

                return null;
            });

            // CrewBudgetYear is filled only from a non-zero BudgetYear in OnInitialised, so an
            // entity with BudgetYear 0 starts with this error until a date is set.
            AddPropertyValidation(() => this.CrewBudgetYear, () =>
            {
                if (CrewBudgetYear == null)
                {
                    return "Assumption set cannot be null.";
                }

                return null;
            });
        }

        #endregion

        #region Commands               
        /// <summary>
        /// Clears the callbacks so handlers held by other view models are released. It also nulls
        /// the lookup selections before the base class cleans up. Each reset goes through the
        /// property setter and so raises its change notifications.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks matter for the lookup properties below, whose setters raise a
            // notification on every assignment. Skipping the ones already null avoids redundant
            // notifications. For the callback fields the check makes no difference to the result.
            if (crewVesselTypeChanged != null)
            {
                crewVesselTypeChanged = null;
            }
            // SelectedCostBasis is cleared here, while CrewBudgetYear, BudgetFromYear and
            // BudgetToYear are left as they are by this method.
            if (SelectedCostBasis != null)
            {
                SelectedCostBasis = null;
            }
            if (crewVesselSubTypeChanged != null)
            {
                crewVesselSubTypeChanged = null;
            }
            if (SelectedCBA != null)
            {
                SelectedCBA = null;
            }
            if (SelectedFlag != null)
            {
                SelectedFlag = null;
            }
            if (SelectedSubVesselType != null)
            {
                SelectedSubVesselType = null;
            }
            if (SelectedTradingArea != null)
            {
                SelectedTradingArea = null;
            }
            if (SelectedVesselType != null)
            {
                SelectedVesselType = null;
            }
            if (SelectedWageGroup != null)
            {
                SelectedWageGroup = null;
            }
            if (SelectedWageScale != null)
            {
                SelectedWageScale = null;
            }           

            // Runs after the resets above, so their change notifications are raised before the
            // base class performs its own cleanup.
            base.Cleanup();
        }
        #endregion        

        #region Properties

        /// <summary>
        /// This property shows the pattern the pass-through properties share. The getter yields
        /// null with no entity. The setter drops the value when Entity is null, and in that case
        /// raises no notification and leaves the dirty state alone.
        /// </summary>
        public string CrewVesTypeDescription
        {
            get
            {
                return Entity != null ? Entity.CrewVesTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The static Equals handles null on either side, and for strings it compares
                    // by ordinal and case-sensitively. So "abc" to "ABC" counts as a change and
                    // calls AddConditionalIsDirty, while null to null does not.
                    if (!Equals(Entity.CrewVesTypeDescription, value))
                    {
                        Entity.CrewVesTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, as long as an entity exists.
                    // Re-assigning the same text refreshes bindings without marking the record
                    // dirty.
                    RaisePropertyChanged(() => this.CrewVesTypeDescription);
                }
            }
        }

        public string CrewVesTypeID
        {
            get
            {
                return Entity != null ? Entity.CrewVesTypeID : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The callback runs only when the id really changes. It runs after the entity
                    // is updated, so handlers read the new value.
                    if (!Equals(Entity.CrewVesTypeID, value))
                    {
                        Entity.CrewVesTypeID = value;
                        AddConditionalIsDirty();
                        // Runs inside the changed branch, after AddConditionalIsDirty and before
                        // this property's own notification. Handlers therefore run before bindings
                        // hear of the new id.
                        OnCrewVesTypeIDChanged();
                    }
                    RaisePropertyChanged(() => this.CrewVesTypeID);
                }
            }
        }

        public string CrewSubVesTypeDescription
        {
            get
            {
                return Entity != null ? Entity.CrewSubVesTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSubVesTypeDescription, value))
                    {
                        Entity.CrewSubVesTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewSubVesTypeDescription);
                }
            }
        }

        /// <summary>
        /// Unlike CrewVesTypeID, this setter calls no handler on change. It only writes the value,
        /// marks dirty and notifies.
        /// </summary>
        public string CrewVesSubTypeID
        {
            get
            {
                return Entity != null ? Entity.CrewVesSubTypeID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewVesSubTypeID, value))
                    {
                        Entity.CrewVesSubTypeID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewVesSubTypeID);
                }
            }
        }

        public string WagesScaleTypeDescription
        {
            get
            {
                return Entity != null ? Entity.WagesScaleTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WagesScaleTypeDescription, value))
                    {
                        Entity.WagesScaleTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WagesScaleTypeDescription);
                }
            }
        }

        public string WagesScaleTypeId
        {
            get
            {
                return Entity != null ? Entity.WagesScaleTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WagesScaleTypeId, value))
                    {
                        Entity.WagesScaleTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WagesScaleTypeId);
                }
            }
        }

        public string FlagId
        {
            get
            {
                return Entity != null ? Entity.FlagId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FlagId, value))
                    {
                        Entity.FlagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FlagId);
                }
            }
        }

        public string FlagName
        {
            get
            {
                return Entity != null ? Entity.FlagName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FlagName, value))
                    {
                        Entity.FlagName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FlagName);
                }
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Accounts.CostBasis Costbasis
        {
            get
            {
                // This getter dereferences Entity without the null check the other properties use.
                return Entity.Costbasis;
            }
            set
            {
                if (Entity != null)
                {
                    // The enum values are boxed and compared by value, so only a different
                    // CostBasis member counts as a change.
                    if (!Equals(Entity.Costbasis, value))
                    {
                        Entity.Costbasis = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Costbasis);
                }
            }
        }

        public string WageGroupDescription
        {
            get
            {
                return Entity != null ? Entity.WageGroupDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageGroupDescription, value))
                    {
                        Entity.WageGroupDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WageGroupDescription);
                }
            }
        }

        public string WageGroupId
        {
            get
            {
                return Entity != null ? Entity.WageGroupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageGroupId, value))
                    {
                        Entity.WageGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WageGroupId);
                }
            }
        }

        public string CbaDescription
        {
            get
            {
                return Entity != null ? Entity.CbaDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CbaDescription, value))
                    {
                        Entity.CbaDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CbaDescription);
                }
            }
        }

        public string CbaTypeId
        {
            get
            {
                return Entity != null ? Entity.CbaTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CbaTypeId, value))
                    {
                        Entity.CbaTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CbaTypeId);
                }
            }
        }

        public string TradingAreaDescription
        {
            get
            {
                return Entity != null ? Entity.TradingAreaDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TradingAreaDescription, value))
                    {
                        Entity.TradingAreaDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TradingAreaDescription);
                }
            }
        }

        public string TradingAreaId
        {
            get
            {
                return Entity != null ? Entity.TradingAreaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TradingAreaId, value))
                    {
                        Entity.TradingAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TradingAreaId);
                }
            }
        }


        /// <summary>
        /// Numeric pass-through properties read 0 when there is no entity, which is
        /// indistinguishable from a stored zero.
        /// </summary>
        public decimal OverlapOfficerPercentage
        {
            get
            {
                return Entity != null ? Entity.OverlapOfficerPercentage : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverlapOfficerPercentage, value))
                    {
                        Entity.OverlapOfficerPercentage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OverlapOfficerPercentage);
                }
            }
        }

        public decimal OverlapRatingPercentage
        {
            get
            {
                return Entity != null ? Entity.OverlapRatingPercentage : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverlapRatingPercentage, value))
                    {
                        Entity.OverlapRatingPercentage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OverlapRatingPercentage);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns 0, so the VictualingRate rule reports "cannot be 0" in
        /// that state as well.
        /// </summary>
        public decimal VictualingRate
        {
            get
            {
                return Entity != null ? Entity.VictualingRate : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VictualingRate, value))
                    {
                        Entity.VictualingRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VictualingRate);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this integer once to build CrewBudgetYear. Setting it later does not
        /// update CrewBudgetYear, and setting CrewBudgetYear does not update it.
        /// </summary>
        public int BudgetYear
        {
            get
            {
                return Entity != null ? Entity.BudgetYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BudgetYear);
                }
            }
        }

        public string TechnicalVesTypeDescription
        {
            get
            {
                return Entity != null ? Entity.TechnicalVesTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalVesTypeDescription, value))
                    {
                        Entity.TechnicalVesTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalVesTypeDescription);
                }
            }
        }

        public string TechnicalVesTypeIds
        {
            get
            {
                return Entity != null ? Entity.TechnicalVesTypeIds : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalVesTypeIds, value))
                    {
                        Entity.TechnicalVesTypeIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalVesTypeIds);
                }
            }
        }

        public string TechnicalVesSubTypeDescription
        {
            get
            {
                return Entity != null ? Entity.TechnicalVesSubTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalVesSubTypeDescription, value))
                    {
                        Entity.TechnicalVesSubTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalVesSubTypeDescription);
                }
            }
        }

        public string TechnicalVesSubTypeIds
        {
            get
            {
                return Entity != null ? Entity.TechnicalVesSubTypeIds : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalVesSubTypeIds, value))
                    {
                        Entity.TechnicalVesSubTypeIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalVesSubTypeIds);
                }
            }
        }

        /// <summary>
        /// FromVesselAge is bound to ToBuiltYear through OnFromVesselAgeChanged, in the reverse
        /// sense: a larger minimum age gives an earlier latest build year.
        /// </summary>
        public decimal FromVesselAge
        {
            get
            {
                return Entity != null ? Entity.FromVesselAge : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // The derived build year is recomputed only on a real change. Re-assigning the
                    // same age leaves a hand-edited ToBuiltYear alone.
                    if (!Equals(Entity.FromVesselAge, value))
                    {
                        // The entity is written before OnFromVesselAgeChanged runs, because that
                        // handler reads FromVesselAge and must see the new value.
                        Entity.FromVesselAge = value;
                        AddConditionalIsDirty();
                        //Method added to set the Calculated value of other fields
                        OnFromVesselAgeChanged();
                    }
                    RaisePropertyChanged(() => this.FromVesselAge);
                }
            }
        }

        /// <summary>
        /// ToVesselAge drives FromBuiltYear through OnToVesselAgeChanged. It is also the one age
        /// with a non-zero rule.
        /// </summary>
        public decimal ToVesselAge
        {
            get
            {
                return Entity != null ? Entity.ToVesselAge : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // The derived build year is recomputed only on a real change. Re-assigning the
                    // same age leaves a hand-edited FromBuiltYear alone.
                    if (!Equals(Entity.ToVesselAge, value))
                    {
                        // The entity is written first so that OnToVesselAgeChanged casts the new
                        // age and not the old one.
                        Entity.ToVesselAge = value;
                        AddConditionalIsDirty();
                        //Method added to set the Calculated value of other fields
                        OnToVesselAgeChanged();
                    }
                    RaisePropertyChanged(() => this.ToVesselAge);
                }
            }
        }

        /// <summary>
        /// Written by OnToVesselAgeChanged as well as by direct assignment. A direct assignment
        /// here does not recompute ToVesselAge, so the two can disagree until an age is set again.
        /// </summary>
        public int FromBuiltYear
        {
            get
            {
                // OnInitialised reads this stored year to compute ToVesselAge before
                // OnToVesselAgeChanged overwrites it.
                return Entity != null ? Entity.FromBuiltYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromBuiltYear, value))
                    {
                        Entity.FromBuiltYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromBuiltYear);
                }
            }
        }

        /// <summary>
        /// Written by OnFromVesselAgeChanged. Like FromBuiltYear, assigning it directly leaves
        /// FromVesselAge as it was.
        /// </summary>
        public int ToBuiltYear
        {
            get
            {
                return Entity != null ? Entity.ToBuiltYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToBuiltYear, value))
                    {
                        Entity.ToBuiltYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToBuiltYear);
                }
            }
        }

        /// <summary>
        /// OnInitialised reassigns this through the setter and turns a negative stored value into
        /// 0.
        /// </summary>
        public decimal FromDeadWeight
        {
            get
            {
                return Entity != null ? Entity.FromDeadWeight : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDeadWeight, value))
                    {
                        Entity.FromDeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromDeadWeight);
                }
            }
        }

        public decimal ToDeadWeight
        {
            get
            {
                return Entity != null ? Entity.ToDeadWeight : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDeadWeight, value))
                    {
                        Entity.ToDeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToDeadWeight);
                }
            }
        }

        /// <summary>
        /// Read once by OnInitialised to build BudgetFromYear. Later changes to either one are not
        /// mirrored to the other by these setters.
        /// </summary>
        public int FromBudgetYear
        {
            get
            {
                return Entity != null ? Entity.FromBudgetYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromBudgetYear, value))
                    {
                        Entity.FromBudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromBudgetYear);
                }
            }
        }

        /// <summary>
        /// Read once by OnInitialised to build BudgetToYear, with the same one-way, one-time link
        /// as FromBudgetYear.
        /// </summary>
        public int ToBudgetYear
        {
            get
            {
                return Entity != null ? Entity.ToBudgetYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToBudgetYear, value))
                    {
                        Entity.ToBudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToBudgetYear);
                }
            }
        }
        public int BuiltYear
        {
            get
            {
                return Entity != null ? Entity.BuiltYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BuiltYear, value))
                    {
                        Entity.BuiltYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BuiltYear);
                }
            }
        }

        /// <summary>
        /// Float values are boxed and compared with Equals, so only an exact bit-for-bit value
        /// difference counts as a change, and NaN compared with NaN counts as unchanged.
        /// </summary>
        public float DeadWeight
        {
            get
            {
                return Entity != null ? Entity.DeadWeight : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeadWeight, value))
                    {
                        Entity.DeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DeadWeight);
                }
            }
        }

        public decimal? BudgetMonth
        {
            get
            {
                // Null means no entity or no value, which the BudgetMonth rule reports as blank,
                // unlike 0.
                return Entity != null ? Entity.BudgetMonth : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are nullable decimals. Null to null is unchanged, while null to 0
                    // or 0 to null is a change and marks dirty. Decimal Equals compares by value,
                    // so 12.0 and 12 count as unchanged.
                    if (!Equals(Entity.BudgetMonth, value))
                    {
                        Entity.BudgetMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BudgetMonth);
                }
            }
        }

        /// <summary>
        /// Plain pass-through. No rule in CreateValidationRules checks this value.
        /// </summary>
        public string Currency
        {
            get
            {
                return Entity != null ? Entity.Currency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        public string OfficerNationalityId
        {
            get
            {
                return Entity != null ? Entity.OfficerNationalityId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficerNationalityId, value))
                    {
                        Entity.OfficerNationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficerNationalityId);
                }
            }
        }

        public string RatingNationalityId
        {
            get
            {
                return Entity != null ? Entity.RatingNationalityId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RatingNationalityId, value))
                    {
                        Entity.RatingNationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RatingNationalityId);
                }
            }
        }

        public string BenchMarkTypeId
        {
            get
            {
                return Entity != null ? Entity.BenchMarkTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BenchMarkTypeId, value))
                    {
                        Entity.BenchMarkTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BenchMarkTypeId);
                }
            }
        }

        /// <summary>
        /// Plain pass-through of the stored string. It is not split or parsed in this class.
        /// </summary>
        public string ViewIds
        {
            get
            {
                return Entity != null ? Entity.ViewIds : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ViewIds, value))
                    {
                        Entity.ViewIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ViewIds);
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts from an empty BudgetDefaultDetail, so at construction every numeric field is 0
        /// and every lookup is null, until an entity is loaded elsewhere.
        /// </summary>
        public BudgetDefaultDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BudgetDefaultDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnInitialised runs once, inside the constructor, after the base constructor has
            // received the new entity and the validateOnPropertyChanged flag.
            OnInitialised();
        }

        /// <summary>
        /// Registers the validation rules before any property is set, so the assignments that
        /// follow are already checked against them.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
            // Derives the age range from the stored build years, with the bounds crossed over: the
            // oldest build year gives the largest age. A negative age from a future build year is
            // clamped to 0. Setting the ages fires OnToVesselAgeChanged and
            // OnFromVesselAgeChanged, which rewrite the build years in turn. FromBuiltYear
            // therefore shifts by the +1 used there, e.g. 2010 becomes age 14 and then 2011 when
            // the current year is 2024.
            ToVesselAge = DateTime.Now.Year - FromBuiltYear < 0 ? 0 : DateTime.Now.Year - FromBuiltYear;
            // This runs after ToVesselAge, so FromBuiltYear has already been rewritten by then,
            // but ToBuiltYear is still the stored value it reads here.
            FromVesselAge = DateTime.Now.Year - ToBuiltYear < 0 ? 0 : DateTime.Now.Year - ToBuiltYear;
            // Goes through the setter, so a stored -5 becomes 0, calls AddConditionalIsDirty and
            // notifies. A value of 0 or more is written back unchanged, which only raises a
            // notification.
            FromDeadWeight = (FromDeadWeight < 0) ? 0 : FromDeadWeight;
            // Same clamp as FromDeadWeight. The two bounds are clamped independently, so
            // FromDeadWeight greater than ToDeadWeight is left as it is.
            ToDeadWeight = (ToDeadWeight < 0) ? 0 : ToDeadWeight;
            // Acts as the fallback when a year fails to parse. TryParse sets the out value to
            // DateTime.MinValue on failure, so in that case MinValue is assigned instead of the
            // current date.
            DateTime fdate = DateTime.Now;
            // A zero year counts as not set and leaves the date property untouched, so its
            // validation rule still reports it as empty.
            if (this.BudgetYear != 0)
            {
                // Builds a January 1 date from the integer year so it can bind to a date picker.
                // The result depends on the current culture's parsing of the "yyyy-01-01" form.
                DateTime.TryParse(this.BudgetYear.ToString() + "-01-01", out fdate);
                // Assigns through the property setter, which raises a change notification but does
                // not touch BudgetYear on the entity. For example, a BudgetYear of 2023 gives
                // 2023-01-01.
                this.CrewBudgetYear = fdate;
            }
            if (this.FromBudgetYear != 0)
            {
                // fdate is reused from the block above, but TryParse always writes its out
                // argument, so the date assigned here comes only from FromBudgetYear.
                DateTime.TryParse(this.FromBudgetYear.ToString() + "-01-01", out fdate);
                // Any value assigned here is compared with BudgetToYear by the year-order rules.
                // If this block runs and the ToBudgetYear block does not, BudgetToYear stays null
                // and only its own empty-value rule fires.
                this.BudgetFromYear = fdate;
            }
            if (this.ToBudgetYear != 0)
            {
                DateTime.TryParse(this.ToBudgetYear.ToString() + "-01-01", out fdate);
                // Assigned last. By this point BudgetFromYear already holds its date, so a
                // reversed pair such as 2025 and 2024 makes both year-order rules return their
                // message.
                this.BudgetToYear = fdate;
            }
        }

        /// <summary>
        /// Invoked only from the CrewVesTypeID setter, after a real change. The null check covers
        /// the time before the owner assigns the callback and the time after Cleanup clears it.
        /// </summary>
        private void OnCrewVesTypeIDChanged()
        {
            if (crewVesselTypeChanged != null)
            {
                this.crewVesselTypeChanged();
            }
        }
        /// <summary>
        /// Maps the lower age bound onto the upper build-year bound, because a younger vessel was
        /// built later. With the current year at 2024, a FromVesselAge of 3 gives ToBuiltYear 2021.
        /// There is no +1 on this side, unlike OnToVesselAgeChanged.
        /// </summary>
        private void OnFromVesselAgeChanged()
        {
            // Goes through the ToBuiltYear setter, which marks dirty and notifies on a change.
            // That setter does not call back into the age handlers, so the update does not loop.
            ToBuiltYear = DateTime.Now.Year - (int)FromVesselAge;
        }
        /// <summary>
        /// Maps the upper age bound onto the lower build-year bound, with one year added so the age
        /// range stays inclusive. With the current year at 2024, a ToVesselAge of 10 gives
        /// FromBuiltYear 2015. The decimal age is truncated by the cast, so 10.9 also gives 2015.
        /// </summary>
        private void OnToVesselAgeChanged()
        {
            // Goes through the FromBuiltYear setter. As with the other age handler, nothing there
            // recomputes an age, so the pair settles after one step.
            FromBuiltYear = DateTime.Now.Year - (int)ToVesselAge + 1;
        }

        /// <summary>
        /// This lookup setter and the other Selected* setters store the value without an equality
        /// check and without AddConditionalIsDirty. Changing a selection therefore raises a
        /// notification but does not by itself mark the record dirty.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedVesselType
        {
            get { return _selectedVesselType; }
            set
            {
                _selectedVesselType = value;
                RaisePropertyChanged(() => SelectedVesselType);
            }
        }

        /// <summary>
        /// Independent of SelectedVesselType. Changing the vessel type does not clear or reset this
        /// sub-type selection here.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedSubVesselType
        {
            get { return _selectedSubVesselType; }
            set
            {
                _selectedSubVesselType = value;
                RaisePropertyChanged(() => SelectedSubVesselType);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedTradingArea
        {
            get { return _selectedTradingArea; }
            set
            {
                _selectedTradingArea = value;
                RaisePropertyChanged(() => SelectedTradingArea);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedCBA
        {
            get { return _selectedCBA; }
            set
            {
                _selectedCBA = value;
                RaisePropertyChanged(() => SelectedCBA);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedWageGroup
        {
            get { return _selectedWageGroup; }
            set
            {
                _selectedWageGroup = value;
                RaisePropertyChanged(() => SelectedWageGroup);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedFlag
        {
            get { return _selectedFlag; }
            set
            {
                _selectedFlag = value;
                RaisePropertyChanged(() => SelectedFlag);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedWageScale
        {
            get { return _selectedWageScale; }
            set
            {
                _selectedWageScale = value;
                RaisePropertyChanged(() => SelectedWageScale);
            }
        }

        /// <summary>
        /// Held apart from the Costbasis enum on the entity. This setter does not translate the
        /// lookup into a CostBasis value.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedCostBasis
        {
            get { return _selectedCostBasis; }
            set
            {
                _selectedCostBasis = value;
                RaisePropertyChanged(() => SelectedCostBasis);
            }
        }

        /// <summary>
        /// Set from BudgetYear in OnInitialised or by the view. Its validation rule requires a
        /// non-null value, and this setter does not check it.
        /// </summary>
        public DateTime? CrewBudgetYear
        {
            get { return _crewBudgetYear; }
            set
            {
                _crewBudgetYear = value;
                RaisePropertyChanged(() => CrewBudgetYear);
            }
        }

        /// <summary>
        /// The year-order rule compares the whole DateTime values, so any date a picker yields, not
        /// only January 1, takes part in the comparison.
        /// </summary>
        public DateTime? BudgetFromYear
        {
            get { return _budgetFromYear; }
            set
            {
                _budgetFromYear = value;
                RaisePropertyChanged(() => BudgetFromYear);
            }
        }

        /// <summary>
        /// Holds the upper end of the budget range. Both year-order rules read it, so a change here
        /// affects the error state of both date fields.
        /// </summary>
        public DateTime? BudgetToYear
        {
            get { return _budgetToYear; }
            set
            {
                _budgetToYear = value;
                RaisePropertyChanged(() => BudgetToYear);
            }
        }
    }
}
