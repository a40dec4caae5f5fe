/*
 * Wraps a NoonReportConsumptionCapacityRob entity and exposes its decimal figures for bilge, cow,
 * sewage, slops and sludge. They are grouped as production quantity (which has no cow entry),
 * capacity, free capacity and Rob. Every property follows one pattern: the getter reads the entity
 * field and yields null when Entity is null, and the setter writes through, calls
 * AddConditionalIsDirty only on a real change and then raises change notification. No property
 * derives, checks or updates another, so related figures such as capacity and free capacity stay
 * consistent only if whoever sets them keeps them so.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No validation rules or events are registered here, so every value, including negatives and
    /// null, is accepted as entered.
    /// </summary>
    public class NoonReportConsumptionCapacityRobViewModel : BaseEntityWrapper<NoonReportConsumptionCapacityRob>
    {
        /// <summary>
        /// Null is a valid stored value, meaning nothing has been entered, and setting null over
        /// null is treated as no change.
        /// </summary>
        public decimal? SpaBilgeProductionQty
        {
            get { return Entity?.SpaBilgeProductionQty; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares the numeric value and ignores scale. So assigning
                    // 1.00 over a stored 1.0 counts as unchanged: the entity keeps 1.0 and
                    // AddConditionalIsDirty is not called.
                    if (!object.Equals(Entity.SpaBilgeProductionQty, value))
                    {
                        Entity.SpaBilgeProductionQty = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity is wrapped, even an unchanged
                    // one, so bindings are refreshed even when the entity was not touched.
                    RaisePropertyChanged(() => SpaBilgeProductionQty);
                }
            }
        }

        /// <summary>
        /// As with every setter here, an assignment made while Entity is null is silently ignored
        /// and raises no notification. Values set before an entity is attached are therefore lost.
        /// </summary>
        public decimal? SpaCapacityBilge
        {
            get { return Entity?.SpaCapacityBilge; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaCapacityBilge, value))
                    {
                        Entity.SpaCapacityBilge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCapacityBilge);
                }
            }
        }

        /// <summary>
        /// The comparison boxes both decimal? values, so a null entity field and a null value are
        /// equal, while null against 0 is a change.
        /// </summary>
        public decimal? SpaCapacityCow
        {
            get { return Entity?.SpaCapacityCow; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaCapacityCow, value))
                    {
                        Entity.SpaCapacityCow = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCapacityCow);
                }
            }
        }

        public decimal? SpaCapacitySewage
        {
            get { return Entity?.SpaCapacitySewage; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaCapacitySewage, value))
                    {
                        Entity.SpaCapacitySewage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCapacitySewage);
                }
            }
        }

        /// <summary>
        /// SpaCapacitySlops and SpaCapacitySludge are independent fields. Changing one raises
        /// notification only for itself, not for the matching free capacity or Rob property.
        /// </summary>
        public decimal? SpaCapacitySlops
        {
            get { return Entity?.SpaCapacitySlops; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaCapacitySlops, value))
                    {
                        Entity.SpaCapacitySlops = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCapacitySlops);
                }
            }
        }

        public decimal? SpaCapacitySludge
        {
            get { return Entity?.SpaCapacitySludge; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaCapacitySludge, value))
                    {
                        Entity.SpaCapacitySludge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaCapacitySludge);
                }
            }
        }

        /// <summary>
        /// Free capacity is stored as its own field, not computed from capacity and Rob. For
        /// example, a capacity of 10 with a Rob of 4 leaves SpaFreeCapacityBilge at whatever was
        /// last assigned, not 6.
        /// </summary>
        public decimal? SpaFreeCapacityBilge
        {
            get { return Entity?.SpaFreeCapacityBilge; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaFreeCapacityBilge, value))
                    {
                        // The write happens before the dirty call, so AddConditionalIsDirty runs
                        // with the entity already holding the new value.
                        Entity.SpaFreeCapacityBilge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFreeCapacityBilge);
                }
            }
        }

        public decimal? SpaFreeCapacityCow
        {
            get { return Entity?.SpaFreeCapacityCow; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaFreeCapacityCow, value))
                    {
                        Entity.SpaFreeCapacityCow = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFreeCapacityCow);
                }
            }
        }

        public decimal? SpaFreeCapacitySewage
        {
            get { return Entity?.SpaFreeCapacitySewage; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaFreeCapacitySewage, value))
                    {
                        Entity.SpaFreeCapacitySewage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFreeCapacitySewage);
                }
            }
        }

        /// <summary>
        /// Setting a free capacity to 0 is a normal change, not a clear; only null leaves the field
        /// empty.
        /// </summary>
        public decimal? SpaFreeCapacitySlops
        {
            get { return Entity?.SpaFreeCapacitySlops; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaFreeCapacitySlops, value))
                    {
                        Entity.SpaFreeCapacitySlops = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFreeCapacitySlops);
                }
            }
        }

        public decimal? SpaFreeCapacitySludge
        {
            get { return Entity?.SpaFreeCapacitySludge; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaFreeCapacitySludge, value))
                    {
                        Entity.SpaFreeCapacitySludge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaFreeCapacitySludge);
                }
            }
        }

        /// <summary>
        /// A Rob value that is negative or larger than the capacity is not rejected anywhere in
        /// this class.
        /// </summary>
        public decimal? SpaRobbilge
        {
            get { return Entity?.SpaRobbilge; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaRobbilge, value))
                    {
                        Entity.SpaRobbilge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaRobbilge);
                }
            }
        }

        public decimal? SpaRobcow
        {
            get { return Entity?.SpaRobcow; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaRobcow, value))
                    {
                        Entity.SpaRobcow = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaRobcow);
                }
            }
        }

        public decimal? SpaRobsewage
        {
            get { return Entity?.SpaRobsewage; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaRobsewage, value))
                    {
                        Entity.SpaRobsewage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaRobsewage);
                }
            }
        }

        /// <summary>
        /// Assigning the same value twice in a row calls AddConditionalIsDirty at most once, since
        /// the second assignment finds it equal. Change notification is still raised both times.
        /// </summary>
        public decimal? SpaRobslops
        {
            get { return Entity?.SpaRobslops; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaRobslops, value))
                    {
                        Entity.SpaRobslops = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaRobslops);
                }
            }
        }

        public decimal? SpaRobsludge
        {
            get { return Entity?.SpaRobsludge; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaRobsludge, value))
                    {
                        Entity.SpaRobsludge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaRobsludge);
                }
            }
        }

        /// <summary>
        /// The sewage, slop and sludge production quantities repeat the bilge pattern with no unit
        /// or rounding applied, so each decimal is stored with the precision given.
        /// </summary>
        public decimal? SpaSewageProductionQty
        {
            get { return Entity?.SpaSewageProductionQty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaSewageProductionQty, value))
                    {
                        Entity.SpaSewageProductionQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaSewageProductionQty);
                }
            }
        }

        public decimal? SpaSlopProductionQty
        {
            get { return Entity?.SpaSlopProductionQty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaSlopProductionQty, value))
                    {
                        Entity.SpaSlopProductionQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaSlopProductionQty);
                }
            }
        }

        public decimal? SpaSludgeProductionQty
        {
            get { return Entity?.SpaSludgeProductionQty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpaSludgeProductionQty, value))
                    {
                        Entity.SpaSludgeProductionQty = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property itself rather than a string, so a rename by
                    // refactoring keeps the notified name in step with the property.
                    RaisePropertyChanged(() => SpaSludgeProductionQty);
                }
            }
        }

    }
}
