/*
 * Exposes each field of a wrapped EntProjectPurchInvoiceResponse as a bindable property that reads
 * and writes straight through to the Entity held by BaseEntityWrapper. Every setter follows one
 * pattern. It does nothing while Entity is null. It writes and calls AddConditionalIsDirty only
 * when the new value differs from the stored one. It raises a change notification whenever Entity
 * exists. The constructors choose between wrapping a supplied entity and creating a fresh one, and
 * pass the dirty-marking start flag to the base class.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntProjectPurchInvoiceResponseViewModel : BaseEntityWrapper<EntProjectPurchInvoiceResponse>
    {

        #region Properties
        public string InvoiceId
        {
            // With no Entity the getter yields null rather than throwing, so bindings against an
            // empty wrapper read blank values.
            get => Entity?.InvoiceId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls or two equal strings as unchanged. For
                    // example, setting "INV-1" over "INV-1" skips the write and the dirty call.
                    if (!Equals(Entity.InvoiceId, value))
                    {
                        Entity.InvoiceId = value;
                        // Reached only on a real change, so assigning the same value twice reaches
                        // this call only on the first assignment.
                        AddConditionalIsDirty();
                    }

                    // Sits outside the equality check, so the notification fires even when the
                    // value is unchanged. It is skipped only when Entity is null.
                    RaisePropertyChanged(() => InvoiceId);
                }
            }
        }
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    // As with every property here, the notification names this property through a
                    // lambda rather than a string literal.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string CoyName
        {
            get => Entity?.CoyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyName);
                }
            }
        }
        public string InvoiceNumber
        {
            get => Entity?.InvoiceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        public string VoucherNumber
        {
            get => Entity?.VoucherNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }
        /// <summary>
        /// The only non-string property. Its getter substitutes 0 when Entity is null, so a missing
        /// entity cannot be told apart from a stored status of 0.
        /// </summary>
        public int InvStatus
        {
            get => Entity?.InvStatus ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value. For example, a stored 3 and an
                    // incoming 3 are equal, so the entity is not written and nothing is marked
                    // dirty.
                    if (!Equals(Entity.InvStatus, value))
                    {
                        Entity.InvStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvStatus);
                }
            }
        }
        /// <summary>
        /// Stored independently of InvStatus. Nothing in this file updates one when the other
        /// changes.
        /// </summary>
        public string InvoiceStatusDesc
        {
            get => Entity?.InvoiceStatusDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceStatusDesc, value))
                    {
                        Entity.InvoiceStatusDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceStatusDesc);
                }
            }
        }
        /// <summary>
        /// ProjectId, ProjectCode and ProjectDesc are three separate fields. Setting one leaves the
        /// others as they were.
        /// </summary>
        public string ProjectId
        {
            get => Entity?.ProjectId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }
        public string ProjectCode
        {
            get => Entity?.ProjectCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }
        public string ProjectDesc
        {
            get => Entity?.ProjectDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectDesc, value))
                    {
                        Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectDesc);
                }
            }
        }
        /// <summary>
        /// The last mapped field. A new field needs its own property copied from this pattern to be
        /// reachable through the wrapper.
        /// </summary>
        public string SupplierName
        {
            get => Entity?.SupplierName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public EntProjectPurchInvoiceResponseViewModel(EntProjectPurchInvoiceResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes false as the third base argument, whereas the context-only path passes true
        /// alongside a freshly created entity. The entity given here is handed over as is.
        /// </summary>
        public EntProjectPurchInvoiceResponseViewModel(EntProjectPurchInvoiceResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }
        public EntProjectPurchInvoiceResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates an empty EntProjectPurchInvoiceResponse so Entity is non-null from the start and
        /// setters take effect immediately.
        /// </summary>
        public EntProjectPurchInvoiceResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntProjectPurchInvoiceResponse(), context, true, isStartMarkingDirty)
        {
        }
        /// <summary>
        /// No entity is passed here. If Entity stays null, every getter returns null or 0 and every
        /// setter is ignored without raising notifications.
        /// </summary>
        public EntProjectPurchInvoiceResponseViewModel()
        {
        }
    }
}
