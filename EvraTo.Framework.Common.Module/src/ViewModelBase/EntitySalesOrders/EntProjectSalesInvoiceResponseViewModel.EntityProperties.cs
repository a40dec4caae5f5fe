/*
 * Turns the fields of a project sales invoice entity into bindable properties and supplies the
 * constructors that decide whether Entity is given, freshly created or left unset. Each getter
 * reads through a null-conditional access to Entity. Each setter compares the old and new value
 * with Equals before it writes, and calls AddConditionalIsDirty only on a real change. The two
 * integer properties fold a missing entity into 0, while the string properties give null. The
 * entity-taking overloads all pass false as the third base argument. The blank-entity overloads
 * pass true and a new empty invoice.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Wraps a project sales invoice for list screens. It follows the same rules as the purchase
    /// wrapper: write through only when an entity exists, mark dirty only on a real change, and
    /// always raise PropertyChanged. On top of that it adds a signed DisplayAmount.
    /// </summary>
    public partial class EntProjectSalesInvoiceResponseViewModel : BaseEntityWrapper<EntProjectSalesInvoiceResponse>
    {

        #region Properties

        /// <summary>
        /// Like every string property here, this reads null both when Entity is null and when the
        /// stored value is null, so a caller cannot tell those two cases apart.
        /// </summary>
        public string SrcCoyId
        {
            get => Entity?.SrcCoyId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares the text ordinally and
                    // case-sensitively. Changing "a1" to "A1" counts as a change, assigning the
                    // same text again does not, and null against "" counts as different.
                    if (!Equals(Entity.SrcCoyId, value))
                    {
                        Entity.SrcCoyId = value;
                        // This runs only after the new value is already on the entity, so it
                        // always sees the updated field.
                        AddConditionalIsDirty();
                    }

                    // The notice sits outside the inner check. Assigning the same id twice raises
                    // two notices but calls AddConditionalIsDirty at most once.
                    RaisePropertyChanged(() => SrcCoyId);
                }
            }
        }
        public string InvoiceId
        {
            get => Entity?.InvoiceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceId, value))
                    {
                        Entity.InvoiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceId);
                }
            }
        }
        public string SalesOrderNo
        {
            get => Entity?.SalesOrderNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SalesOrderNo, value))
                    {
                        Entity.SalesOrderNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SalesOrderNo);
                }
            }
        }
        public string CustomerId
        {
            get => Entity?.CustomerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerId, value))
                    {
                        Entity.CustomerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerId);
                }
            }
        }
        public string CustomerName
        {
            get => Entity?.CustomerName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerName, value))
                    {
                        Entity.CustomerName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerName);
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
        /// <summary>
        /// InvoiceFinalStatus and InvoiceStatusDesc are separate stored fields. Setting one neither
        /// changes nor announces the other.
        /// </summary>
        public string InvoiceFinalStatus
        {
            get => Entity?.InvoiceFinalStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceFinalStatus, value))
                    {
                        Entity.InvoiceFinalStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceFinalStatus);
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
        /// <summary>
        /// Voucher, invoice and vessel PO numbers are free text stored as given. No trimming or
        /// format check happens before the write.
        /// </summary>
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
        public string VesselPONumber
        {
            get => Entity?.VesselPONumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselPONumber, value))
                    {
                        Entity.VesselPONumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselPONumber);
                }
            }
        }
        /// <summary>
        /// With no entity this reads as 0, the same as a stored status of 0.
        /// </summary>
        public int InhStatus
        {
            get => Entity?.InhStatus ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed and compared by value, so setting 3 over a stored 3
                    // leaves the record unmarked. With Entity null the whole block is skipped, so
                    // the 0 the getter shows can never be written.
                    if (!Equals(Entity.InhStatus, value))
                    {
                        Entity.InhStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhStatus);
                }
            }
        }
        /// <summary>
        /// This packed attribute value is read through AttributeManager in the attribute-list
        /// constructor to decide the sign of DisplayAmount. With no entity it reads as 0.
        /// </summary>
        public int Attribute
        {
            get => Entity?.Attribute ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Attribute, value))
                    {
                        // DisplayAmount was fixed when the attribute-list constructor ran.
                        // Changing Attribute here does not recompute it, so the sign shown there
                        // can disagree with the new flags.
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }

                    // This raises only Attribute. Nothing notifies DisplayAmount, and it has no
                    // notifying setter of its own.
                    RaisePropertyChanged(() => Attribute);
                }
            }
        }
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
        /// ProjectId, ProjectCode and ProjectDesc are stored independently. Setting the id leaves
        /// the code and the description as they were and raises no notice for them.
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
        /// This is a plain auto-property. It raises no change notification and never marks the
        /// wrapper dirty. Only the attribute-list constructor sets it, so the other constructors
        /// leave it at 0, and later edits to Amount do not update it.
        /// </summary>
        public decimal DisplayAmount { set; get; }
        #endregion

        /// <summary>
        /// Wraps an existing entity with marking dirty switched on.
        /// </summary>
        public EntProjectSalesInvoiceResponseViewModel(EntProjectSalesInvoiceResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Every entity-taking overload ends here and forwards isStartMarkingDirty unchanged. The
        /// attribute-list constructor also chains through this one with true before it works out
        /// DisplayAmount.
        /// </summary>
        public EntProjectSalesInvoiceResponseViewModel(EntProjectSalesInvoiceResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }
        /// <summary>
        /// Chains to the blank-entity overload with marking dirty switched on. Entity is therefore
        /// a new empty invoice, not null, and all setters write through.
        /// </summary>
        public EntProjectSalesInvoiceResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates a fresh empty entity, so on this path Entity is never null.
        /// </summary>
        public EntProjectSalesInvoiceResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntProjectSalesInvoiceResponse(), context, true, isStartMarkingDirty)
        {
        }
        /// <summary>
        /// This constructor sets no entity itself. While Entity is null, getters give null or 0 and
        /// setters do nothing.
        /// </summary>
        public EntProjectSalesInvoiceResponseViewModel()
        {
        }
    }
}
