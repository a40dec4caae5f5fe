/*
 * Exposes one OrderlineAuditLogResponse record as bindable properties, each reading from and
 * writing to the wrapped Entity supplied by the base wrapper. Getters fall back to null, 0 or a
 * null date when there is no entity. Every setter follows one pattern. A write with no entity is
 * dropped silently. The value is stored, and AddConditionalIsDirty called, only when Object.Equals
 * finds it different. A change notification for that property is then raised whether or not the
 * value changed. The entity is the only state, so assignments only stick once an entity is
 * present.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own; every value lives on the wrapped OrderlineAuditLogResponse, so
    /// two view models built on the same entity instance see each other's writes.
    /// </summary>
    public class OrderlineAuditLogResponseViewModel : BaseEntityWrapper<OrderlineAuditLogResponse>
    {
        /// <summary>
        /// Passes nothing to the base, so Entity is whatever the base wrapper provides by default;
        /// if that is null, every getter returns its fallback and every setter is a no-op.
        /// </summary>
        public OrderlineAuditLogResponseViewModel()
        {
        }

        /// <summary>
        /// Entity and navigation context go straight to the base constructor; nothing here checks
        /// entity for null.
        /// </summary>
        public OrderlineAuditLogResponseViewModel(OrderlineAuditLogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties

        public string OalId
        {
            // A missing entity reads as null, which callers cannot tell apart from an entity whose
            // OalId is null.
            get { return Entity != null ? Entity.OalId : null; }
            set
            {
                // Without an entity there is nowhere to store the value, so the write is discarded
                // and no notification is raised.
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal but null and "" as different, so
                    // replacing null with an empty string still stores it and calls
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.OalId, value))
                    {
                        Entity.OalId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, so setting OalId to its current value
                    // still notifies listeners but leaves the dirty state untouched.
                    RaisePropertyChanged(() => OalId);
                }
            }
        }

        public string OalEvent
        {
            get { return Entity != null ? Entity.OalEvent : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OalEvent, value))
                    {
                        Entity.OalEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OalEvent);
                }
            }
        }

        /// <summary>
        /// Same read-through and guarded-write pattern as OalId; the string is stored as given,
        /// with no trimming or case change.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// OrderNo is stored as plain text; nothing here links it to OchId or checks its format.
        /// </summary>
        public string OrderNo
        {
            get { return Entity != null ? Entity.OrderNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        public string OchId
        {
            get { return Entity != null ? Entity.OchId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OchId, value))
                    {
                        Entity.OchId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OchId);
                }
            }
        }

        public string OalAction
        {
            get { return Entity != null ? Entity.OalAction : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OalAction, value))
                    {
                        Entity.OalAction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OalAction);
                }
            }
        }

        public string AetId
        {
            get { return Entity != null ? Entity.AetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AetId, value))
                    {
                        Entity.AetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AetId);
                }
            }
        }

        public string OalSourceId
        {
            get { return Entity != null ? Entity.OalSourceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OalSourceId, value))
                    {
                        Entity.OalSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OalSourceId);
                }
            }
        }

        public string MlaIdSource
        {
            get { return Entity != null ? Entity.MlaIdSource : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }

        /// <summary>
        /// Quantities are plain ints with no range check, so negative values are stored like any
        /// other.
        /// </summary>
        public int OalReceivedQuantity
        {
            // A missing entity reads as 0, the same as a real zero quantity.
            get { return Entity != null ? Entity.OalReceivedQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value: with 5 stored, setting 5 skips
                    // the store and dirty call, while setting 6 stores it and calls
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.OalReceivedQuantity, value))
                    {
                        Entity.OalReceivedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    // Notification follows for both the 5 and the 6 case above, as long as an
                    // entity exists.
                    RaisePropertyChanged(() => OalReceivedQuantity);
                }
            }
        }

        public int OrderQuantity
        {
            // Read independently of OalReceivedQuantity; no relation between ordered and received
            // amounts is enforced in this class.
            get { return Entity != null ? Entity.OrderQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderQuantity, value))
                    {
                        Entity.OrderQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderQuantity);
                }
            }
        }

        public string PortId
        {
            // PortId and PortName are separate properties, so changing one leaves the other as it
            // was.
            get { return Entity != null ? Entity.PortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        public string PortName
        {
            get { return Entity != null ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string ReceivedById
        {
            // ReceivedById and ReceivedBy are written separately; setting one never updates the
            // other.
            get { return Entity != null ? Entity.ReceivedById : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReceivedById, value))
                    {
                        Entity.ReceivedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedById);
                }
            }
        }

        public string ReceivedBy
        {
            get { return Entity != null ? Entity.ReceivedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReceivedBy, value))
                    {
                        Entity.ReceivedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedBy);
                }
            }
        }

        public DateTime? OalReceivedDate
        {
            // default(DateTime?) is null, so a missing entity and an unset date both read as null.
            get { return Entity != null ? Entity.OalReceivedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates compare by value, so null against null is unchanged, null
                    // against a date is a change, and the same instant stored again is not.
                    if (!Object.Equals(Entity.OalReceivedDate, value))
                    {
                        Entity.OalReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OalReceivedDate);
                }
            }
        }

        public int DamagedQty
        {
            // Like the other quantities, a missing entity reads as 0, and any int is accepted on
            // write.
            get { return Entity != null ? Entity.DamagedQty : 0; }
            set
            {
                if (Entity != null)
                {
                    // Compared by value, so writing the same damaged count again never calls
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.DamagedQty, value))
                    {
                        Entity.DamagedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamagedQty);
                }
            }
        }

        public string DamagedReason
        {
            get { return Entity != null ? Entity.DamagedReason : null; }
            set
            {
                if (Entity != null)
                {
                    // The reason text is stored independently of DamagedQty, so a reason can be
                    // set while the count is 0.
                    if (!Object.Equals(Entity.DamagedReason, value))
                    {
                        Entity.DamagedReason = value;
                        AddConditionalIsDirty();
                    }
                    // Last property in the class; like the others, the notification names only
                    // DamagedReason and no dependent property.
                    RaisePropertyChanged(() => DamagedReason);
                }
            }
        }

        #endregion // Properties
    }
}
