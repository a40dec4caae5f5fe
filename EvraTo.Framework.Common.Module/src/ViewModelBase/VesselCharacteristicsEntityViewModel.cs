/*
 * Wraps one VesselCharacteristicsEntity and exposes each of its columns as a property that the
 * view model reads and writes. When no entity is attached, a getter returns its type's default and
 * a setter does nothing. When an entity is attached, a setter runs in a fixed order: it runs the
 * Changing hook on the incoming value, stores the value only if it differs, marks the wrapper
 * dirty, runs the Changed hook, and then raises a property notification. The Changed hooks for
 * most decimal columns round the stored value to two places. CreateFieldValidation registers one
 * range or null rule per selected property, and each rule reads the same properties after any
 * rounding has been written back.
 */
using System;
using System.Linq.Expressions;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public partial class VesselCharacteristicsEntityViewModel : BaseEntityWrapper<EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselCharacteristicsEntity>
    {
        #region Properties (mapped to database)

        /// <summary>
        /// Non-nullable Guid: with no wrapped entity the getter yields Guid.Empty and the setter
        /// discards the assignment. Every mapped property below follows this same getter and setter
        /// shape, so the notes on this property apply to the others unless they say otherwise.
        /// </summary>
        public System.Guid Rowguid
        {
            get
            {
                // The Entity null check lets the property be read before any entity is attached,
                // returning the type's default instead of throwing.
                return (Entity == null ? default(System.Guid) : Entity.Rowguid);
            }

            set
            {
                // Without an entity the setter does nothing: no hook runs, nothing is marked dirty
                // and no notification is raised, so the assigned value is lost.
                if (Entity != null)
                {
                    // The Changing hook receives the incoming value by ref, so an implementation
                    // may replace it, and the comparison and the store then use the replaced
                    // value. It is declared partial with no body in this part, so C# removes the
                    // call unless another part of the class supplies one.
                    OnRowguidChanging(ref value);
    
                    // object.Equals boxes both sides and compares them by value, so assigning the
                    // Guid that is already stored skips the store, the dirty mark and the Changed
                    // hook.
                    if(!object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        // Reached only when the stored value actually differs, so repeating an
                        // assignment does not call it a second time.
                        AddConditionalIsDirty();
                        // The Changed hook runs after the store and before the notification, so
                        // any correction it writes to the entity field is already in place when
                        // listeners read the property back.
                        OnRowguidChanged();
                    }
                    // Sits outside the equality check, so a notification is raised on every
                    // assignment while an entity is attached, including one that leaves the value
                    // unchanged. The lambda names the property, so renaming the property also
                    // updates the name that is raised.
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

        /// <summary>
        /// Nullable byte: a missing entity and a null column both read as null here, so callers
        /// cannot tell these two cases apart through this property.
        /// </summary>
        public Nullable<byte> VcsAlcoholProhibited
        {
            get
            {
                return (Entity == null ? default(Nullable<byte>) : Entity.VcsAlcoholProhibited);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsAlcoholProhibitedChanging(ref value);
    
                    if(!object.Equals(Entity.VcsAlcoholProhibited, value))
                    {
                        Entity.VcsAlcoholProhibited = value;
                        AddConditionalIsDirty();
                        OnVcsAlcoholProhibitedChanged();
                    }
                    RaisePropertyChanged(() => VcsAlcoholProhibited);
                }
            }
        }

        /// <summary>
        /// The Changed hook for this property is an ordinary method defined further down rather
        /// than a bare partial declaration, so its call is always compiled in.
        /// </summary>
        public Nullable<int> VcsDailyFuelConsump
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsDailyFuelConsump);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsDailyFuelConsumpChanging(ref value);
    
                    if(!object.Equals(Entity.VcsDailyFuelConsump, value))
                    {
                        Entity.VcsDailyFuelConsump = value;
                        AddConditionalIsDirty();
                        // Runs only after a changed value has been stored, and always inside the
                        // Entity null check. OnVcsDailyFuelConsumpChanged relies on that check
                        // because it does not test Entity itself.
                        OnVcsDailyFuelConsumpChanged();
                    }
                    RaisePropertyChanged(() => VcsDailyFuelConsump);
                }
            }
        }

        public Nullable<int> VcsElectricalLoad
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsElectricalLoad);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsElectricalLoadChanging(ref value);
    
                    if(!object.Equals(Entity.VcsElectricalLoad, value))
                    {
                        Entity.VcsElectricalLoad = value;
                        AddConditionalIsDirty();
                        OnVcsElectricalLoadChanged();
                    }
                    RaisePropertyChanged(() => VcsElectricalLoad);
                }
            }
        }

        /// <summary>
        /// Decimal column whose Changed hook rounds the stored value to two places. For example,
        /// assigning 12.345 first stores 12.345, then the hook rewrites it to 12.34, because
        /// Math.Round on a decimal sends halves to the even digit. The notification then reports
        /// 12.34.
        /// </summary>
        public Nullable<decimal> VcsIncinerator
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsIncinerator);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsIncineratorChanging(ref value);
    
                    // The comparison sees the unrounded input. Assigning 3.001 when 3.00 is stored
                    // therefore counts as a change: the wrapper is marked dirty, and the hook then
                    // rounds the value back to 3.00.
                    if(!object.Equals(Entity.VcsIncinerator, value))
                    {
                        Entity.VcsIncinerator = value;
                        AddConditionalIsDirty();
                        OnVcsIncineratorChanged();
                    }
                    RaisePropertyChanged(() => VcsIncinerator);
                }
            }
        }

        /// <summary>
        /// Int column with no hook bodies in this part, so a value is stored exactly as given. It
        /// carries no range rule in CreateFieldValidation, unlike the decimal VcsNewMcr.
        /// </summary>
        public Nullable<int> VcsMcr
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsMcr);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsMcrChanging(ref value);
    
                    if(!object.Equals(Entity.VcsMcr, value))
                    {
                        Entity.VcsMcr = value;
                        AddConditionalIsDirty();
                        OnVcsMcrChanged();
                    }
                    RaisePropertyChanged(() => VcsMcr);
                }
            }
        }

        public Nullable<int> VcsMcrrevolution
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsMcrrevolution);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsMcrrevolutionChanging(ref value);
    
                    if(!object.Equals(Entity.VcsMcrrevolution, value))
                    {
                        Entity.VcsMcrrevolution = value;
                        AddConditionalIsDirty();
                        OnVcsMcrrevolutionChanged();
                    }
                    RaisePropertyChanged(() => VcsMcrrevolution);
                }
            }
        }

        public Nullable<int> VcsMepower
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsMepower);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsMepowerChanging(ref value);
    
                    if(!object.Equals(Entity.VcsMepower, value))
                    {
                        Entity.VcsMepower = value;
                        AddConditionalIsDirty();
                        OnVcsMepowerChanged();
                    }
                    RaisePropertyChanged(() => VcsMepower);
                }
            }
        }

        public Nullable<int> VcsNcr
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsNcr);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNcrChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNcr, value))
                    {
                        Entity.VcsNcr = value;
                        AddConditionalIsDirty();
                        OnVcsNcrChanged();
                    }
                    RaisePropertyChanged(() => VcsNcr);
                }
            }
        }

        public Nullable<int> VcsNcrrevolution
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsNcrrevolution);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNcrrevolutionChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNcrrevolution, value))
                    {
                        Entity.VcsNcrrevolution = value;
                        AddConditionalIsDirty();
                        OnVcsNcrrevolutionChanged();
                    }
                    RaisePropertyChanged(() => VcsNcrrevolution);
                }
            }
        }

        public Nullable<int> VcsNoOfEngines
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsNoOfEngines);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNoOfEnginesChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNoOfEngines, value))
                    {
                        Entity.VcsNoOfEngines = value;
                        AddConditionalIsDirty();
                        OnVcsNoOfEnginesChanged();
                    }
                    RaisePropertyChanged(() => VcsNoOfEngines);
                }
            }
        }

        /// <summary>
        /// Rounded to two places by OnVcsOdmeChanged and checked against an inclusive range of 0.01
        /// to 99999 in CreateFieldValidation.
        /// </summary>
        public Nullable<decimal> VcsOdme
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsOdme);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsOdmeChanging(ref value);
    
                    if(!object.Equals(Entity.VcsOdme, value))
                    {
                        Entity.VcsOdme = value;
                        AddConditionalIsDirty();
                        OnVcsOdmeChanged();
                    }
                    RaisePropertyChanged(() => VcsOdme);
                }
            }
        }

        /// <summary>
        /// Like VcsOdme, this value is rounded by its Changed hook and then range-checked. The
        /// upper bound here is 20.
        /// </summary>
        public Nullable<decimal> VcsOilyWaterSeparator
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsOilyWaterSeparator);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsOilyWaterSeparatorChanging(ref value);
    
                    if(!object.Equals(Entity.VcsOilyWaterSeparator, value))
                    {
                        Entity.VcsOilyWaterSeparator = value;
                        AddConditionalIsDirty();
                        OnVcsOilyWaterSeparatorChanged();
                    }
                    RaisePropertyChanged(() => VcsOilyWaterSeparator);
                }
            }
        }

        public Nullable<int> VcsRpm
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsRpm);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsRpmChanging(ref value);
    
                    if(!object.Equals(Entity.VcsRpm, value))
                    {
                        Entity.VcsRpm = value;
                        AddConditionalIsDirty();
                        OnVcsRpmChanged();
                    }
                    RaisePropertyChanged(() => VcsRpm);
                }
            }
        }

        public Nullable<int> VcsServiceSpeed
        {
            get
            {
                return (Entity == null ? default(Nullable<int>) : Entity.VcsServiceSpeed);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsServiceSpeedChanging(ref value);
    
                    if(!object.Equals(Entity.VcsServiceSpeed, value))
                    {
                        Entity.VcsServiceSpeed = value;
                        AddConditionalIsDirty();
                        OnVcsServiceSpeedChanged();
                    }
                    RaisePropertyChanged(() => VcsServiceSpeed);
                }
            }
        }

        /// <summary>
        /// Nullable bool, so a caller can see three states: true, false, and null for an empty
        /// column or a missing entity.
        /// </summary>
        public Nullable<bool> VcsUmsfitted
        {
            get
            {
                return (Entity == null ? default(Nullable<bool>) : Entity.VcsUmsfitted);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsUmsfittedChanging(ref value);
    
                    if(!object.Equals(Entity.VcsUmsfitted, value))
                    {
                        Entity.VcsUmsfitted = value;
                        AddConditionalIsDirty();
                        OnVcsUmsfittedChanged();
                    }
                    RaisePropertyChanged(() => VcsUmsfitted);
                }
            }
        }

        public Nullable<bool> VcsUmsworking
        {
            get
            {
                return (Entity == null ? default(Nullable<bool>) : Entity.VcsUmsworking);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsUmsworkingChanging(ref value);
    
                    if(!object.Equals(Entity.VcsUmsworking, value))
                    {
                        Entity.VcsUmsworking = value;
                        AddConditionalIsDirty();
                        OnVcsUmsworkingChanged();
                    }
                    RaisePropertyChanged(() => VcsUmsworking);
                }
            }
        }

        /// <summary>
        /// Non-nullable DateTime: with no entity the getter returns DateTime.MinValue, which cannot
        /// be told apart from a stored minimum date.
        /// </summary>
        public System.DateTime VcsUpdatedOn
        {
            get
            {
                return (Entity == null ? default(System.DateTime) : Entity.VcsUpdatedOn);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsUpdatedOnChanging(ref value);
    
                    if(!object.Equals(Entity.VcsUpdatedOn, value))
                    {
                        Entity.VcsUpdatedOn = value;
                        AddConditionalIsDirty();
                        OnVcsUpdatedOnChanged();
                    }
                    RaisePropertyChanged(() => VcsUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Each of the seven New-prefixed decimal properties from here down to
        /// VcsNewDailyFuelConsump has two parts. One is a Changed hook defined below that rounds to
        /// two places. The other is a range rule in CreateFieldValidation.
        /// </summary>
        public Nullable<decimal> VcsNewMcrrevolution
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsNewMcrrevolution);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNewMcrrevolutionChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNewMcrrevolution, value))
                    {
                        Entity.VcsNewMcrrevolution = value;
                        AddConditionalIsDirty();
                        OnVcsNewMcrrevolutionChanged();
                    }
                    RaisePropertyChanged(() => VcsNewMcrrevolution);
                }
            }
        }

        public Nullable<decimal> VcsNewNcrrevolution
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsNewNcrrevolution);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNewNcrrevolutionChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNewNcrrevolution, value))
                    {
                        Entity.VcsNewNcrrevolution = value;
                        AddConditionalIsDirty();
                        OnVcsNewNcrrevolutionChanged();
                    }
                    RaisePropertyChanged(() => VcsNewNcrrevolution);
                }
            }
        }

        /// <summary>
        /// The int VcsElectricalLoad above has no hook bodies and no rule. This decimal column is
        /// the electrical load value that gets rounded and validated.
        /// </summary>
        public Nullable<decimal> VcsNewElectricalLoad
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsNewElectricalLoad);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNewElectricalLoadChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNewElectricalLoad, value))
                    {
                        Entity.VcsNewElectricalLoad = value;
                        AddConditionalIsDirty();
                        OnVcsNewElectricalLoadChanged();
                    }
                    RaisePropertyChanged(() => VcsNewElectricalLoad);
                }
            }
        }

        public Nullable<decimal> VcsNewNcr
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsNewNcr);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNewNcrChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNewNcr, value))
                    {
                        Entity.VcsNewNcr = value;
                        AddConditionalIsDirty();
                        OnVcsNewNcrChanged();
                    }
                    RaisePropertyChanged(() => VcsNewNcr);
                }
            }
        }

        public Nullable<decimal> VcsNewServiceSpeed
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsNewServiceSpeed);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNewServiceSpeedChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNewServiceSpeed, value))
                    {
                        Entity.VcsNewServiceSpeed = value;
                        AddConditionalIsDirty();
                        OnVcsNewServiceSpeedChanged();
                    }
                    RaisePropertyChanged(() => VcsNewServiceSpeed);
                }
            }
        }

        public Nullable<decimal> VcsNewMcr
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsNewMcr);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNewMcrChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNewMcr, value))
                    {
                        Entity.VcsNewMcr = value;
                        AddConditionalIsDirty();
                        OnVcsNewMcrChanged();
                    }
                    RaisePropertyChanged(() => VcsNewMcr);
                }
            }
        }

        public Nullable<decimal> VcsNewDailyFuelConsump
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsNewDailyFuelConsump);
            }

            set
            {
                if (Entity != null)
                {
                    OnVcsNewDailyFuelConsumpChanging(ref value);
    
                    if(!object.Equals(Entity.VcsNewDailyFuelConsump, value))
                    {
                        Entity.VcsNewDailyFuelConsump = value;
                        AddConditionalIsDirty();
                        OnVcsNewDailyFuelConsumpChanged();
                    }
                    RaisePropertyChanged(() => VcsNewDailyFuelConsump);
                }
            }
        }

        /// <summary>
        /// Unlike the properties above, this setter calls no Changing or Changed hook. A value is
        /// stored exactly as given, with no rounding, and it has no validation rule.
        /// </summary>
        public Nullable<decimal> VcsEnergyEfficiencyDesignIndex
        {
            get
            {
                return (Entity == null ? default(Nullable<decimal>) : Entity.VcsEnergyEfficiencyDesignIndex);
            }

            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.VcsEnergyEfficiencyDesignIndex, value))
                    {
                        Entity.VcsEnergyEfficiencyDesignIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsEnergyEfficiencyDesignIndex);
                }
            }
        }

        /// <summary>
        /// String column, also without hooks. object.Equals compares strings by content, so
        /// assigning an equal string is not treated as a change. Its validation rule rejects only
        /// null.
        /// </summary>
        public string VcsVesProfileType
        {
            get
            {
                return (Entity == null ? default(string) : Entity.VcsVesProfileType);
            }

            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.VcsVesProfileType, value))
                    {
                        Entity.VcsVesProfileType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VcsVesProfileType);
                }
            }
        }


    
        #endregion



        #region Validation methods

        /// <summary>
        /// Registers one rule per property through AddPropertyValidation. Each rule is a closure
        /// that reads the current property value when it is evaluated, and it returns an empty
        /// string when the value is valid or a message naming the field and its bounds. A null
        /// numeric value always passes. The bounds in each message are separate string literals, so
        /// changing maxValue or 0.01M also requires editing the matching message.
        /// </summary>
        private void CreateFieldValidation()
        {
             //Start Service Consumption
             AddPropertyValidation(() => VcsNewDailyFuelConsump, () =>
             {
                 // The int bound is promoted to decimal for the comparison, and both ends are
                 // inclusive: 999 passes, 999.01 fails, and 0 fails because it is below 0.01.
                 int maxValue = 999;
                 // The null check comes first and short-circuits, so leaving the field empty is
                 // valid. Only a present value is range-checked.
                 if (VcsNewDailyFuelConsump != null && (VcsNewDailyFuelConsump < 0.01M || VcsNewDailyFuelConsump > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "Service consumption", "0.01", "999.00");
                 }
    
                 return string.Empty;
             });
             //End Service Consumption
             //Start Service Speed
             AddPropertyValidation(() => VcsNewServiceSpeed, () =>
             {
                 // Same shape as the consumption rule with an upper bound of 99. There is no zero
                 // exemption, so 0 is rejected for the service speed.
                 int maxValue = 99;
                 if (VcsNewServiceSpeed != null && (VcsNewServiceSpeed < 0.01M || VcsNewServiceSpeed > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "Service speed", "0.01", "99.00");
                 }
    
                 return string.Empty;
             });
             //End Service Speed
             //Start MCR
             AddPropertyValidation(() => VcsNewMcr, () =>
             {
                 int maxValue = 99999;
                 // The != 0 test exempts zero, so 0 is accepted here while 0.001 is rejected. A
                 // rule that reads the value after the setter sees 0.005 already rounded to 0.00,
                 // so that input passes as zero.
                 if (VcsNewMcr != null && VcsNewMcr!=0 && (VcsNewMcr < 0.01M || VcsNewMcr > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "MCR", "0.01", "99999.00");
                 }
    
                 return string.Empty;
             });
             //End MCR
             //Start MCR Revolution
             AddPropertyValidation(() => VcsNewMcrrevolution, () =>
             {
                 // The upper bound is 1800 here, against 1500 for the NCR revolution rule. The
                 // message string repeats the bound and must be kept in step with maxValue.
                 int maxValue = 1800;
                 if (VcsNewMcrrevolution != null && VcsNewMcrrevolution!=0 && (VcsNewMcrrevolution < 0.01M || VcsNewMcrrevolution > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "MCR revolutions", "0.01", "1800.00");
                 }
    
                 return string.Empty;
             });
             //End MCR Revolution
             //Start NCR
             AddPropertyValidation(() => VcsNewNcr, () =>
             {
                 int maxValue = 99999;
                 // Same zero exemption and 99999 bound as the MCR rule.
                 if (VcsNewNcr != null && VcsNewNcr!=0 && (VcsNewNcr < 0.01M || VcsNewNcr > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "NCR", "0.01", "99999.00");
                 }
    
                 return string.Empty;
             });
             //End NCR
             //Start NCR Revolution
             AddPropertyValidation(() => VcsNewNcrrevolution, () =>
             {
                 // The upper bound is 1500, inclusive. Because the Changed hook rounds first,
                 // 1500.004 is stored as 1500.00 and passes, while 1500.006 becomes 1500.01 and
                 // fails.
                 int maxValue = 1500;
                 if (VcsNewNcrrevolution != null && VcsNewNcrrevolution!=0 && (VcsNewNcrrevolution < 0.01M || VcsNewNcrrevolution > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "NCR revolutions", "0.01", "1500.00");
                 }
    
                 return string.Empty;
             });
             //End NCR Revolution
             //Start Electrical Loads

            AddPropertyValidation(() => VcsNewElectricalLoad, () =>
            {
                int maxValue = 50000;
                // There is no zero exemption here, unlike the MCR and NCR rules, so an electrical
                // load of 0 is rejected.
                if (VcsNewElectricalLoad != null && (VcsNewElectricalLoad < 0.01M || VcsNewElectricalLoad > maxValue))
                {
                    return string.Format("{0} should be between {1} and {2}.", "Electrical load", "0.01", "50000.00");
                }
    
                return string.Empty;
            });
             //End Electrical Loads
             //Start Oil Water Separator
             AddPropertyValidation(() => VcsOilyWaterSeparator, () =>
             {
                 // A value that rounds to 0.00 fails this rule. For example, 0.004 is stored as
                 // 0.00 by OnVcsOilyWaterSeparatorChanged, and the rule then reports the range
                 // message.
                 int maxValue = 20;
                 if (VcsOilyWaterSeparator != null && (VcsOilyWaterSeparator < 0.01M || VcsOilyWaterSeparator > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "Oily water seperator", "0.01", "20.00");
                 }
    
                 return string.Empty;
             });
             //End Oil Water Separator
             //Start Incinerator
             AddPropertyValidation(() => VcsIncinerator, () =>
             {
                 // This is the largest bound in the set. 1000000 still fits in an int, and the
                 // comparison is made in decimal after promotion.
                 int maxValue = 1000000;
                 if (VcsIncinerator != null && (VcsIncinerator < 0.01M || VcsIncinerator > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "Incinerator", "0.01", "1000000.00");
                 }
    
                 return string.Empty;
             });
             //End Incinerator
             //Start ODME
             AddPropertyValidation(() => VcsOdme, () =>
             {
                 // ODME uses the 0.01 to 99999 range without the zero exemption that the MCR and
                 // NCR rules have.
                 int maxValue = 99999;
                 if (VcsOdme != null && (VcsOdme < 0.01M || VcsOdme > maxValue))
                 {
                     return string.Format("{0} should be between {1} and {2}.", "ODME", "0.01", "99999.00");
                 }
    
                 return string.Empty;
             });
             //End ODME
             
             //Start Vessel Profile Type
             AddPropertyValidation(() => VcsVesProfileType, () =>
             {
                 // Only null is rejected. An empty or whitespace-only string returns no message.
                 if (VcsVesProfileType == null)
                 {
                     return "Vessel profile type should not be blank.";
                 }
    
                 return string.Empty;
             });
             //End Vessel Profile Type
        }
        #endregion
        #region Custom Property Hooks

        /// <summary>
        /// Runs from the VcsDailyFuelConsump setter after a changed value is stored. A null value
        /// is left untouched; otherwise the value is written back through Convert.ToInt32. It
        /// dereferences Entity without a check, so calling it while no entity is attached throws.
        /// </summary>
        public void OnVcsDailyFuelConsumpChanged()
        {
            if(Entity.VcsDailyFuelConsump!=null)
            Entity.VcsDailyFuelConsump = Convert.ToInt32(Entity.VcsDailyFuelConsump);
        }

        /// <summary>
        /// Writes the rounded value straight to the entity field rather than through the property.
        /// This means the setter is not re-entered, the Changing hook does not run again and no
        /// second notification is raised.
        /// </summary>
        public void OnVcsIncineratorChanged()
        {
            if(Entity.VcsIncinerator!=null)
                Entity.VcsIncinerator = Math.Round(Entity.VcsIncinerator.Value, 2);
        }

        /// <summary>
        /// Same two-place rounding as the incinerator hook; null stays null.
        /// </summary>
        public void OnVcsOdmeChanged()
        {
            if (Entity.VcsOdme != null)
                Entity.VcsOdme = Math.Round(Entity.VcsOdme.Value, 2);
        }

        /// <summary>
        /// Rounding here decides whether small inputs survive the 0.01 lower bound of the separator
        /// rule: 0.014 becomes 0.01 and passes.
        /// </summary>
        public void OnVcsOilyWaterSeparatorChanged()
        {
            if (Entity.VcsOilyWaterSeparator != null)
                Entity.VcsOilyWaterSeparator = Math.Round(Entity.VcsOilyWaterSeparator.Value, 2);
        }

        /// <summary>
        /// Rounds to two places, so the revolution rule sees at most two decimals: 1800.004 becomes
        /// 1800.00 and passes the 1800 limit, while 1800.006 becomes 1800.01 and fails.
        /// </summary>
        public void OnVcsNewMcrrevolutionChanged()
        {
            if (Entity.VcsNewMcrrevolution != null)
                Entity.VcsNewMcrrevolution = Math.Round(Entity.VcsNewMcrrevolution.Value, 2);            
        }

        public void OnVcsNewNcrrevolutionChanged()
        {
            if (Entity.VcsNewNcrrevolution != null)
                Entity.VcsNewNcrrevolution = Math.Round(Entity.VcsNewNcrrevolution.Value, 2);
        }

        /// <summary>
        /// Rounds the decimal electrical load before its rule reads it, so 50000.004 is stored as
        /// 50000.00 and passes.
        /// </summary>
        public void OnVcsNewElectricalLoadChanged()
        {
            if (Entity.VcsNewElectricalLoad != null)
                Entity.VcsNewElectricalLoad = Math.Round(Entity.VcsNewElectricalLoad.Value, 2);
        }

        /// <summary>
        /// Rounding can turn a tiny input into zero, for example 0.004 becomes 0.00. The NCR rule
        /// then accepts it through its zero exemption.
        /// </summary>
        public void OnVcsNewNcrChanged()
        {
            if (Entity.VcsNewNcr != null)
                Entity.VcsNewNcr = Math.Round(Entity.VcsNewNcr.Value, 2);
        }

        /// <summary>
        /// Same rounding as the other New-prefixed hooks. A speed below 0.005 becomes 0.00, which
        /// the speed rule rejects.
        /// </summary>
        public void OnVcsNewServiceSpeedChanged()
        {
            if (Entity.VcsNewServiceSpeed != null)
                Entity.VcsNewServiceSpeed = Math.Round(Entity.VcsNewServiceSpeed.Value, 2);
        }

        /// <summary>
        /// Mirrors OnVcsNewNcrChanged for the MCR column, including how a tiny input rounds to an
        /// accepted zero.
        /// </summary>
        public void OnVcsNewMcrChanged()
        {
            if (Entity.VcsNewMcr != null)
                Entity.VcsNewMcr = Math.Round(Entity.VcsNewMcr.Value, 2);
        }

        /// <summary>
        /// Rounding to two places matches the 0.01 lower bound of the service consumption rule:
        /// 0.014 is stored as 0.01 and passes, while 0.004 becomes 0.00 and fails.
        /// </summary>
        public void OnVcsNewDailyFuelConsumpChanged()
        {
            if (Entity.VcsNewDailyFuelConsump != null)
                Entity.VcsNewDailyFuelConsump = Math.Round(Entity.VcsNewDailyFuelConsump.Value, 2);
        }

        #endregion  
        /// <summary>
        /// Hook declarations with no body in this part. Each call site disappears at compile time
        /// unless another part of the class implements the matching method. Hooks that are
        /// implemented above as public methods are not declared here, because one method cannot be
        /// both partial and an ordinary method with the same signature.
        /// </summary>
        partial void OnRowguidChanging(ref System.Guid value);
        partial void OnRowguidChanged();
        partial void OnVcsAlcoholProhibitedChanging(ref Nullable<byte> value);
        partial void OnVcsAlcoholProhibitedChanged();
        /// <summary>
        /// The Changing hook stays partial while the matching Changed hook is the public method
        /// above. Any value an implementation substitutes here is what Convert.ToInt32 later
        /// receives.
        /// </summary>
        partial void OnVcsDailyFuelConsumpChanging(ref Nullable<int> value);
        partial void OnVcsElectricalLoadChanging(ref Nullable<int> value);
        partial void OnVcsElectricalLoadChanged();
        /// <summary>
        /// Like the other partial Changing hooks, this one takes its value by ref, so an
        /// implementation could alter the value before the rounding in OnVcsIncineratorChanged runs
        /// on it.
        /// </summary>
        partial void OnVcsIncineratorChanging(ref Nullable<decimal> value);
        partial void OnVcsMcrChanging(ref Nullable<int> value);
        partial void OnVcsMcrChanged();
        partial void OnVcsMcrrevolutionChanging(ref Nullable<int> value);
        partial void OnVcsMcrrevolutionChanged();
        partial void OnVcsMepowerChanging(ref Nullable<int> value);
        partial void OnVcsMepowerChanged();
        partial void OnVcsNcrChanging(ref Nullable<int> value);
        partial void OnVcsNcrChanged();
        partial void OnVcsNcrrevolutionChanging(ref Nullable<int> value);
        partial void OnVcsNcrrevolutionChanged();
        partial void OnVcsNoOfEnginesChanging(ref Nullable<int> value);
        partial void OnVcsNoOfEnginesChanged();
        partial void OnVcsOdmeChanging(ref Nullable<decimal> value);
        partial void OnVcsOilyWaterSeparatorChanging(ref Nullable<decimal> value);
        partial void OnVcsRpmChanging(ref Nullable<int> value);
        partial void OnVcsRpmChanged();
        partial void OnVcsServiceSpeedChanging(ref Nullable<int> value);
        partial void OnVcsServiceSpeedChanged();
        partial void OnVcsUmsfittedChanging(ref Nullable<bool> value);
        partial void OnVcsUmsfittedChanged();
        partial void OnVcsUmsworkingChanging(ref Nullable<bool> value);
        partial void OnVcsUmsworkingChanged();
        /// <summary>
        /// The DateTime hooks get a non-nullable value, so an implementation never sees null here.
        /// </summary>
        partial void OnVcsUpdatedOnChanging(ref System.DateTime value);
        partial void OnVcsUpdatedOnChanged();
        partial void OnVcsNewMcrrevolutionChanging(ref Nullable<decimal> value);
        partial void OnVcsNewNcrrevolutionChanging(ref Nullable<decimal> value);
        partial void OnVcsNewElectricalLoadChanging(ref Nullable<decimal> value);
        partial void OnVcsNewNcrChanging(ref Nullable<decimal> value);
        partial void OnVcsNewServiceSpeedChanging(ref Nullable<decimal> value);
        partial void OnVcsNewMcrChanging(ref Nullable<decimal> value);
        /// <summary>
        /// This Changing hook is still partial, while its Changed counterpart is the ordinary
        /// method OnVcsNewDailyFuelConsumpChanged above, so that rounding always runs.
        /// </summary>
        partial void OnVcsNewDailyFuelConsumpChanging(ref Nullable<decimal> value);
    }
}
