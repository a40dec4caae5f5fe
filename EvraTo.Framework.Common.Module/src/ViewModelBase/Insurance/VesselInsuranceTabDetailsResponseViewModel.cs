using System;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Insurance
{
    /// <summary>
    /// The class keeps no copies and no fields of its own, so a getter returns whatever the entity
    /// holds at the moment of the call. That includes changes made to the entity directly rather
    /// than through these properties.
    /// </summary>
    public class VesselInsuranceTabDetailsResponseViewModel : BaseEntityWrapper<VesselInsuranceTabDetailsResponse>
    {
        #region Properties

        public int? Built
        {
            // `Entity?.Built` yields null both when no entity is wrapped and when the entity's own
            // value is null, so a caller reading the property cannot tell those two cases apart.
            get { return Entity?.Built; }
            set
            {
                // Without an entity, the assignment is dropped silently: there is no exception, no
                // dirty mark and no notification. A later read of the property gives null, not the
                // assigned value.
                if (Entity != null)
                {
                    // Equals(object, object) boxes both nullables. Null against null counts as
                    // equal, and null against a value counts as different. Clearing a set year,
                    // for example 1998 to null, therefore marks dirty, while assigning null to a
                    // field that is already null does not.
                    if (!Equals(Entity.Built, value))
                    {
                        Entity.Built = value;
                        AddConditionalIsDirty();
                    }

                    // This call sits outside the change test, so listeners are notified on every
                    // assignment while an entity exists, even when the value was equal and nothing
                    // was written.
                    RaisePropertyChanged(() => Built);
                }
            }
        }

        public DateTime? HmStartDate
        {
            get { return Entity?.HmStartDate; }
            set
            {
                if (Entity != null)
                {
                    // For DateTime, Equals compares ticks only and ignores Kind. Assigning the
                    // same instant with a different Kind counts as no change: the entity keeps its
                    // original Kind, and no dirty mark is added.
                    if (!Equals(Entity.HmStartDate, value))
                    {
                        Entity.HmStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmStartDate);
                }               
            }
        }

        /// <summary>
        /// The end date is stored on its own. Nothing here checks that it falls after HmStartDate,
        /// and setting one date raises no notification for the other.
        /// </summary>
        public DateTime? HmEndDate
        {
            get { return Entity?.HmEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HmEndDate, value))
                    {
                        Entity.HmEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmEndDate);
                }
            }
        }

        public DateTime? PIStartDate
        {
            get { return Entity?.PIStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PIStartDate, value))
                    {
                        Entity.PIStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PIStartDate);
                }
            }
        }

        public DateTime? PiEndDate
        {
            // This name keeps the casing of the entity member it maps to, which differs from
            // PIStartDate. RaisePropertyChanged takes the name from the lambda, so renaming the
            // property also changes the name that listeners receive.
            get { return Entity?.PiEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PiEndDate, value))
                    {
                        Entity.PiEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PiEndDate);
                }
            }
        }

        public decimal? HmAmount
        {
            get { return Entity?.HmAmount; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. If the entity holds 1500 and 1500.00 is
                    // assigned, the values compare equal, so the entity keeps 1500 and no dirty
                    // mark is added, though a notification is still raised.
                    if (!Equals(Entity.HmAmount, value))
                    {
                        Entity.HmAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmAmount);
                }
            }
        }

        /// <summary>
        /// This is a separate entity field with its own change check. Nothing here derives it from
        /// HmAmount or keeps the two values in step.
        /// </summary>
        public decimal? HmAmount2
        {
            get { return Entity?.HmAmount2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HmAmount2, value))
                    {
                        Entity.HmAmount2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmAmount2);
                }
            }
        }

        public decimal? HmDeductible
        {
            get { return Entity?.HmDeductible; }
            set
            {
                if (Entity != null)
                {
                    // No range is enforced. Zero and negative deductibles pass straight to the
                    // entity, and the equality test is the only filter on the value.
                    if (!Equals(Entity.HmDeductible, value))
                    {
                        Entity.HmDeductible = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmDeductible);
                }
            }
        }

        public decimal? HmAmd
        {
            get { return Entity?.HmAmd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HmAmd, value))
                    {
                        Entity.HmAmd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmAmd);
                }
            }
        }

        public decimal? HmCollisionDeductible
        {
            get { return Entity?.HmCollisionDeductible; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HmCollisionDeductible, value))
                    {
                        Entity.HmCollisionDeductible = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmCollisionDeductible);
                }
            }
        }


        public decimal? HmIceDamageDeductible
        {
            get { return Entity?.HmIceDamageDeductible; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HmIceDamageDeductible, value))
                    {
                        Entity.HmIceDamageDeductible = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmIceDamageDeductible);
                }
            }
        }

        /// <summary>
        /// The premium is stored exactly as given; it is not computed from HmAmount or any
        /// deductible, and setting those raises no notification for HmPremium.
        /// </summary>
        public decimal? HmPremium
        {
            get { return Entity?.HmPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HmPremium, value))
                    {
                        Entity.HmPremium = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmPremium);
                }
            }
        }
        public decimal? HmPremium2
        {
            get { return Entity?.HmPremium2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HmPremium2, value))
                    {
                        Entity.HmPremium2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HmPremium2);
                }
            }
        }

        public decimal? IVAmount
        {
            get { return Entity?.IVAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IVAmount, value))
                    {
                        Entity.IVAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IVAmount);
                }
            }
        }

        public decimal? IVAmount2
        {
            get { return Entity?.IVAmount2; }
            set
            {
                if (Entity != null)
                {
                    // Null and zero are distinct stored values. Assigning 0 when the entity holds
                    // null passes the Equals test as a change, writes 0 and marks dirty; assigning
                    // 0 again afterwards is treated as unchanged.
                    if (!Equals(Entity.IVAmount2, value))
                    {
                        Entity.IVAmount2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IVAmount2);
                }
            }
        }

        public decimal? IVPremium
        {
            get { return Entity?.IVPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IVPremium, value))
                    {
                        Entity.IVPremium = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IVPremium);
                }
            }
        }
        public decimal? IVPremium2
        {
            get { return Entity?.IVPremium2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IVPremium2, value))
                    {
                        Entity.IVPremium2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IVPremium2);
                }
            }
        }

        public decimal? WarAmount
        {
            get { return Entity?.WarAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarAmount, value))
                    {
                        Entity.WarAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarAmount);
                }
            }
        }

        public decimal? WarAmount2
        {
            get { return Entity?.WarAmount2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarAmount2, value))
                    {
                        Entity.WarAmount2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarAmount2);
                }
            }
        }

        public decimal? WarPremium
        {
            get { return Entity?.WarPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarPremium, value))
                    {
                        Entity.WarPremium = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarPremium);
                }
            }
        }

        public decimal? WarPremium2
        {
            get { return Entity?.WarPremium2; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarPremium2, value))
                    {
                        Entity.WarPremium2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarPremium2);
                }
            }
        }

        public decimal? LOHDaily
        {
            // The daily figure and LoHPremium are independent. No premium is calculated from the
            // daily amount, and each one is written only through its own setter.
            get { return Entity?.LOHDaily; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LOHDaily, value))
                    {
                        Entity.LOHDaily = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LOHDaily);
                }
            }
        }

        public decimal? LoHPremium
        {
            get { return Entity?.LoHPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LoHPremium, value))
                    {
                        Entity.LoHPremium = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LoHPremium);
                }
            }
        }

        public decimal? PIRDC
        {
            get { return Entity?.PIRDC; }
            set
            {
                if (Entity != null)
                {
                    // Each setter touches only its own entity member. Setting one limit never
                    // writes or notifies for another, so any dependent totals must be recomputed
                    // elsewhere.
                    if (!Equals(Entity.PIRDC, value))
                    {
                        Entity.PIRDC = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PIRDC);
                }
            }
        }

        public decimal? FFO
        {
            get { return Entity?.FFO; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FFO, value))
                    {
                        Entity.FFO = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FFO);
                }
            }
        }


        public decimal? Cargo
        {
            get { return Entity?.Cargo; }
            set
            {
                if (Entity != null)
                {
                    // The properties from Cargo through AllOthers are plain pass-throughs. Their
                    // values are neither summed nor checked against each other here.
                    if (!Equals(Entity.Cargo, value))
                    {
                        Entity.Cargo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Cargo);
                }
            }
        }
        public decimal? Crew
        {
            get { return Entity?.Crew; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Crew, value))
                    {
                        Entity.Crew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Crew);
                }
            }
        }
        public decimal? Property
        {
            get { return Entity?.Property; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Property, value))
                    {
                        Entity.Property = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Property);
                }
            }
        }
        public decimal? Passengers
        {
            get { return Entity?.Passengers; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Passengers, value))
                    {
                        Entity.Passengers = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Passengers);
                }
            }
        }

        public decimal? Pollution
        {
            get { return Entity?.Pollution; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Pollution, value))
                    {
                        Entity.Pollution = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Pollution);
                }
            }
        }

        public decimal? StsOperations
        {
            get { return Entity?.StsOperations; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StsOperations, value))
                    {
                        Entity.StsOperations = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StsOperations);
                }
            }
        }

        public decimal? GA
        {
            get { return Entity?.GA; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GA, value))
                    {
                        Entity.GA = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GA);
                }
            }
        }

        public decimal? StowawaysDiversion
        {
            get { return Entity?.StowawaysDiversion; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StowawaysDiversion, value))
                    {
                        Entity.StowawaysDiversion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StowawaysDiversion);
                }
            }
        }

        public decimal? USLJ
        {
            get { return Entity?.USLJ; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.USLJ, value))
                    {
                        Entity.USLJ = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => USLJ);
                }
            }
        }
        public decimal? AllOthers
        {
            get { return Entity?.AllOthers; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllOthers, value))
                    {
                        Entity.AllOthers = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AllOthers);
                }
            }
        }
        public decimal? PIPremium
        {
            get { return Entity?.PIPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PIPremium, value))
                    {
                        Entity.PIPremium = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PIPremium);
                }
            }
        }

        public decimal? FDD
        {
            get { return Entity?.FDD; }
            set
            {
                if (Entity != null)
                {
                    // FDD and FDDPremium are separate fields. A change to one leaves the other as
                    // it is.
                    if (!Equals(Entity.FDD, value))
                    {
                        Entity.FDD = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FDD);
                }
            }
        }

        public decimal? FDDPremium
        {
            // FDDPremium follows the same write-through rule as the others: the value is stored
            // only when it differs, and a notification is raised whether or not it did.
            get { return Entity?.FDDPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FDDPremium, value))
                    {
                        Entity.FDDPremium = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FDDPremium);
                }
            }
        }

        #endregion

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, so callers that pass only an entity and
        /// a context get that default.
        /// </summary>
        public VesselInsuranceTabDetailsResponseViewModel(VesselInsuranceTabDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the caller's entity to the base, with the third flag false and the last flag true.
        /// The new-entity constructor passes true for that third flag, so the two paths differ only
        /// there and in where the entity comes from.
        /// </summary>
        public VesselInsuranceTabDetailsResponseViewModel(VesselInsuranceTabDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates to the context-and-flag constructor with isStartMarkingDirty true, which
        /// builds a new empty entity.
        /// </summary>
        public VesselInsuranceTabDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Passes no entity and no context to any base constructor here. If Entity stays null,
        /// every getter returns null and every setter is ignored without a dirty mark or a
        /// notification.
        /// </summary>
        public VesselInsuranceTabDetailsResponseViewModel()
        {
        }

        /// <summary>
        /// Builds a new, empty VesselInsuranceTabDetailsResponse for the base instead of requiring
        /// one from the caller. The third base flag is true on this path only.
        /// </summary>
        public VesselInsuranceTabDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselInsuranceTabDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
