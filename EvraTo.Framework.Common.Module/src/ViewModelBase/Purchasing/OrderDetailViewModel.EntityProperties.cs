/*
 * Exposes the string fields of one wrapped OrderDetail as bindable properties that read through to
 * the entity and write back into it. Each setter compares the old and new values, writes and calls
 * AddConditionalIsDirty only when they differ, and then raises PropertyChanged for its own name.
 * The properties keep no copy of their own: the wrapped entity is the only state, so a change made
 * directly on the entity shows up on the next read. The short constructors chain to the longer
 * ones, which hand either the given entity or a new empty OrderDetail to the base wrapper.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps one purchase order detail for display. Each property reads from and writes to the
    /// wrapped entity, and a real change is recorded with AddConditionalIsDirty. There is no
    /// selection state and there are no commands.
    /// </summary>
    public partial class OrderDetailViewModel : BaseEntityWrapper<OrderDetail>
    {
        #region Propertly

        /// <summary>
        /// All properties below follow one pattern. With no Entity, the setter does nothing and
        /// raises nothing. An equal value leaves the dirty state alone but still raises
        /// PropertyChanged.
        /// </summary>
        public String CoyId
        {
            get
            {
                // A null Entity reads as null here, so a bound field shows empty rather than
                // throwing. Every getter below has the same guard.
                return Entity != null ? Entity.CoyId : null;
            }
            set
            {
                // The Entity check comes first, so a value set before an entity is attached is
                // dropped, not held for later.
                if (Entity != null)
                {
                    // object.Equals on two strings compares them ordinally. Setting "abc" over
                    // "abc" counts as unchanged, while "ABC" over "abc", or "" over null, counts
                    // as a change.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        // The entity is written before AddConditionalIsDirty is called, so
                        // anything that reacts to the dirty mark already sees the new value.
                        AddConditionalIsDirty();
                    }

                    // With the expression form, RaisePropertyChanged takes the name from the
                    // property itself, so the raised name stays in step if the property is
                    // renamed.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public String OrderNo
        {
            get
            {
                return Entity != null ? Entity.OrderNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        public String OrderName
        {
            get
            {
                return Entity != null ? Entity.OrderName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderName);
                }
            }
        }

        public String OrderStage
        {
            get
            {
                return Entity != null ? Entity.OrderStage : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStage, value))
                    {
                        Entity.OrderStage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderStage);
                }
            }
        }

        public String OrderStatus
        {
            get
            {
                return Entity != null ? Entity.OrderStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Only OrderStatus is raised here, and OrderStage is left as it was. A display
                    // that combines the two must listen for each name separately.
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        public String PortName
        {
            get
            {
                return Entity != null ? Entity.PortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public String OrderType
        {
            get
            {
                return Entity != null ? Entity.OrderType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderType);
                }
            }
        }

        public String AccId
        {
            get
            {
                return Entity != null ? Entity.AccId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // AccId and AccountDesc are set separately and neither updates the other.
                    // Changing one leaves the pair out of step until the other is set too.
                    if (!object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public String AccountDesc
        {
            get
            {
                return Entity != null ? Entity.AccountDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountDesc, value))
                    {
                        Entity.AccountDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountDesc);
                }
            }
        }

        public String OrdPriority
        {
            get
            {
                // Priority is held as a string, so the comparison is textual: "1" set over "01"
                // counts as a different value and marks the wrapper dirty.
                return Entity != null ? Entity.OrdPriority : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdPriority, value))
                    {
                        Entity.OrdPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdPriority);
                }
            }
        }

        public String ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public String EquipmentCategory
        {
            get
            {
                return Entity != null ? Entity.EquipmentCategory : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentCategory, value))
                    {
                        Entity.EquipmentCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentCategory);
                }
            }
        }

        #endregion

        /// <summary>
        /// The short overload passes true for isStartMarkingDirty.
        /// </summary>
        public OrderDetailViewModel(OrderDetail entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Both constructors that take an entity pass it on as given, with false as the third base
        /// argument. Every constructor here that calls the base passes true as the fifth.
        /// </summary>
        public OrderDetailViewModel(OrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Given only a context, the chain goes through the two-argument overload with true and
        /// then to the base with a new empty OrderDetail. On this path the wrapper never starts
        /// without an entity.
        /// </summary>
        public OrderDetailViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// This wraps a fresh OrderDetail and passes true where the wrapping constructor passes
        /// false.
        /// </summary>
        public OrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrderDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// With this constructor no base arguments are given. Every getter checks Entity for null,
        /// so a null Entity reads as null or as DateTime.MinValue.
        /// </summary>
        public OrderDetailViewModel() { }
    }
}
