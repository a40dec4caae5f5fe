/*
 * Presents the fields of one SalesShipmentHeaderDetail record as bindable properties that all
 * follow one pattern. Each getter reads straight from the wrapped Entity. Each setter writes to it
 * only when the value really changes, calls AddConditionalIsDirty for that write, and then raises
 * a change notification. The constructors either wrap an existing record or create an empty one.
 * They forward to BaseEntityWrapper, which keeps the Entity and the dirty-marking state that every
 * setter relies on.
 */
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SalesShipmentHeaderDetailViewModel : BaseEntityWrapper<SalesShipmentHeaderDetail>
    {
        public string SshId
        {
            // The null-conditional read makes every getter return null instead of throwing while
            // no entity is wrapped, so a binding can read before an entity exists.
            get { return Entity?.SshId; }
            set
            {
                // With no entity the setter does nothing at all: the value is dropped and no
                // notification is raised.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal, so assigning null over
                    // null neither writes nor calls AddConditionalIsDirty.
                    if (!Equals(Entity.SshId, value))
                    {
                        Entity.SshId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so it fires even when the
                    // value was unchanged and nothing was marked dirty.
                    RaisePropertyChanged(() => SshId);
                }
            }
        }

        public string ShipmentNo
        {
            get { return Entity?.ShipmentNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipmentNo, value))
                    {
                        Entity.ShipmentNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipmentNo);
                }
            }
        }

        public string DeliveryLocation
        {
            get { return Entity?.DeliveryLocation; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryLocation, value))
                    {
                        Entity.DeliveryLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryLocation);
                }
            }
        }

        /// <summary>
        /// The setter follows the same pattern as the string properties, but here Equals compares
        /// boxed nullable decimals.
        /// </summary>
        public decimal? ShipAmount
        {
            get { return Entity?.ShipAmount; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. For example, setting 1.00 when 1.0 is stored
                    // counts as equal, so the stored 1.0 is kept and nothing is marked dirty,
                    // although a notification is still raised.
                    if (!Equals(Entity.ShipAmount, value))
                    {
                        Entity.ShipAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipAmount);
                }
            }
        }
        public string ShipmentTypeName
        {
            get { return Entity?.ShipmentTypeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipmentTypeName, value))
                    {
                        Entity.ShipmentTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipmentTypeName);
                }
            }
        }
        public string ShipmentTypeDesc
        {
            get { return Entity?.ShipmentTypeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipmentTypeDesc, value))
                    {
                        Entity.ShipmentTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipmentTypeDesc);
                }
            }
        }
        public string TransportModeDesc
        {
            get { return Entity?.TransportModeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransportModeDesc, value))
                    {
                        Entity.TransportModeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportModeDesc);
                }
            }
        }
        public string ShipmentcmpId
        {
            get { return Entity?.ShipmentcmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipmentcmpId, value))
                    {
                        Entity.ShipmentcmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipmentcmpId);
                }
            }
        }
        public string ShipmentCmpName
        {
            get { return Entity?.ShipmentCmpName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipmentCmpName, value))
                    {
                        Entity.ShipmentCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipmentCmpName);
                }
            }
        }

       

        /// <summary>
        /// Marking dirty defaults to true through the overload below.
        /// </summary>
        public SalesShipmentHeaderDetailViewModel(SalesShipmentHeaderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing entity is passed on with false as the base's third argument, while the
        /// constructor that creates a new entity passes true. The two paths differ only in that
        /// argument and in where the entity comes from.
        /// </summary>
        public SalesShipmentHeaderDetailViewModel(SalesShipmentHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// This overload also turns dirty marking on by default, and it builds a fresh entity
        /// through the overload below.
        /// </summary>
        public SalesShipmentHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new SalesShipmentHeaderDetail.
        /// </summary>
        public SalesShipmentHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesShipmentHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public SalesShipmentHeaderDetailViewModel()
        {
        }
    }
}
