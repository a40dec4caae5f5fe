/*
 * Exposes a TravelAirfairCostDetail record to bindings as seven properties, each reading from and
 * writing to the inherited Entity. A setter stores a value and calls AddConditionalIsDirty only
 * when object.Equals finds it different from the stored one, then raises a change notification.
 * With no Entity present, reads give null and writes are ignored.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructor, so only the implicit parameterless one exists and it relies on the
    /// base parameterless constructor; any Entity must be supplied through the base class for a
    /// setter here to take effect.
    /// </summary>
    public class TravelAirfairCostDetailViewModel : BaseEntityWrapper<TravelAirfairCostDetail>
    {
        /// <summary>
        /// Strings compare ordinally and case-sensitively, so changing only letter case, such as
        /// "ab" to "AB", stores the new value and marks the wrapper dirty.
        /// </summary>
        public string AirFairCostId
        {
            get { return Entity == null ? null : Entity.AirFairCostId; }
            set
            {
                // Without an entity the whole setter is a no-op, including the notification.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AirFairCostId, value))
                    {
                        Entity.AirFairCostId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirFairCostId);
                }
            }
        }

        public string AirFairHeaderId
        {
            get { return Entity == null ? null : Entity.AirFairHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AirFairHeaderId, value))
                    {
                        Entity.AirFairHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirFairHeaderId);
                }
            }
        }

        public string AirFairDetId
        {
            get { return Entity == null ? null : Entity.AirFairDetId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AirFairDetId, value))
                    {
                        Entity.AirFairDetId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AirFairDetId);
                }
            }
        }

        public string CostSplitupId
        {
            get { return Entity == null ? null : Entity.CostSplitupId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostSplitupId, value))
                    {
                        Entity.CostSplitupId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostSplitupId);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so assigning 250.00 over a stored 250.0 writes nothing
        /// and leaves the dirty state as it was; only a different amount or a switch to or from
        /// null is stored.
        /// </summary>
        public decimal? AirfairCost
        {
            get { return Entity == null ? default(decimal?) : Entity.AirfairCost; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AirfairCost, value))
                    {
                        Entity.AirfairCost = value;
                        this.AddConditionalIsDirty();
                    }
                    // Fires whenever an entity is present, even if the equality check skipped the
                    // write.
                    RaisePropertyChanged(() => AirfairCost);
                }
            }
        }

        public string TradingAreaId
        {
            get { return Entity == null ? null : Entity.TradingAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TradingAreaId, value))
                    {
                        Entity.TradingAreaId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TradingAreaId);
                }
            }
        }

        public string NationalityId
        {
            get { return Entity == null ? null : Entity.NationalityId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }
    }
}
