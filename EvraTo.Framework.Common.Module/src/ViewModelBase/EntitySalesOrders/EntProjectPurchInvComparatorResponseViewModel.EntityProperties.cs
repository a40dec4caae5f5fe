/*
 * Presents one EntProjectPurchInvComparatorResponse as a grid row whose string and status fields
 * read and write the wrapped Entity directly. Each setter checks for an entity, compares with
 * Object.Equals, and writes and calls AddConditionalIsDirty only on a difference. After that it
 * raises the notification for the property, whether or not anything changed. The constructors
 * either wrap a caller's entity or build a new empty one. Both paths pass true as the fifth base
 * argument, and the two-argument forms chain with true for isStartMarkingDirty.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Grid row for an EntProjectPurchInvComparatorResponse. Every property reads and writes
    /// through Entity. With no Entity, getters return the type default and setters drop the value
    /// without raising any notification.
    /// </summary>
    public partial class EntProjectPurchInvComparatorResponseViewModel : BaseEntityWrapper<EntProjectPurchInvComparatorResponse>
    {
        #region persisted properties

        public string InvoiceId
        {
            get
            {
                // The "is not null" pattern tests the reference directly and never calls a
                // user-defined == operator on the entity type.
                return this.Entity is not null ? this.Entity.InvoiceId : default(string);
            }
            set
            {
                // Without an entity the assignment is lost and bindings get no change event.
                if (this.Entity is not null)
                {
                    // Only a real change marks the row dirty. Object.Equals copes with null on
                    // either side, so null to null is no change, but null to "" is one.
                    if (!Object.Equals(this.Entity.InvoiceId, value))
                    {
                        // The entity is updated before AddConditionalIsDirty, so the dirty
                        // handling already sees the new value.
                        this.Entity.InvoiceId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so a binding that pushed an equal
                    // value is still refreshed.
                    this.RaisePropertyChanged(() => this.InvoiceId);
                }
            }
        }

        /// <summary>
        /// CoyId and CoyName are independent fields. Setting the id does not look up, fill or check
        /// the name.
        /// </summary>
        public string CoyId
        {
            get
            {
                return this.Entity is not null ? this.Entity.CoyId : default(string);
            }
            set
            {
                if (this.Entity is not null)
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
        /// The comparison is ordinal and case-sensitive, so changing "so-100" to "SO-100" writes
        /// the new text and marks the row dirty.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return this.Entity is not null ? this.Entity.OrderNumber : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        public string CoyName
        {
            get
            {
                return this.Entity is not null ? this.Entity.CoyName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyName);
                }
            }
        }

        /// <summary>
        /// InvoiceNumber is kept apart from InvoiceId. Nothing here links the two, so changing one
        /// leaves the other as it was.
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                return this.Entity is not null ? this.Entity.InvoiceNumber : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceNumber);
                }
            }
        }

        /// <summary>
        /// Any string, including null, is accepted. There is no check that it names a known
        /// currency.
        /// </summary>
        public string Currency
        {
            get
            {
                return this.Entity is not null ? this.Entity.Currency : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        public int InvStatus
        {
            get
            {
                // default(int) is 0, so a row with no entity reads the same as a stored status of
                // 0.
                return this.Entity is not null ? this.Entity.InvStatus : default(int);
            }
            set
            {
                if (this.Entity is not null)
                {
                    // Boxed int equality. Setting 0 on a status that is already 0 marks nothing.
                    if (!Object.Equals(this.Entity.InvStatus, value))
                    {
                        this.Entity.InvStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvStatus);
                }
            }
        }

        /// <summary>
        /// The description is not derived from InvStatus. Changing the status number leaves this
        /// text untouched, and the reverse holds too.
        /// </summary>
        public string InvoiceStatusDesc
        {
            get
            {
                return this.Entity is not null ? this.Entity.InvoiceStatusDesc : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.InvoiceStatusDesc, value))
                    {
                        this.Entity.InvoiceStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceStatusDesc);
                }
            }
        }

        /// <summary>
        /// ProjectId, ProjectCode and ProjectDesc are set separately. Assigning one never updates
        /// the others, so keeping them consistent is up to the caller.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return this.Entity is not null ? this.Entity.ProjectId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.ProjectId, value))
                    {
                        this.Entity.ProjectId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProjectId);
                }
            }
        }

        public string ProjectCode
        {
            get
            {
                return this.Entity is not null ? this.Entity.ProjectCode : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.ProjectCode, value))
                    {
                        this.Entity.ProjectCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProjectCode);
                }
            }
        }

        public string ProjectDesc
        {
            get
            {
                return this.Entity is not null ? this.Entity.ProjectDesc : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.ProjectDesc, value))
                    {
                        this.Entity.ProjectDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProjectDesc);
                }
            }
        }

        /// <summary>
        /// The supplier name is stored exactly as given, so "Acme " and "Acme" differ and the
        /// trailing space is kept.
        /// </summary>
        public string SupplierName
        {
            get
            {
                return this.Entity is not null ? this.Entity.SupplierName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.SupplierName, value))
                    {
                        this.Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }
        #endregion
        /// <summary>
        /// Wraps an existing entity. Dirty marking starts on by default.
        /// </summary>
        public EntProjectPurchInvComparatorResponseViewModel(EntProjectPurchInvComparatorResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Passes false in the base slot where the new-entity constructors pass true.
        /// </summary>
        public EntProjectPurchInvComparatorResponseViewModel(EntProjectPurchInvComparatorResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, default(bool), isStartMarkingDirty, true) { }

        /// <summary>
        /// Chains with true for isStartMarkingDirty to the constructor that builds a new empty
        /// EntProjectPurchInvComparatorResponse for the base.
        /// </summary>
        public EntProjectPurchInvComparatorResponseViewModel(INavigationContext context) : this(
            context, true) { }
        /// <summary>
        /// Builds a new empty entity, so Entity is never null and the setters take effect at once.
        /// </summary>
        public EntProjectPurchInvComparatorResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new EntProjectPurchInvComparatorResponse
            {
            }
            , context
            , true
            , isStartMarkingDirty, true)
        { }
        /// <summary>
        /// Supplies no entity or navigation context to the base.
        /// </summary>
        public EntProjectPurchInvComparatorResponseViewModel() { }
    }
}
