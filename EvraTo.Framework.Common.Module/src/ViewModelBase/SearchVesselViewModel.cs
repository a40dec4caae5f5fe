/*
 * Wraps a SearchVessel so its management dates, tonnage and deadweight figures can be bound as
 * nullable properties. Every property reads from Entity and writes back to it only when an entity
 * is wrapped. A real change calls AddConditionalIsDirty, and every accepted set raises a change
 * notification. The two private flags hold per-row state kept beside the entity rather than in it.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchVesselViewModel : BaseEntityWrapper<SearchVessel>
    {
        private bool _isSelected;
        private bool _isAlreadyMapped;
        
        public DateTime? ManagementStartDate
        {
            get => Entity?.ManagementStartDate;
            set
            {
                if (Entity != null)
                {
                    // Equality is checked first, so assigning the current date again neither
                    // rewrites the entity nor marks it dirty.
                    if (!Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }
        
        /// <summary>
        /// The estimated start and end dates are stored separately from ManagementStartDate;
        /// setting one never updates the others.
        /// </summary>
        public DateTime? ManagementEstimatedStartDate
        {
            get => Entity?.ManagementEstimatedStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementEstimatedStartDate, value))
                    {
                        Entity.ManagementEstimatedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementEstimatedStartDate);
                }
            }
        }
        
        public DateTime? ManagementEstimatedEndDate
        {
            get => Entity?.ManagementEstimatedEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementEstimatedEndDate, value))
                    {
                        Entity.ManagementEstimatedEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementEstimatedEndDate);
                }
            }
        }

        public Single? Tonnage
        {
            // Null when no entity is wrapped, which a bound field shows as blank rather than zero.
            get => Entity?.Tonnage;
            set
            {
                if (Entity != null)
                {
                    // Boxed Single values are compared with Single.Equals, which counts NaN as
                    // equal to NaN, so assigning NaN over NaN is no change.
                    if (!Equals(Entity.Tonnage, value))
                    {
                        Entity.Tonnage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tonnage);
                }
            }
        }

        /// <summary>
        /// DeadWeight is a whole number while NewDeadWeight is a decimal; they are separate entity
        /// fields and writing one leaves the other as it was.
        /// </summary>
        public int? DeadWeight
        {
            get => Entity?.DeadWeight;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeadWeight, value))
                    {
                        Entity.DeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeadWeight);
                }
            }
        }

        /// <summary>
        /// Boxed decimals compare by value, so 1500 and 1500.00 are treated as the same and do not
        /// mark the wrapper dirty.
        /// </summary>
        public decimal? NewDeadWeight
        {
            get => Entity?.NewDeadWeight;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewDeadWeight, value))
                    {
                        Entity.NewDeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewDeadWeight);
                }
            }
        }
        /// <summary>
        /// Same guarded write as the other dates: ignored without an entity, marked dirty only on
        /// an actual change.
        /// </summary>
        public DateTime? LeftManagementDate
        {
            get => Entity?.LeftManagementDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LeftManagementDate, value))
                    {
                        Entity.LeftManagementDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeftManagementDate);
                }
            }
        }
    }
}
