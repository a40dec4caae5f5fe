/*
 * Wraps a NoonReportFreshWaterLubeOil entity held by the base class and exposes its fresh water
 * and lube oil figures as bindable nullable properties. Every getter reads straight through to
 * Entity and yields null while no entity is attached. Every setter does nothing without an entity.
 * Otherwise it writes the value only when it differs from the stored one, calls
 * AddConditionalIsDirty after that write, and then raises a change notification whether or not a
 * write happened. The properties have no backing fields of their own, so swapping Entity changes
 * every value they report at once.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The base class supplies Entity, AddConditionalIsDirty and RaisePropertyChanged. This class
    /// adds only pass-through properties, so a new entity field needs its own copy of the same
    /// getter and setter pattern to be bindable and tracked.
    /// </summary>
    public class NoonReportFreshWaterLubeOilViewModel : BaseEntityWrapper<NoonReportFreshWaterLubeOil>
    {
        #region CustomProperties

        public decimal? SpaAuxLubeOilConsumption
        {
            // With no entity attached the getter returns null rather than throwing, so a bound
            // view can render before the entity is loaded.
            get { return Entity == null ? null : Entity.SpaAuxLubeOilConsumption; }
            set
            {
                // Without an entity there is nowhere to store the value, so it is silently dropped
                // and no notification is raised.
                if (Entity != null)
                {
                    // The static object Equals boxes both nullable decimals and compares by value:
                    // storing 1.5m and then setting 1.50m gives true, so nothing is written and
                    // the stored scale stays 1.5. Two nulls also compare equal.
                    if (!Equals(Entity.SpaAuxLubeOilConsumption, value))
                    {
                        Entity.SpaAuxLubeOilConsumption = value;
                        // Dirty tracking runs only after a real write, so reassigning an equal
                        // value never marks the wrapper dirty.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so listeners hear a notification on every
                    // set while an entity exists, even for an unchanged value. The lambda names
                    // the property instead of a string, so a rename that misses it fails to
                    // compile.
                    RaisePropertyChanged(() => SpaAuxLubeOilConsumption);
                }
            }
        }

        public decimal? SpaAuxLubeOilProduction
        {
            get { return Entity == null ? null : Entity.SpaAuxLubeOilProduction; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaAuxLubeOilProduction, value))
                    {
                        Entity.SpaAuxLubeOilProduction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaAuxLubeOilProduction);
                }
            }
        }

        public decimal? SpaAuxLubeOilRob
        {
            get { return Entity == null ? null : Entity.SpaAuxLubeOilRob; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaAuxLubeOilRob, value))
                    {
                        Entity.SpaAuxLubeOilRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaAuxLubeOilRob);
                }
            }
        }

        /// <summary>
        /// Same pattern as the auxiliary lube oil figures; each property touches only its own
        /// entity member, so setting one never notifies for another.
        /// </summary>
        public decimal? SpaClyLubeOilConsumption
        {
            get { return Entity == null ? null : Entity.SpaClyLubeOilConsumption; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaClyLubeOilConsumption, value))
                    {
                        Entity.SpaClyLubeOilConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaClyLubeOilConsumption);
                }
            }
        }

        public decimal? SpaClyLubeOilProduction
        {
            get { return Entity == null ? null : Entity.SpaClyLubeOilProduction; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaClyLubeOilProduction, value))
                    {
                        Entity.SpaClyLubeOilProduction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaClyLubeOilProduction);
                }
            }
        }

        public decimal? SpaClyLubeOilRob
        {
            get { return Entity == null ? null : Entity.SpaClyLubeOilRob; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaClyLubeOilRob, value))
                    {
                        Entity.SpaClyLubeOilRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaClyLubeOilRob);
                }
            }
        }

        public decimal? SpaCrankCaseConsumption
        {
            get { return Entity == null ? null : Entity.SpaCrankCaseConsumption; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaCrankCaseConsumption, value))
                    {
                        Entity.SpaCrankCaseConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCrankCaseConsumption);
                }
            }
        }

        /// <summary>
        /// The property keeps the exact spelling of the entity member it reads. Listeners that
        /// match on the notified name must use this same spelling.
        /// </summary>
        public decimal? SpaCrankCaseProdcution
        {
            get { return Entity == null ? null : Entity.SpaCrankCaseProdcution; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaCrankCaseProdcution, value))
                    {
                        Entity.SpaCrankCaseProdcution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCrankCaseProdcution);
                }
            }
        }

        public decimal? SpaCrankCaseRob
        {
            get { return Entity == null ? null : Entity.SpaCrankCaseRob; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaCrankCaseRob, value))
                    {
                        Entity.SpaCrankCaseRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCrankCaseRob);
                }
            }
        }

        /// <summary>
        /// For float? the boxed comparison uses float.Equals, which treats two NaN values as equal:
        /// setting NaN over a stored NaN neither writes nor marks dirty. It also treats 0.0f and
        /// -0.0f as equal.
        /// </summary>
        public float? SpaFwCons
        {
            get { return Entity == null ? null : Entity.SpaFwCons; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaFwCons, value))
                    {
                        Entity.SpaFwCons = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFwCons);
                }
            }
        }

        public float? SpaFwGener
        {
            get { return Entity == null ? null : Entity.SpaFwGener; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaFwGener, value))
                    {
                        Entity.SpaFwGener = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFwGener);
                }
            }
        }

        /// <summary>
        /// This rob figure is decimal? while the fresh water consumption and generation figures
        /// beside it are float?. C# has no implicit conversion from float to decimal, so code that
        /// combines them must cast explicitly.
        /// </summary>
        public decimal? SpaFwRob
        {
            get { return Entity == null ? null : Entity.SpaFwRob; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaFwRob, value))
                    {
                        Entity.SpaFwRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFwRob);
                }
            }
        }

        /// <summary>
        /// The technical fresh water figures are all float?, so the same NaN and signed-zero
        /// equality rules apply to this setter and the next two.
        /// </summary>
        public float? SpaFwTechCons
        {
            get { return Entity == null ? null : Entity.SpaFwTechCons; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaFwTechCons, value))
                    {
                        Entity.SpaFwTechCons = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFwTechCons);
                }
            }
        }

        public float? SpaFwTechGener
        {
            get { return Entity == null ? null : Entity.SpaFwTechGener; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaFwTechGener, value))
                    {
                        Entity.SpaFwTechGener = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFwTechGener);
                }
            }
        }

        /// <summary>
        /// The value passes through to the entity unchanged, with no rounding or range check, so a
        /// negative or NaN figure is stored exactly as given.
        /// </summary>
        public float? SpaFwTechRob
        {
            get { return Entity == null ? null : Entity.SpaFwTechRob; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaFwTechRob, value))
                    {
                        Entity.SpaFwTechRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFwTechRob);
                }
            }
        }

        /// <summary>
        /// The general lube oil group repeats the consumption, production and rob triple used for
        /// the auxiliary, cylinder and crank case figures.
        /// </summary>
        public decimal? SpaGeneralLubeOilConsumption
        {
            get { return Entity == null ? null : Entity.SpaGeneralLubeOilConsumption; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaGeneralLubeOilConsumption, value))
                    {
                        Entity.SpaGeneralLubeOilConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaGeneralLubeOilConsumption);
                }
            }
        }

        public decimal? SpaGeneralLubeOilProduction
        {
            get { return Entity == null ? null : Entity.SpaGeneralLubeOilProduction; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaGeneralLubeOilProduction, value))
                    {
                        Entity.SpaGeneralLubeOilProduction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaGeneralLubeOilProduction);
                }
            }
        }

        /// <summary>
        /// Clearing a figure is a real change: with 0m stored, setting null makes Equals return
        /// false, so the entity member becomes null and the wrapper is marked dirty.
        /// </summary>
        public decimal? SpaGeneralLubeOilRob
        {
            get { return Entity == null ? null : Entity.SpaGeneralLubeOilRob; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaGeneralLubeOilRob, value))
                    {
                        Entity.SpaGeneralLubeOilRob = value;
                        AddConditionalIsDirty();
                    }
                    // The notification follows the write, so a handler that reads
                    // SpaGeneralLubeOilRob already sees the new value.
                    RaisePropertyChanged(() => SpaGeneralLubeOilRob);
                }
            }
        }
        #endregion
    }
}
