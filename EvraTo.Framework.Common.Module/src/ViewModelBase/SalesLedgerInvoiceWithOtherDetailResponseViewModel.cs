/*
 * Wraps a SalesLedgerInvoiceWithOtherDetailResponse entity and exposes each of its fields as a
 * property that reads from and writes straight through to the Entity held by BaseEntityWrapper.
 * Every property follows one pattern. The getter returns the entity's field, or the type's default
 * when there is no entity. The setter does nothing without an entity; otherwise it stores the
 * value only when object.Equals reports a difference, calls AddConditionalIsDirty for that change,
 * and then raises PropertyChanged. No property reads or updates another, so related fields stay
 * consistent only if callers assign each one.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no fields of its own. Every property below reads and writes this.Entity, so this
    /// wrapper's state is whatever that entity holds.
    /// </summary>
    public class SalesLedgerInvoiceWithOtherDetailResponseViewModel : BaseEntityWrapper<SalesLedgerInvoiceWithOtherDetailResponse>
    {
        /// <summary>
        /// Leaves setup to the base class's parameterless constructor. While Entity is null, every
        /// getter returns its default and every setter is ignored.
        /// </summary>
        public SalesLedgerInvoiceWithOtherDetailResponseViewModel()
        {
        }

        /// <summary>
        /// Passes the entity and navigation context to the base class, which is where Entity comes
        /// from for every property below. If Entity ends up null, the properties fall back to the
        /// same defaults-only, writes-ignored behaviour.
        /// </summary>
        public SalesLedgerInvoiceWithOtherDetailResponseViewModel(SalesLedgerInvoiceWithOtherDetailResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Shape shared by every property. Adding one means copying it and pointing all four
        /// references at the same member: the getter field, the comparison, the assignment and the
        /// lambda. A lambda left pointing at a neighbour would announce the wrong property name.
        /// </summary>
        public string MaxAccountNumber
        {
            // With no entity the getter returns null rather than throwing, so reads made before an
            // entity is supplied get null.
            get => this.Entity != null ? this.Entity.MaxAccountNumber : default(string);
            set
            {
                // Writes with no entity are dropped entirely. The value is not kept anywhere,
                // nothing is marked dirty and no PropertyChanged is raised, so a later read still
                // returns the default.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal, then uses string equality, which is
                    // ordinal and case-sensitive. Replacing "ab1" with "AB1" counts as a change,
                    // and so does replacing null with an empty string.
                    if (!object.Equals(this.Entity.MaxAccountNumber, value))
                    {
                        this.Entity.MaxAccountNumber = value;
                        // Dirty marking runs only on a real change, and only after the entity
                        // already holds the new value, so the entity seen during
                        // AddConditionalIsDirty is the updated one.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal and nothing was stored, so listeners
                    // get an event on every assignment while an entity exists; only the dirty step
                    // is skipped. The name comes from the lambda, so it follows a rename of the
                    // property.
                    this.RaisePropertyChanged(() => this.MaxAccountNumber);
                }
            }
        }
        
        /// <summary>
        /// Non-nullable, unlike NoOfInvoices further down, so zero is the only "empty" value this
        /// property can hold.
        /// </summary>
        public int DetailsCount
        {
            // Returns 0 both when there is no entity and when the entity holds zero. Callers
            // cannot tell those two cases apart from this property alone.
            get => this.Entity != null ? this.Entity.DetailsCount : default(int);
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed and compared by value. Setting 3 over 3 stores nothing
                    // and marks nothing dirty; setting 3 over 4 stores 3 and marks dirty.
                    if (!object.Equals(this.Entity.DetailsCount, value))
                    {
                        this.Entity.DetailsCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DetailsCount);
                }
            }
        }
        
        /// <summary>
        /// Compared and stored as plain text with no trimming or format check, so " 12" and "12"
        /// are different values here.
        /// </summary>
        public string InvoiceHeaderId
        {
            get => this.Entity != null ? this.Entity.InvoiceHeaderId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceHeaderId, value))
                    {
                        this.Entity.InvoiceHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceHeaderId);
                }
            }
        }
        
        /// <summary>
        /// Independent of DocumentEttId at the end of the class; assigning one never changes the
        /// other.
        /// </summary>
        public string DocumentId
        {
            get => this.Entity != null ? this.Entity.DocumentId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentId, value))
                    {
                        this.Entity.DocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DocumentId);
                }
            }
        }
        
        /// <summary>
        /// Stored exactly as given. Nothing here groups, sorts or validates by this value.
        /// </summary>
        public string StatementGroup
        {
            get => this.Entity != null ? this.Entity.StatementGroup : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatementGroup, value))
                    {
                        this.Entity.StatementGroup = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatementGroup);
                }
            }
        }
        
        /// <summary>
        /// ManagementOffice and Owner are plain text fields with the shared behaviour. Neither
        /// setter consults or alters any other property.
        /// </summary>
        public string ManagementOffice
        {
            get => this.Entity != null ? this.Entity.ManagementOffice : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ManagementOffice, value))
                    {
                        this.Entity.ManagementOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ManagementOffice);
                }
            }
        }
        
        public string Owner
        {
            get => this.Entity != null ? this.Entity.Owner : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Owner, value))
                    {
                        this.Entity.Owner = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Owner);
                }
            }
        }
        
        /// <summary>
        /// Kept separately from AccountingCompanyId further down. Neither setter copies its value
        /// into the other.
        /// </summary>
        public string CustomerAccountingCompanyId
        {
            get => this.Entity != null ? this.Entity.CustomerAccountingCompanyId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerAccountingCompanyId, value))
                    {
                        this.Entity.CustomerAccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerAccountingCompanyId);
                }
            }
        }
        
        /// <summary>
        /// Nothing ties CustomerId to Customer or CustomerType. Assigning a new id leaves the name
        /// and type as they were, so a caller switching customers must set each of them.
        /// </summary>
        public string CustomerId
        {
            get => this.Entity != null ? this.Entity.CustomerId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerId, value))
                    {
                        this.Entity.CustomerId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerId);
                }
            }
        }
        
        public string Customer
        {
            get => this.Entity != null ? this.Entity.Customer : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Customer, value))
                    {
                        this.Entity.Customer = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Customer);
                }
            }
        }

        /// <summary>
        /// Free text with no check against a fixed set of types; any string, including null, is
        /// stored.
        /// </summary>
        public string CustomerType
        {
            get => this.Entity != null ? this.Entity.CustomerType : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerType, value))
                    {
                        this.Entity.CustomerType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerType);
                }
            }
        }
        
        /// <summary>
        /// Kept apart from InvoiceOrderNumber and VoucherNumber; setting this one updates only its
        /// own entity field.
        /// </summary>
        public string InvoiceNumber
        {
            get => this.Entity != null ? this.Entity.InvoiceNumber : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceNumber);
                }
            }
        }
        
        /// <summary>
        /// Any length of text is accepted. No limit is enforced before the value reaches the
        /// entity.
        /// </summary>
        public string Description
        {
            get => this.Entity != null ? this.Entity.Description : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }
        
        /// <summary>
        /// Stored exactly as given. Nothing here checks it against BankCurrency or converts any
        /// amount when it changes.
        /// </summary>
        public string CurrencyID
        {
            get => this.Entity != null ? this.Entity.CurrencyID : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyID, value))
                    {
                        this.Entity.CurrencyID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurrencyID);
                }
            }
        }
        
        /// <summary>
        /// Nullable, so no entity and an entity with no amount both read as null, never as zero.
        /// </summary>
        public Nullable<decimal> InvoiceAmount
        {
            // new Nullable<decimal>() is the null value, not 0m. Lifted arithmetic on it, such as
            // adding it to another amount, yields null rather than a number.
            get => this.Entity != null ? this.Entity.InvoiceAmount : new Nullable<decimal>();
            set
            {
                if (this.Entity != null)
                {
                    // For nullable decimals, null equals null and null differs from 0. Present
                    // values compare numerically, ignoring scale: 100.0 and 100.00 are equal, so
                    // assigning 100.00 over 100.0 leaves 100.0 in the entity and marks nothing
                    // dirty.
                    if (!object.Equals(this.Entity.InvoiceAmount, value))
                    {
                        this.Entity.InvoiceAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceAmount);
                }
            }
        }
        
        /// <summary>
        /// Set on its own. The view model does no conversion from InvoiceAmount and CurrencyID, so
        /// both amounts must be assigned by the caller.
        /// </summary>
        public Nullable<decimal> FunctionalAmount
        {
            get => this.Entity != null ? this.Entity.FunctionalAmount : new Nullable<decimal>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FunctionalAmount, value))
                    {
                        this.Entity.FunctionalAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FunctionalAmount);
                }
            }
        }
        
        /// <summary>
        /// No derivation links the amounts. Setting ReceivedAmount to 40 on an invoice of 100
        /// leaves OutstandingAmount at whatever it held rather than 60, so callers that need them
        /// consistent must assign both.
        /// </summary>
        public Nullable<decimal> ReceivedAmount
        {
            get => this.Entity != null ? this.Entity.ReceivedAmount : new Nullable<decimal>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReceivedAmount, value))
                    {
                        this.Entity.ReceivedAmount = value;
                        // Marked dirty only after the store, like every setter here; an equal
                        // amount such as 40.00 over 40 skips both the store and the dirty call.
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReceivedAmount);
                }
            }
        }
        
        /// <summary>
        /// Outstanding amount is its own stored field; nothing in this class recalculates it from
        /// InvoiceAmount, ReceivedAmount or PaidAmount.
        /// </summary>
        public Nullable<decimal> OutstandingAmount
        {
            get => this.Entity != null ? this.Entity.OutstandingAmount : new Nullable<decimal>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OutstandingAmount, value))
                    {
                        this.Entity.OutstandingAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OutstandingAmount);
                }
            }
        }
        
        /// <summary>
        /// No ordering is enforced among the dates. A DueDate earlier than InvoiceDate, or a
        /// PaidDate with no PaidAmount, is accepted unchanged.
        /// </summary>
        public Nullable<System.DateTime> InvoiceDate
        {
            get => this.Entity != null ? this.Entity.InvoiceDate : new Nullable<System.DateTime>();
            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare by ticks only and ignore Kind, so a Utc and a
                    // Local value with the same ticks count as equal and the entity keeps the old
                    // Kind. Midnight and noon of the same day differ in ticks and do count as a
                    // change.
                    if (!object.Equals(this.Entity.InvoiceDate, value))
                    {
                        this.Entity.InvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceDate);
                }
            }
        }
        
        public Nullable<System.DateTime> DueDate
        {
            get => this.Entity != null ? this.Entity.DueDate : new Nullable<System.DateTime>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }
        
        /// <summary>
        /// Set independently of PaidAmount and FuctionalPaidAmount. Clearing one to null leaves the
        /// others as they are.
        /// </summary>
        public Nullable<System.DateTime> PaidDate
        {
            get => this.Entity != null ? this.Entity.PaidDate : new Nullable<System.DateTime>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PaidDate, value))
                    {
                        this.Entity.PaidDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaidDate);
                }
            }
        }
        
        /// <summary>
        /// Text, not a number, so "007" and "7" are distinct values and any leading zeros stay as
        /// given.
        /// </summary>
        public string PayRunNo
        {
            get => this.Entity != null ? this.Entity.PayRunNo : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayRunNo, value))
                    {
                        this.Entity.PayRunNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayRunNo);
                }
            }
        }
        
        /// <summary>
        /// Falls back to null with no entity, like the other dates. The getter never substitutes a
        /// current or computed date.
        /// </summary>
        public Nullable<System.DateTime> PostDate
        {
            get => this.Entity != null ? this.Entity.PostDate : new Nullable<System.DateTime>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PostDate, value))
                    {
                        this.Entity.PostDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PostDate);
                }
            }
        }
        
        public string VoucherNumber
        {
            get => this.Entity != null ? this.Entity.VoucherNumber : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }
        
        /// <summary>
        /// Status and StatusCode are separate fields with no mapping between them. Setting
        /// StatusCode to 2 leaves Status as it was.
        /// </summary>
        public string Status
        {
            get => this.Entity != null ? this.Entity.Status : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }
        
        public Nullable<int> StatusCode
        {
            get => this.Entity != null ? this.Entity.StatusCode : new Nullable<int>();
            set
            {
                if (this.Entity != null)
                {
                    // Nullable, so null and 0 differ. Assigning 0 over null is a change that
                    // stores 0 and marks dirty.
                    if (!object.Equals(this.Entity.StatusCode, value))
                    {
                        this.Entity.StatusCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusCode);
                }
            }
        }
        
        public string CustomerVoucherNumber
        {
            get => this.Entity != null ? this.Entity.CustomerVoucherNumber : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerVoucherNumber, value))
                    {
                        this.Entity.CustomerVoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerVoucherNumber);
                }
            }
        }
        
        /// <summary>
        /// CustomerStatus and CustomerStatusCode form a second, independent pair. Neither of their
        /// setters reads or updates the other, nor the invoice-level Status fields.
        /// </summary>
        public string CustomerStatus
        {
            get => this.Entity != null ? this.Entity.CustomerStatus : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerStatus, value))
                    {
                        this.Entity.CustomerStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerStatus);
                }
            }
        }
        
        public Nullable<int> CustomerStatusCode
        {
            get => this.Entity != null ? this.Entity.CustomerStatusCode : new Nullable<int>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerStatusCode, value))
                    {
                        this.Entity.CustomerStatusCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerStatusCode);
                }
            }
        }
        
        public string PayNoteNo
        {
            get => this.Entity != null ? this.Entity.PayNoteNo : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayNoteNo, value))
                    {
                        this.Entity.PayNoteNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayNoteNo);
                }
            }
        }
        
        /// <summary>
        /// BankCurrency, InvoicePayType, InvoicePayMethod and BankAccount are each stored as given.
        /// None of their setters validates, clears or derives any other payment field.
        /// </summary>
        public string BankCurrency
        {
            get => this.Entity != null ? this.Entity.BankCurrency : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankCurrency, value))
                    {
                        this.Entity.BankCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankCurrency);
                }
            }
        }
        
        public string InvoicePayType
        {
            get => this.Entity != null ? this.Entity.InvoicePayType : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoicePayType, value))
                    {
                        this.Entity.InvoicePayType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoicePayType);
                }
            }
        }
        
        public string InvoicePayMethod
        {
            get => this.Entity != null ? this.Entity.InvoicePayMethod : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoicePayMethod, value))
                    {
                        this.Entity.InvoicePayMethod = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoicePayMethod);
                }
            }
        }
        
        public string BankAccount
        {
            get => this.Entity != null ? this.Entity.BankAccount : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankAccount, value))
                    {
                        this.Entity.BankAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankAccount);
                }
            }
        }
        
        /// <summary>
        /// Nullable, unlike DetailsCount: null means no value and 0 is an explicit zero. Assigning
        /// one over the other counts as a change.
        /// </summary>
        public Nullable<int> NoOfInvoices
        {
            get => this.Entity != null ? this.Entity.NoOfInvoices : new Nullable<int>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfInvoices, value))
                    {
                        this.Entity.NoOfInvoices = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NoOfInvoices);
                }
            }
        }
        
        public string InvoiceOrderNumber
        {
            get => this.Entity != null ? this.Entity.InvoiceOrderNumber : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceOrderNumber, value))
                    {
                        this.Entity.InvoiceOrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceOrderNumber);
                }
            }
        }
        
        /// <summary>
        /// Separate from CustomerAccountingCompanyId. Comparison is case-sensitive, so a change
        /// only in letter case still marks dirty.
        /// </summary>
        public string AccountingCompanyId
        {
            get => this.Entity != null ? this.Entity.AccountingCompanyId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }
        
        /// <summary>
        /// Plain text with no fixed list of allowed values enforced here.
        /// </summary>
        public string JournalType
        {
            get => this.Entity != null ? this.Entity.JournalType : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JournalType, value))
                    {
                        this.Entity.JournalType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.JournalType);
                }
            }
        }
        
        /// <summary>
        /// Held separately from InvoiceHeaderId. The two may differ or match, and this class never
        /// copies one into the other.
        /// </summary>
        public string CustomerInvoiceHeaderId
        {
            get => this.Entity != null ? this.Entity.CustomerInvoiceHeaderId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerInvoiceHeaderId, value))
                    {
                        this.Entity.CustomerInvoiceHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerInvoiceHeaderId);
                }
            }
        }
        
        /// <summary>
        /// Functional outstanding amount is its own stored field. Nothing here derives it from
        /// FuctionalPaidAmount or FunctionalAmount; for example, paying 30 of a functional 100 does
        /// not set this to 70.
        /// </summary>
        public Nullable<decimal> FuctionalOutstandingAmount
        {
            get => this.Entity != null ? this.Entity.FuctionalOutstandingAmount : new Nullable<decimal>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FuctionalOutstandingAmount, value))
                    {
                        this.Entity.FuctionalOutstandingAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FuctionalOutstandingAmount);
                }
            }
        }
        
        /// <summary>
        /// Kept apart from ReceivedAmount. Both can be set to different values, and neither setter
        /// adjusts the other.
        /// </summary>
        public Nullable<decimal> PaidAmount
        {
            get => this.Entity != null ? this.Entity.PaidAmount : new Nullable<decimal>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PaidAmount, value))
                    {
                        this.Entity.PaidAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaidAmount);
                }
            }
        }
        
        /// <summary>
        /// Like the other nullable decimals, null reads as null rather than zero, and values
        /// differing only in scale are treated as unchanged.
        /// </summary>
        public Nullable<decimal> FuctionalPaidAmount
        {
            get => this.Entity != null ? this.Entity.FuctionalPaidAmount : new Nullable<decimal>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FuctionalPaidAmount, value))
                    {
                        this.Entity.FuctionalPaidAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FuctionalPaidAmount);
                }
            }
        }
        
        /// <summary>
        /// Free text stored as given, independent of Customer and CustomerId.
        /// </summary>
        public string CustomerEffectiveClient
        {
            get => this.Entity != null ? this.Entity.CustomerEffectiveClient : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerEffectiveClient, value))
                    {
                        this.Entity.CustomerEffectiveClient = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerEffectiveClient);
                }
            }
        }
        
        /// <summary>
        /// Address parts are stored separately and never combined or reformatted here. Changing
        /// CustomerTown, for instance, raises only CustomerTown's notification.
        /// </summary>
        public string CustomerAddress
        {
            get => this.Entity != null ? this.Entity.CustomerAddress : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerAddress, value))
                    {
                        this.Entity.CustomerAddress = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerAddress);
                }
            }
        }
        
        public string CustomerTown
        {
            get => this.Entity != null ? this.Entity.CustomerTown : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerTown, value))
                    {
                        this.Entity.CustomerTown = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerTown);
                }
            }
        }
        
        public string CustomerState
        {
            get => this.Entity != null ? this.Entity.CustomerState : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerState, value))
                    {
                        this.Entity.CustomerState = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerState);
                }
            }
        }
        
        public string CustomerPostcode
        {
            get => this.Entity != null ? this.Entity.CustomerPostcode : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerPostcode, value))
                    {
                        this.Entity.CustomerPostcode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerPostcode);
                }
            }
        }
        
        public string CustomerCountry
        {
            get => this.Entity != null ? this.Entity.CustomerCountry : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerCountry, value))
                    {
                        this.Entity.CustomerCountry = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerCountry);
                }
            }
        }
        
        /// <summary>
        /// Stored as text, so any format or spacing is preserved exactly as assigned.
        /// </summary>
        public string CustomerVatTax
        {
            get => this.Entity != null ? this.Entity.CustomerVatTax : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerVatTax, value))
                    {
                        this.Entity.CustomerVatTax = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerVatTax);
                }
            }
        }
        
        /// <summary>
        /// Plain text with the shared behaviour; no link to any other customer field.
        /// </summary>
        public string CustomerAuxiliarycode
        {
            get => this.Entity != null ? this.Entity.CustomerAuxiliarycode : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerAuxiliarycode, value))
                    {
                        this.Entity.CustomerAuxiliarycode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CustomerAuxiliarycode);
                }
            }
        }
        
        /// <summary>
        /// DateTime here is the same System.DateTime as the other dates. The ticks-only comparison
        /// applies, so a change of Kind alone is not stored.
        /// </summary>
        public Nullable<DateTime> InvoicePromisedDate
        {
            get => this.Entity != null ? this.Entity.InvoicePromisedDate : new Nullable<DateTime>();
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoicePromisedDate, value))
                    {
                        this.Entity.InvoicePromisedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoicePromisedDate);
                }
            }
        }
        
        /// <summary>
        /// With no entity this reads false, the same as an entity that has no memo.
        /// </summary>
        public bool MemoExists
        {
            get => this.Entity != null ? this.Entity.MemoExists : default(bool);
            set
            {
                if (this.Entity != null)
                {
                    // Booleans compare by value. Assigning true over true only raises the event
                    // and marks nothing dirty.
                    if (!object.Equals(this.Entity.MemoExists, value))
                    {
                        this.Entity.MemoExists = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MemoExists);
                }
            }
        }
        
        /// <summary>
        /// BusinessStream and VesselType are free text with no allowed-value check, and each is
        /// stored independently.
        /// </summary>
        public string BusinessStream
        {
            get => this.Entity != null ? this.Entity.BusinessStream : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BusinessStream, value))
                    {
                        this.Entity.BusinessStream = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BusinessStream);
                }
            }
        }
        
        public string VesselType
        {
            get => this.Entity != null ? this.Entity.VesselType : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselType);
                }
            }
        }
        
        /// <summary>
        /// The three reference fields are independent slots. Writing Ref2 does not shift or clear
        /// Ref1 or Ref3.
        /// </summary>
        public string Ref1
        {
            get => this.Entity != null ? this.Entity.Ref1 : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Ref1, value))
                    {
                        this.Entity.Ref1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Ref1);
                }
            }
        }
        
        public string Ref2
        {
            get => this.Entity != null ? this.Entity.Ref2 : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Ref2, value))
                    {
                        this.Entity.Ref2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Ref2);
                }
            }
        }
        
        public string Ref3
        {
            get => this.Entity != null ? this.Entity.Ref3 : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Ref3, value))
                    {
                        this.Entity.Ref3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Ref3);
                }
            }
        }
        
        /// <summary>
        /// Stored as given, with no link to AccountingCompanyId or any other grouping field.
        /// </summary>
        public string CostCenter
        {
            get => this.Entity != null ? this.Entity.CostCenter : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CostCenter, value))
                    {
                        this.Entity.CostCenter = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CostCenter);
                }
            }
        }
        
        /// <summary>
        /// Separate from DocumentId. Each setter compares only its own field, so assigning the same
        /// text to both marks dirty once for each property that actually changed.
        /// </summary>
        public string DocumentEttId
        {
            get => this.Entity != null ? this.Entity.DocumentEttId : default(string);
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentEttId, value))
                    {
                        this.Entity.DocumentEttId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The last notification in the class. As with every property, it fires after
                    // the entity update and dirty step, so a listener reading DocumentEttId sees
                    // the new value.
                    this.RaisePropertyChanged(() => this.DocumentEttId);
                }
            }
        }

    }
}
