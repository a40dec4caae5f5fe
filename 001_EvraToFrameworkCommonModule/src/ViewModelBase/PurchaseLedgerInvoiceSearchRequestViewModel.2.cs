namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Binding.Contracts;
    using EvraTo.DataServices.Shared.Binding.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Binding.Contracts.Common;
    using EvraTo.Framework.Common.Binding.Services;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Binding.Services.Entity;
    using EvraTo.Framework.Common.Binding.Extensions;

    /// <summary>
    /// Bindable wrapper over a PurchaseLedgerInvoiceSearchRequest. Every property follows one
    /// pattern. The getter returns the type's default while Entity is null. The setter does nothing
    /// while Entity is null, not even raising a notification. When Entity is set, the setter writes
    /// to the request and marks the form dirty only on a real change, then always raises
    /// PropertyChanged.
    /// </summary>
    public class PurchaseLedgerInvoiceSearchRequestViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceSearchRequest>
    {
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem
        {
            get
            {
                // A null result means either that there is no Entity or that no menu item is set.
                // Callers cannot tell the two apart from this getter.
                return (Entity == null) ? null : Entity.MenuItem;
            }
            set
            {
                // With no Entity the assignment is dropped silently, so a value bound before the
                // request exists is lost rather than queued.
                if (Entity != null)
                {
                    // For a reference type, object.Equals uses the type's Equals override if there
                    // is one, otherwise reference identity. An equal but distinct instance may
                    // therefore not count as a change.
                    if (!object.Equals(Entity.MenuItem, value))
                    {
                        Entity.MenuItem = value;
                        // Only a real change marks the form dirty, so writing back the same value
                        // from the screen leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change. Handlers must
                    // tolerate repeated calls with the same value. The lambda form takes the name
                    // from the property, so a rename keeps the notification in step.
                    this.RaisePropertyChanged(() => MenuItem);
                }
            }
        }

        /// <summary>
        /// String comparison is ordinal and case-sensitive, so a change in case alone counts as a
        /// change and marks the form dirty.
        /// </summary>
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
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. A value with the same ticks but
        /// a different Kind is not written and does not mark the form dirty.
        /// </summary>
        public System.Nullable<System.DateTime> FromEffectiveDate
        {
            get
            {
                return (Entity == null) ? default(System.Nullable<System.DateTime>) : Entity.FromEffectiveDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromEffectiveDate, value))
                    {
                        Entity.FromEffectiveDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromEffectiveDate);
                }
            }
        }

        /// <summary>
        /// This bound is stored independently of FromEffectiveDate. No ordering between the two is
        /// applied here.
        /// </summary>
        public System.Nullable<System.DateTime> ToEffectiveDate
        {
            get
            {
                return (Entity == null) ? default(System.Nullable<System.DateTime>) : Entity.ToEffectiveDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToEffectiveDate, value))
                    {
                        Entity.ToEffectiveDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ToEffectiveDate);
                }
            }
        }

        /// <summary>
        /// With no Entity this returns the enum's zero value, which the screen cannot tell apart
        /// from an explicit choice of that value.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatusViewCategory StatusCategory
        {
            get
            {
                return (Entity == null) ? default(EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatusViewCategory) : Entity.StatusCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusCategory, value))
                    {
                        Entity.StatusCategory = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusCategory);
                }
            }
        }

        public System.Nullable<System.DateTime> AsAtDate
        {
            get
            {
                return (Entity == null) ? default(System.Nullable<System.DateTime>) : Entity.AsAtDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AsAtDate, value))
                    {
                        Entity.AsAtDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AsAtDate);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads false, the same as an explicit false. A flag shown as cleared
        /// does not prove a request exists.
        /// </summary>
        public bool IsFetchAccount
        {
            get
            {
                return (Entity == null) ? false : Entity.IsFetchAccount;
            }
            set
            {
                if (Entity != null)
                {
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

        /// <summary>
        /// Kept separately from StatusCategory. Setting one never updates the other here.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.AgentInvoiceStatusViewCategory AgentStatusCategory
        {
            get
            {
                return (Entity == null) ? default(EvraTo.DataServices.Shared.Enumerations.Accounts.AgentInvoiceStatusViewCategory) : Entity.AgentStatusCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AgentStatusCategory, value))
                    {
                        Entity.AgentStatusCategory = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AgentStatusCategory);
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
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierName);
                }
            }
        }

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
                    if (!object.Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvoiceCurrency);
                }
            }
        }

        /// <summary>
        /// Boxed decimals compare by numeric value, so 1.0 and 1.00 are equal. Changing 1.0 to 1.00
        /// stores nothing new and leaves the form clean, even though the text differs. A null value
        /// compares equal only to null.
        /// </summary>
        public System.Nullable<decimal> InvTotalFrom
        {
            get
            {
                return (Entity == null) ? default(System.Nullable<decimal>) : Entity.InvTotalFrom;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvTotalFrom, value))
                    {
                        Entity.InvTotalFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvTotalFrom);
                }
            }
        }

        /// <summary>
        /// This bound is stored independently of InvTotalFrom. No ordering between the two is
        /// applied here.
        /// </summary>
        public System.Nullable<decimal> InvTotalTo
        {
            get
            {
                return (Entity == null) ? default(System.Nullable<decimal>) : Entity.InvTotalTo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvTotalTo, value))
                    {
                        Entity.InvTotalTo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvTotalTo);
                }
            }
        }

        public System.Nullable<System.DateTime> InvoiceFromDate
        {
            get
            {
                return (Entity == null) ? default(System.Nullable<System.DateTime>) : Entity.InvoiceFromDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceFromDate, value))
                    {
                        Entity.InvoiceFromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvoiceFromDate);
                }
            }
        }

        public System.Nullable<System.DateTime> InvoiceToDate
        {
            get
            {
                return (Entity == null) ? default(System.Nullable<System.DateTime>) : Entity.InvoiceToDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceToDate, value))
                    {
                        Entity.InvoiceToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvoiceToDate);
                }
            }
        }

        public System.Nullable<System.DateTime> InvPayDueDate
        {
            get
            {
                return (Entity == null) ? default(System.Nullable<System.DateTime>) : Entity.InvPayDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvPayDueDate, value))
                    {
                        Entity.InvPayDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InvPayDueDate);
                }
            }
        }

        public string CompanyId
        {
            get
            {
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
        /// Wraps a request supplied by the caller and starts dirty tracking straight away. The
        /// caller keeps its reference, so edits made here are visible through it.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel(EvraTo.DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context) : 
                this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, unlike the context-only overloads. Only the
        /// overload that creates its own request passes true.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel(EvraTo.DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : 
                base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a fresh request and starts dirty tracking straight away.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : 
                this(context, true)
        {
        }

        /// <summary>
        /// The new request is owned by this wrapper alone. No other reference to it exists when
        /// construction finishes.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : 
                base(new EvraTo.DataServices.Shared.Contracts.Accounts.PurchaseLedgerInvoiceSearchRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Sets no Entity here. While Entity is null, every getter returns its default and every
        /// setter is ignored.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequestViewModel()
        {
        }
    }
}
