/*
 * Presents a GoodReceipt entity to bindings through pass-through properties for order, company,
 * port, date, notes, closing flag, order type, certificate flag and vessel. The entity
 * constructors wrap the caller's GoodReceipt. The context-only constructor builds a new one, and
 * the parameterless constructor sets none. Every property reads straight from the Entity held by
 * BaseEntityWrapper. Every setter runs the same steps: compare with Object.Equals, write and call
 * AddConditionalIsDirty only on a difference, then raise PropertyChanged for that property.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a GoodReceipt entity for binding. The property pattern is the same throughout: setters
    /// are ignored while Entity is null, and dirty tracking fires only on a real change.
    /// </summary>
    public class GoodReceiptViewModel : BaseEntityWrapper<GoodReceipt>
    {
        /// <summary>
        /// Chains implicitly to the base parameterless constructor and assigns no entity here.
        /// While Entity stays null, every getter returns its fallback and every setter returns
        /// without raising PropertyChanged.
        /// </summary>
        public GoodReceiptViewModel()
        {
        }

        /// <summary>
        /// Passes true in the position that the next constructor fills from isStartMarkingDirty.
        /// Wrapping an entity this way is the same as passing true there.
        /// </summary>
        public GoodReceiptViewModel(GoodReceipt entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Lets the caller choose the isStartMarkingDirty argument. The third base argument stays
        /// false, as in the other constructor that receives an existing entity.
        /// </summary>
        public GoodReceiptViewModel(GoodReceipt entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a fresh GoodReceipt instead of taking one. It is the only constructor here that
        /// passes true as the third base argument.
        /// </summary>
        public GoodReceiptViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new GoodReceipt(), context, true, true, true)
        {
        }

        #region Properties
        /// <summary>
        /// Stored exactly as given, with no trimming or format check. Two nulls compare equal, so
        /// assigning null to an already null value is not a change.
        /// </summary>
        public string OrderNo
        {
            get { return this.Entity == null ? null : this.Entity.OrderNo; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals compares strings by content and is case-sensitive, so
                    // replacing "ab" with "AB" counts as a change.
                    if (!Object.Equals(this.Entity.OrderNo, value))
                    {
                        this.Entity.OrderNo = value;
                        // Reached only on a real difference, so assigning the current value again
                        // never calls AddConditionalIsDirty.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a binding that pushed an equal
                    // value still gets a notification. It is skipped only when Entity is null.
                    this.RaisePropertyChanged(() => this.OrderNo);
                }
            }
        }
        public string CoyId
        {
            get { return this.Entity == null ? null : this.Entity.CoyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        /// <summary>
        /// ReceivedPortId and PortName are separate setters. Assigning one leaves the other as it
        /// was, so a caller changing the port assigns both to keep them in step.
        /// </summary>
        public string ReceivedPortId
        {
            get { return this.Entity == null ? null : this.Entity.ReceivedPortId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ReceivedPortId, value))
                    {
                        this.Entity.ReceivedPortId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReceivedPortId);
                }
            }
        }
        public string PortName
        {
            get { return this.Entity == null ? null : this.Entity.PortName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }
        /// <summary>
        /// Returns DateTime.MinValue (default) while Entity is null. Screens binding this should
        /// not take that value as a real receipt date.
        /// </summary>
        public DateTime ReceivedDate
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.ReceivedDate; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks. A value that differs only in time of day,
                    // or only in its underlying ticks, still counts as a change and marks the
                    // wrapper dirty.
                    if (!Object.Equals(this.Entity.ReceivedDate, value))
                    {
                        // DateTime equality ignores Kind. A value with the same ticks but a
                        // different Kind counts as equal, so it is not written and the old Kind
                        // stays.
                        this.Entity.ReceivedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReceivedDate);
                }
            }
        }
        /// <summary>
        /// The property name keeps the entity's spelling, because bindings and the entity member
        /// must match exactly.
        /// </summary>
        public string DelieveryNotes
        {
            get { return this.Entity == null ? null : this.Entity.DelieveryNotes; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DelieveryNotes, value))
                    {
                        this.Entity.DelieveryNotes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DelieveryNotes);
                }
            }
        }
        public bool CloseOrder
        {
            // False while Entity is null. Because the setter also does nothing then, the flag
            // cannot be switched on until an entity exists.
            get { return this.Entity == null ? false : this.Entity.CloseOrder; }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed and compared by value, so ticking an already ticked
                    // flag does not mark the wrapper dirty.
                    if (!Object.Equals(this.Entity.CloseOrder, value))
                    {
                        this.Entity.CloseOrder = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CloseOrder);
                }
            }
        }
        /// <summary>
        /// Falls back to the enum's zero value while Entity is null. Object.Equals boxes both
        /// values, so the comparison is by enum value.
        /// </summary>
        public PurchaseOrderType PurchaseOrderType
        {
            get { return this.Entity == null ? default(PurchaseOrderType) : this.Entity.PurchaseOrderType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PurchaseOrderType, value))
                    {
                        this.Entity.PurchaseOrderType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PurchaseOrderType);
                }
            }
        }
        /// <summary>
        /// Three states: null means not recorded yet, as distinct from an explicit false.
        /// </summary>
        public bool? CertificateReceived
        {
            get { return this.Entity == null ? null : this.Entity.CertificateReceived; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals treats null and false as different. Going from null to an
                    // explicit false is therefore a change: it is written and marks the wrapper
                    // dirty.
                    if (!Object.Equals(this.Entity.CertificateReceived, value))
                    {
                        this.Entity.CertificateReceived = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CertificateReceived);
                }
            }
        }
        /// <summary>
        /// Stored as a plain identifier. No other property in this wrapper reacts when it changes.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        #endregion   
    }
}
