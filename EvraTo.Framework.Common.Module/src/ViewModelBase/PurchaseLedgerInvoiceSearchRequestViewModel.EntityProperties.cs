/*
 * Wraps a purchase-ledger invoice search request so UI bindings can read and edit its fields
 * through change-notifying properties. Each property reads through to the wrapped Entity and
 * returns null or false when there is no entity. Its setter writes back only when an entity
 * exists. A write that changes the stored value calls AddConditionalIsDirty before the
 * property-changed notification, while a write of an equal value skips the dirty call but still
 * notifies. The constructors either wrap a supplied request or create a fresh one, passing on a
 * dirty-tracking start flag that defaults to true.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class PurchaseLedgerInvoiceSearchRequestViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceSearchRequest>
    {
        /// <summary>
        /// The comparison below goes through object.Equals, so it uses UserMenuItem's own Equals if
        /// that type overrides it, and otherwise reference identity, where a different instance
        /// with identical content counts as a change.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem
        {
            get
            {
                // A missing entity yields null rather than throwing, so bindings can be evaluated
                // before an entity is attached.
                return (Entity == null) ? null : Entity.MenuItem;
            }
            set
            {
                // With no entity the value is dropped silently and no notification is raised, so a
                // bound control keeps showing the getter's null or false.
                if (Entity != null)
                {
                    // object.Equals tolerates null on either side: writing null over null counts
                    // as no change, while writing an item over null counts as a change.
                    if (!object.Equals(Entity.MenuItem, value))
                    {
                        Entity.MenuItem = value;
                        // Reached only on a real change, so re-entering the same value does not
                        // mark the wrapper dirty.
                        this.AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so listeners are notified even when an
                    // equal value is written; the lambda identifies the property without a string
                    // literal.
                    this.RaisePropertyChanged(() => MenuItem);
                }
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return (Entity == null) ? null : Entity.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    // For strings, object.Equals compares contents ordinally and case-sensitively,
                    // so replacing "abc" with "ABC" counts as a change and marks dirty.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public bool IsFetchAccount
        {
            get
            {
                // With no entity the flag reads false, so a bound checkbox shows unchecked rather
                // than indeterminate.
                return (Entity == null) ? false : Entity.IsFetchAccount;
            }
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed and compared by value. Trace: stored false, set true,
                    // then the entity is updated, dirty is marked and a notification is raised;
                    // set true again, and only the notification is raised.
                    if (!object.Equals(Entity.IsFetchAccount, value))
                    {
                        Entity.IsFetchAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsFetchAccount);
                }
            }
        }

        public bool IsFetchPort
        {
            get
            {
                return (Entity == null) ? false : Entity.IsFetchPort;
            }
            set
            {
                if (Entity != null)
                {
                    // Each flag is backed by its own entity field; setting one never touches any
                    // of the other flags in this class.
                    if (!object.Equals(Entity.IsFetchPort, value))
                    {
                        Entity.IsFetchPort = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsFetchPort);
                }
            }
        }

        public bool IsFetchVoyageNo
        {
            get
            {
                return (Entity == null) ? false : Entity.IsFetchVoyageNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFetchVoyageNo, value))
                    {
                        Entity.IsFetchVoyageNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsFetchVoyageNo);
                }
            }
        }

        public bool IsFetchInvoiceText
        {
            get
            {
                return (Entity == null) ? false : Entity.IsFetchInvoiceText;
            }
            set
            {
                if (Entity != null)
                {
                    // Same change rule as the other flags: only a true-to-false or false-to-true
                    // transition reaches the dirty call.
                    if (!object.Equals(Entity.IsFetchInvoiceText, value))
                    {
                        Entity.IsFetchInvoiceText = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsFetchInvoiceText);
                }
            }
        }

        public bool IsForEntityAccountingCompany
        {
            get
            {
                return (Entity == null) ? false : Entity.IsForEntityAccountingCompany;
            }
            set
            {
                if (Entity != null)
                {
                    // Writes straight to the entity with no cross-check against
                    // AccountingCompanyId or CompanyId.
                    if (!object.Equals(Entity.IsForEntityAccountingCompany, value))
                    {
                        Entity.IsForEntityAccountingCompany = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsForEntityAccountingCompany);
                }
            }
        }

        public bool IsAgentView
        {
            get
            {
                return (Entity == null) ? false : Entity.IsAgentView;
            }
            set
            {
                if (Entity != null)
                {
                    // A repeated write of the current value still raises a notification for this
                    // property.
                    if (!object.Equals(Entity.IsAgentView, value))
                    {
                        Entity.IsAgentView = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsAgentView);
                }
            }
        }

        public bool IsForAdvances
        {
            get
            {
                return (Entity == null) ? false : Entity.IsForAdvances;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsForAdvances, value))
                    {
                        Entity.IsForAdvances = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsForAdvances);
                }
            }
        }

        public string SupplierName
        {
            get
            {
                return (Entity == null) ? null : Entity.SupplierName;
            }
            set
            {
                if (Entity != null)
                {
                    // Null and empty are distinct here: setting "" when the stored value is null
                    // counts as a change and marks dirty.
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        /// <summary>
        /// FromAccountCode and ToAccountCode are stored independently; nothing here compares them
        /// or swaps them when they are out of order.
        /// </summary>
        public string FromAccountCode
        {
            get
            {
                return (Entity == null) ? null : Entity.FromAccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromAccountCode, value))
                    {
                        Entity.FromAccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromAccountCode);
                }
            }
        }

        public string ToAccountCode
        {
            get
            {
                return (Entity == null) ? null : Entity.ToAccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    // Ordinal comparison means "A100" and "a100" are different values, so changing
                    // only the case still marks dirty.
                    if (!object.Equals(Entity.ToAccountCode, value))
                    {
                        Entity.ToAccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ToAccountCode);
                }
            }
        }

        public string InvoiceNumber
        {
            get
            {
                return (Entity == null) ? null : Entity.InvoiceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    // No trimming is applied: " 123" and "123" are different values, and the text
                    // is stored as given.
                    if (!object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }

        public string InvoiceCurrency
        {
            get
            {
                return (Entity == null) ? null : Entity.InvoiceCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    // No case normalisation is applied: writing "USD" over "usd" is a change.
                    if (!object.Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvoiceCurrency);
                }
            }
        }

        public string CompanyId
        {
            get
            {
                // Read from its own entity field, separate from AccountingCompanyId.
                return (Entity == null) ? null : Entity.CompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public bool IsApprovedDate
        {
            get
            {
                return (Entity == null) ? false : Entity.IsApprovedDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Stored as a plain flag; no date value is held or checked in this class.
                    if (!object.Equals(Entity.IsApprovedDate, value))
                    {
                        Entity.IsApprovedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsApprovedDate);
                }
            }
        }

        public bool IsMgmtOffice
        {
            get
            {
                return (Entity == null) ? false : Entity.IsMgmtOffice;
            }
            set
            {
                if (Entity != null)
                {
                    // Changes to this flag follow the same dirty-then-notify order as every other
                    // property here.
                    if (!object.Equals(Entity.IsMgmtOffice, value))
                    {
                        Entity.IsMgmtOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsMgmtOffice);
                }
            }
        }

        public string TypeIdentifier
        {
            get
            {
                return (Entity == null) ? null : Entity.TypeIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is passed through unchanged; any meaning of the identifier is left
                    // to consumers of the entity.
                    if (!object.Equals(Entity.TypeIdentifier, value))
                    {
                        Entity.TypeIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TypeIdentifier);
                }
            }
        }

        public bool IsCrewLedgerView
        {
            get
            {
                return (Entity == null) ? false : Entity.IsCrewLedgerView;
            }
            set
            {
                if (Entity != null)
                {
                    // With no entity, both reads and writes of this flag are inert: reads give
                    // false and writes are dropped.
                    if (!object.Equals(Entity.IsCrewLedgerView, value))
                    {
                        Entity.IsCrewLedgerView = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCrewLedgerView);
                }
            }
        }

        /// <summary>
        /// Wraps an existing request and starts dirty tracking by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel(EvraTo.DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context) : 
                this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the supplied entity to the base wrapper with false as the third argument; the
        /// new-entity constructor passes true there, and both pass true as the fifth argument.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel(EvraTo.DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : 
                base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates its own request and starts dirty tracking, by delegating with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : 
                this(context, true)
        {
        }

        /// <summary>
        /// A new empty request is created, so Entity is non-null from the start and every setter
        /// takes effect.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : 
                base(new EvraTo.DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceSearchRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity and runs the base parameterless constructor; the null guards in every
        /// getter and setter keep the properties usable if Entity stays null.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel()
        {
        }
    }
}
