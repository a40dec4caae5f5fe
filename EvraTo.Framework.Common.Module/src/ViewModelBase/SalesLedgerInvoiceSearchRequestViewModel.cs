/*
 * Wraps a sales ledger invoice search request so a view can bind to its filter fields and track
 * edits. Every property reads straight through to the wrapped Entity. On write, each property
 * stores the value on that entity, calls AddConditionalIsDirty only when the value really differs,
 * and then raises a change notification for that property. The class declares no fields of its
 * own, so the wrapped entity is the only state its accessors touch. Every accessor guards against
 * a null Entity: reads fall back to null, false or the enum default, and writes are dropped with
 * no notification.
 */
#region

using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SalesLedgerInvoiceSearchRequestViewModel: BaseEntityWrapper<SalesLedgerInvoiceSearchRequest>
    {
        /// <summary>
        /// Passes nothing to the base, so the accessors work with whatever Entity the base leaves
        /// by default; each of them copes with that being null.
        /// </summary>
        public SalesLedgerInvoiceSearchRequestViewModel()
        {
        }

        /// <summary>
        /// Hands the request and navigation context to the base two-argument overload, so the
        /// initial dirty-tracking behaviour is whatever that overload chooses.
        /// </summary>
        public SalesLedgerInvoiceSearchRequestViewModel(SalesLedgerInvoiceSearchRequest entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Forwards isStartMarkingDirty as the fourth base argument and always passes false as the
        /// third, so callers of this overload cannot vary that third setting.
        /// </summary>
        public SalesLedgerInvoiceSearchRequestViewModel(SalesLedgerInvoiceSearchRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Gets or Sets AccountCode
        /// </summary>
        public string AccountCode
        {
            // Returns null rather than throwing when no entity is wrapped, so a binding on an
            // empty wrapper shows a blank field instead of failing.
            get
            {
                return Entity != null ? Entity.AccountCode : null;
            }
            // With no entity the write is ignored completely and not even a notification is
            // raised, so the view keeps showing the old text. Every other setter in this class
            // follows the same guard, compare, store, mark and notify sequence.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning "ABC" over "ABC" skips
                    // the store and the dirty call, while assigning "" over null counts as a
                    // change and marks the request dirty.
                    if (!object.Equals(Entity.AccountCode, value))
                    {
					    Entity.AccountCode = value;
					    // The dirty call comes only after a real change, and it runs after the
					    // entity already holds the new value.
					    this.AddConditionalIsDirty();
                    }
                    // This sits outside the equality check, so bound controls are told to re-read
                    // even when the assigned value matched the stored one. Handlers that read
                    // AccountCode at this point already see the new value.
                    RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }
        /// <summary>
        /// Gets or Sets AccountingCompanyId
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : null;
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
                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Gets or Sets AsAtDate
        /// </summary>
        public DateTime? AsAtDate
        {
            get
            {
                return Entity != null ? Entity.AsAtDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates are boxed and compared by value, so two nulls count as equal.
                    // DateTime equality looks only at ticks, so a value that differs from the
                    // stored one only in its Kind is treated as unchanged and is not stored.
                    if (!object.Equals(Entity.AsAtDate, value))
                    {
					    Entity.AsAtDate = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AsAtDate);
                }
            }
        }
        /// <summary>
        /// Gets or Sets FromEffectiveDate
        /// </summary>
        public DateTime? FromEffectiveDate
        {
            get
            {
                return Entity != null ? Entity.FromEffectiveDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Nothing ties FromEffectiveDate to ToEffectiveDate here, so a From date later
                    // than the To date is stored exactly as given.
                    if (!object.Equals(Entity.FromEffectiveDate, value))
                    {
					    Entity.FromEffectiveDate = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromEffectiveDate);
                }
            }
        }
        /// <summary>
        /// Sets StatusCategory
        /// </summary>
        public SalesInvoiceStatusViewCategory StatusCategory
        {
            // Without an entity this yields default(SalesInvoiceStatusViewCategory), the enum's
            // zero value. That value can read like a real selection rather than an absent request.
            get { return Entity != null ? Entity.StatusCategory : default(SalesInvoiceStatusViewCategory); }
            set
            {
                if (Entity != null)
                {
                    // Both enum values are boxed as the same enum type and compared by value, so
                    // picking the category that is already stored only re-raises the notification.
                    if (!object.Equals(Entity.StatusCategory, value))
                    {
					    Entity.StatusCategory = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusCategory);
                }
            }
        }
        /// <summary>
        /// Gets or Sets ToEffectiveDate
        /// </summary>
        public DateTime? ToEffectiveDate
        {
            get
            {
                return Entity != null ? Entity.ToEffectiveDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Each end of the effective-date range is stored on its own. A cleared
                    // ToEffectiveDate becomes null on the entity, and no other property is
                    // adjusted to match.
                    if (!object.Equals(Entity.ToEffectiveDate, value))
                    {
					    Entity.ToEffectiveDate = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToEffectiveDate);
                }
            }
        }
        /// <summary>
        /// Gets or Sets ReceiptBankAccount
        /// </summary>
        public string ReceiptBankAccount
        {
            get
            {
                return Entity != null ? Entity.ReceiptBankAccount : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceiptBankAccount, value))
                    {
					    Entity.ReceiptBankAccount = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReceiptBankAccount);
                }
            }
        }
        /// <summary>
        /// Gets or Sets ReceiptCurrencyId
        /// </summary>
        public string ReceiptCurrencyId
        {
            get
            {
                return Entity != null ? Entity.ReceiptCurrencyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceiptCurrencyId, value))
                    {
					    Entity.ReceiptCurrencyId = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReceiptCurrencyId);
                }
            }
        }
        /// <summary>
        /// Gets or Sets GroupByManagementOffice
        /// </summary>
        public bool GroupByManagementOffice
        {
            get
            {
                // False is returned both when no entity exists and when the entity holds false, so
                // this property cannot tell those two cases apart.
                return Entity != null ? Entity.GroupByManagementOffice : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed booleans compare by value, so toggling a checkbox back to its stored
                    // state makes no entity write and no dirty call, though the notification still
                    // fires.
                    if (!object.Equals(Entity.GroupByManagementOffice, value))
                    {
					    Entity.GroupByManagementOffice = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupByManagementOffice);
                }
            }
        }
        /// <summary>
        /// Gets or Sets StatementGroupId
        /// </summary>
        public string StatementGroupId
        {
            get
            {
                return Entity != null ? Entity.StatementGroupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings are not trimmed before comparison: "G1 " and "G1" differ, so the
                    // padded text is stored and counted as an edit.
                    if (!object.Equals(Entity.StatementGroupId, value))
                    {
					    Entity.StatementGroupId = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatementGroupId);
                }
            }
        }
        /// <summary>
        /// Gets or Sets CustomerId
        /// </summary>
        public string CustomerId
        {
            get
            {
                return Entity != null ? Entity.CustomerId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerId, value))
                    {
					    Entity.CustomerId = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustomerId);
                }
            }
        }
        /// <summary>
        /// Gets or Sets FetchOnlyInvoices
        /// </summary>
        public bool FetchOnlyInvoices
        {
            get
            {
                // Like the other flags, this reads false with no entity, so a request wrapper
                // without an entity looks the same as one with the option switched off.
                return Entity != null ? Entity.FetchOnlyInvoices : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FetchOnlyInvoices, value))
                    {
					    Entity.FetchOnlyInvoices = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FetchOnlyInvoices);
                }
            }
        }
        /// <summary>
        /// Gets or Sets CurrencyId
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return Entity != null ? Entity.CurrencyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Comparison is exact, so each identifier is stored and compared as typed,
                    // with no normalisation of case or spacing before it reaches the entity.
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
					    Entity.CurrencyId = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }
        /// <summary>
        /// Gets or Sets FetchDescription
        /// </summary>
        public bool FetchDescription
        {
            get
            {
                return Entity != null ? Entity.FetchDescription : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FetchDescription, value))
                    {
					    Entity.FetchDescription = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FetchDescription);
                }
            }
        }
        /// <summary>
        /// Gets or Sets FetchManagementOffice
        /// </summary>
        public bool FetchManagementOffice
        {
            get
            {
                return Entity != null ? Entity.FetchManagementOffice : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FetchManagementOffice, value))
                    {
					    Entity.FetchManagementOffice = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FetchManagementOffice);
                }
            }
        }
        /// <summary>
        /// Gets or Sets FetchOwner
        /// </summary>
        public bool FetchOwner
        {
            get
            {
                return Entity != null ? Entity.FetchOwner : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FetchOwner, value))
                    {
					    Entity.FetchOwner = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FetchOwner);
                }
            }
        }
        /// <summary>
        /// Gets or Sets IsFetchAccount
        /// </summary>
        public bool IsFetchAccount
        {
            get
            {
                return Entity != null ? Entity.IsFetchAccount : false;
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
                    RaisePropertyChanged(() => this.IsFetchAccount);
                }
            }
        }
        /// <summary>
        /// Gets or Sets FunctionalCurrency
        /// </summary>
        public string FunctionalCurrency
        {
            get
            {
                return Entity != null ? Entity.FunctionalCurrency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FunctionalCurrency, value))
                    {
					    Entity.FunctionalCurrency = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FunctionalCurrency);
                }
            }
        }
        /// <summary>
        /// Gets or Sets CoyIsTravelType
        /// </summary>
        public bool CoyIsTravelType
        {
            get
            {
                return Entity != null ? Entity.CoyIsTravelType : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyIsTravelType, value))
                    {
					    Entity.CoyIsTravelType = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyIsTravelType);
                }
            }
        }
        /// <summary>
        /// Gets or Sets InvoiceNumber
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                return Entity != null ? Entity.InvoiceNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing "inv1" to
                    // "INV1" counts as an edit and marks the request dirty.
                    if (!object.Equals(Entity.InvoiceNumber, value))
                    {
					    Entity.InvoiceNumber = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceNumber);
                }
            }
        }
        /// <summary>
        /// Gets or Sets InvoiceCurrency
        /// </summary>
        public string InvoiceCurrency
        {
            get
            {
                return Entity != null ? Entity.InvoiceCurrency : null;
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
                    RaisePropertyChanged(() => this.InvoiceCurrency);
                }
            }
        }
        /// <summary>
        /// Gets or Sets InvTotalFrom
        /// </summary>
        public decimal? InvTotalFrom
        {
            get
            {
                return Entity != null ? Entity.InvTotalFrom : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so assigning 10.00m over a stored 10.0m is
                    // treated as equal. The entity keeps 10.0m and nothing is marked dirty,
                    // although the notification is still raised.
                    if (!object.Equals(Entity.InvTotalFrom, value))
                    {
					    Entity.InvTotalFrom = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvTotalFrom);
                }
            }
        }
        /// <summary>
        /// Gets or Sets InvTotalTo
        /// </summary>
        public decimal? InvTotalTo
        {
            get
            {
                return Entity != null ? Entity.InvTotalTo : null;
            }
            set
            {
                if (Entity != null)
                {
                    // No check keeps InvTotalTo at or above InvTotalFrom, so a To of 5 with a From
                    // of 50 is stored unchanged. Assigning null over null is equal, so clearing an
                    // already-empty bound changes nothing.
                    if (!object.Equals(Entity.InvTotalTo, value))
                    {
					    Entity.InvTotalTo = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvTotalTo);
                }
            }
        }
        /// <summary>
        /// Gets or Sets FetchEffectiveClient
        /// </summary>
        public bool FetchEffectiveClient
        {
            get
            {
                return Entity != null ? Entity.FetchEffectiveClient : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FetchEffectiveClient, value))
                    {
					    Entity.FetchEffectiveClient = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FetchEffectiveClient);
                }
            }
        }
        /// <summary>
        /// Gets or Sets IsOnlyForReport
        /// </summary>
        public bool IsOnlyForReport
        {
            get
            {
                // As with every getter, a read with no entity never throws, so this can be bound
                // before a request has been supplied.
                return Entity != null ? Entity.IsOnlyForReport : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnlyForReport, value))
                    {
					    Entity.IsOnlyForReport = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOnlyForReport);
                }
            }
        }
        /// <summary>
        /// Gets or Sets InhApType
        /// </summary>
        public string InhApType
        {
            get
            {
                return Entity != null ? Entity.InhApType : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Null and empty differ here too, so clearing the text to "" after it was null
                    // stores "" and marks the request dirty.
                    if (!object.Equals(Entity.InhApType, value))
                    {
					    Entity.InhApType = value;
					    this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InhApType);
                }
            }
        }
        /// <summary>
        /// Gets or Sets IsAsAtDateAmount
        /// </summary>
        public bool? IsAsAtDateAmount
        {
            // Unlike the plain bool properties, this one is nullable, so a read with no entity
            // gives null rather than false. An entity holding true or false still reads
            // distinctly, but an entity holding null looks the same as a missing entity.
            get
            {
                return Entity != null ? Entity.IsAsAtDateAmount : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed null compares equal to null, so clearing a value that is already
                    // cleared does not mark the request dirty. Setting true over null, or false
                    // over null, does count as a change.
                    if (!object.Equals(Entity.IsAsAtDateAmount, value))
                    {
					    Entity.IsAsAtDateAmount = value;
					    this.AddConditionalIsDirty();
                    }
                    // Raised after the store and the dirty call, matching the order used by every
                    // other setter in this class, so listeners always see the entity already
                    // updated.
                    RaisePropertyChanged(() => this.IsAsAtDateAmount);
                }
            }
        }
    }
}
