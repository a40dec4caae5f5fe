/*
 * Wraps an EntityOrderGoodsReceipt so a view can bind to its order and receipt fields through
 * properties that read through to the inherited Entity. Each setter ignores assignments while
 * Entity is null. Otherwise it stores the value and calls AddConditionalIsDirty only when it
 * differs from the current one. It then raises PropertyChanged for that property whether or not
 * anything changed. No validation rules are declared.
 */
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Property names copy the contract's member names as they stand, including DelieveryNotes, so
    /// bindings must use those spellings.
    /// </summary>
    public class EntityOrderGoodsReceiptViewModel : BaseEntityWrapper<EntityOrderGoodsReceipt>
    {
        public System.String OrderNo
        {
            // Reads null when no Entity is wrapped.
            get { return (Entity != null) ? Entity.OrderNo : null; }
            set
            {
                // Without an Entity the assignment is lost and no notification fires.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        // Reached only on a real change, so writing the same order number twice
                        // calls AddConditionalIsDirty at most once.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }
        public System.String CoyId
        {
            get { return (Entity != null) ? Entity.CoyId : null; }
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
        public System.DateTime ReceivedDate
        {
            // ReceivedDate is not nullable, so with no Entity it reads as default(DateTime)
            // instead of null. A view cannot tell that apart from an Entity holding that same
            // value.
            get { return (Entity != null) ? Entity.ReceivedDate : default; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both DateTime values and compares them by value, so
                    // assigning an identical date is not a change.
                    if (!Object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
        public System.String DelieveryNotes
        {
            get { return (Entity != null) ? Entity.DelieveryNotes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DelieveryNotes, value))
                    {
                        Entity.DelieveryNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DelieveryNotes);
                }
            }
        }
        public bool CloseOrder
        {
            // With no Entity, CloseOrder reads false, matching an Entity whose flag is off.
            get { return (Entity != null) ? Entity.CloseOrder : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CloseOrder, value))
                    {
                        Entity.CloseOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloseOrder);
                }
            }
        }
        public System.String PatIdOrderType
        {
            get { return (Entity != null) ? Entity.PatIdOrderType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PatIdOrderType, value))
                    {
                        Entity.PatIdOrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdOrderType);
                }
            }
        }
        public System.String OrderTypeDescription
        {
            get { return (Entity != null) ? Entity.OrderTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderTypeDescription, value))
                    {
                        Entity.OrderTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTypeDescription);
                }
            }
        }
        public System.Nullable<System.Boolean> CertificateReceived
        {
            // For Nullable<bool> the default is null, so a missing Entity reads as neither true
            // nor false.
            get { return (Entity != null) ? Entity.CertificateReceived : default; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats null and null as equal, so clearing an already-null
                    // CertificateReceived is not a change, while moving from null to false is.
                    if (!Object.Equals(Entity.CertificateReceived, value))
                    {
                        Entity.CertificateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateReceived);
                }
            }
        }
        public System.String GRNIVoucher
        {
            get { return (Entity != null) ? Entity.GRNIVoucher : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GRNIVoucher, value))
                    {
                        Entity.GRNIVoucher = value;
                        AddConditionalIsDirty();
                    }
                    // As in the other setters, notification follows any assignment to an attached
                    // Entity, changed or not.
                    RaisePropertyChanged(() => GRNIVoucher);
                }
            }
        }
    }
}
