/*
 * Wraps one payment run detail record so a view can bind to it and edit it. Each public property,
 * except the discount flag, reads through to the wrapped Entity and writes back to it. Reads give
 * null or the type's default when there is no entity, and writes then do nothing. A write that
 * changes the stored value calls AddConditionalIsDirty, and each write made while an entity exists
 * raises a change notice for that property. The constructor supplies a new empty record and then
 * runs OnInitialised, which sets the discount flag from DiscountAmount once, while
 * IsProformaInvoice gives a read of the proforma flag that is never null.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PaymentRunDetailViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Accounts.PaymentRunDetail>
    {
        /// <summary>
        /// Set only by OnInitialised, from DiscountAmount at construction time; later changes to
        /// DiscountAmount do not update it.
        /// </summary>
        private bool _isApplicableForDiscount;
        /// <summary>
        /// Every property below follows the same pattern: reads return the type's default when
        /// there is no entity, writes are ignored when there is no entity, and a write only marks
        /// the record dirty when the value actually differs.
        /// </summary>
        public string PayRunNo
        {
            // The getter checks Entity before touching any member, so reading a view model that
            // has lost its record returns null instead of throwing, and the caller cannot tell
            // that case from a stored null.
            get
            {
                return Entity != null ? Entity.PayRunNo : null;
            }
            set
            {
                // Without an entity there is nowhere to keep the value, so the assignment is
                // dropped silently, and no dirty mark or change notice follows either.
                if (Entity != null)
                {
                    // Object.Equals compares by value here, so assigning an equal string or the
                    // same boxed number leaves the record clean; two nulls also count as equal.
                    if (!Equals(Entity.PayRunNo, value))
                    {
                        // The entity is written only when the value differs, so an equal string
                        // keeps the instance already held. String equality here is ordinal and
                        // case-sensitive, so changing "abc" to "ABC" is an edit, and so is
                        // changing null to an empty string.
                        Entity.PayRunNo = value;
                        // Dirty marking goes through AddConditionalIsDirty, so whether an edit
                        // counts depends on the isStartMarkingDirty flag passed to the
                        // constructor.
                        AddConditionalIsDirty();
                    }
                    // The change notice is raised even when the value is unchanged, so bound
                    // controls refresh on every assignment while the dirty state stays as it was.
                    RaisePropertyChanged(() => PayRunNo);
                }
            }
        }
        /// <summary>
        /// Same read-through and write pattern as PayRunNo. The lambda given to
        /// RaisePropertyChanged names the property itself rather than a string, so a rename done by
        /// refactoring keeps the notice name in step.
        /// </summary>
        public string PayeeName
        {
            get
            {
                return Entity != null ? Entity.PayeeName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayeeName, value))
                    {
                        Entity.PayeeName = value;
                        // Dirty marking runs before the notice is raised, so by the time handlers
                        // react to PayeeName the entity already holds the new value and
                        // AddConditionalIsDirty has returned.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayeeName);
                }
            }
        }
        /// <summary>
        /// PayeeId and PayeeName are stored separately and nothing in this class keeps them
        /// consistent. Setting one leaves the other as it was.
        /// </summary>
        public string PayeeId
        {
            get
            {
                return Entity != null ? Entity.PayeeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayeeId, value))
                    {
                        Entity.PayeeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayeeId);
                }
            }
        }
        public EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum PayeeType
        {
            get
            {
                // With no entity this yields the enum's zero value, which a caller cannot tell
                // apart from a real payee type stored as zero.
                return Entity != null ? Entity.PayeeType : default(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum);
            }
            set
            {
                if (Entity != null)
                {
                    // Both enum values are boxed and compared by type and underlying value, so
                    // assigning the member already stored does not mark the record dirty.
                    if (!Equals(Entity.PayeeType, value))
                    {
                        Entity.PayeeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayeeType);
                }
            }
        }
        /// <summary>
        /// Stored as free text. No check in this class limits which payment type strings are
        /// accepted, and an empty string is kept as a value distinct from null.
        /// </summary>
        public string PaymentType
        {
            get
            {
                return Entity != null ? Entity.PaymentType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaymentType, value))
                    {
                        Entity.PaymentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentType);
                }
            }
        }
        public string VoucherNumber
        {
            get
            {
                return Entity != null ? Entity.VoucherNumber : null;
            }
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
        /// InvoiceHeaderId and InvoiceNumber are independent strings here. Assigning one does not
        /// look up, clear or change the other, so a caller moving a line to another invoice has to
        /// set each one.
        /// </summary>
        public string InvoiceHeaderId
        {
            get
            {
                return Entity != null ? Entity.InvoiceHeaderId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }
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
                    if (!Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        public DateTime? InvoiceDate
        {
            get
            {
                // A missing entity and an unset date both read as null.
                return Entity != null ? Entity.InvoiceDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. Assigning a value
                    // with the same tick count but Utc instead of Local is therefore treated as
                    // unchanged, and the stored value keeps its original Kind.
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        /// <summary>
        /// No order against InvoiceDate is enforced. A paid date earlier than the invoice date, or
        /// a paid date with no invoice date at all, is accepted as given.
        /// </summary>
        public DateTime? InvoicePaidDate
        {
            get
            {
                return Entity != null ? Entity.InvoicePaidDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoicePaidDate, value))
                    {
                        Entity.InvoicePaidDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePaidDate);
                }
            }
        }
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
                    if (!Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCurrency);
                }
            }
        }
        public decimal? InvoiceAmount
        {
            get
            {
                // A missing entity and an unset amount both read as null, not zero.
                return Entity != null ? Entity.InvoiceAmount : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so writing 100.00 over a stored 100.0 counts
                    // as no change. The write is skipped, and the entity keeps 100.0 with its
                    // single decimal place.
                    if (!Equals(Entity.InvoiceAmount, value))
                    {
                        Entity.InvoiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceAmount);
                }
            }
        }
        /// <summary>
        /// Status and StatusCode are separate fields with no mapping between them in this class.
        /// Changing the text does not update the code, and changing the code does not update the
        /// text.
        /// </summary>
        public string Status
        {
            get
            {
                return Entity != null ? Entity.Status : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public int? StatusCode
        {
            get
            {
                // A missing entity and a record with no status code both read as null here, so
                // null alone does not show whether a record is loaded.
                return Entity != null ? Entity.StatusCode : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusCode, value))
                    {
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }
        /// <summary>
        /// The description and the account id are stored independently. Editing PaidFromAccountId
        /// leaves PaidFromAccountDesc showing whatever text it held before.
        /// </summary>
        public string PaidFromAccountDesc
        {
            get
            {
                return Entity != null ? Entity.PaidFromAccountDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaidFromAccountDesc, value))
                    {
                        Entity.PaidFromAccountDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaidFromAccountDesc);
                }
            }
        }
        public string PaidFromAccountId
        {
            get
            {
                return Entity != null ? Entity.PaidFromAccountId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaidFromAccountId, value))
                    {
                        Entity.PaidFromAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaidFromAccountId);
                }
            }
        }
        /// <summary>
        /// As with the paid-from account, the company id and company name are two unlinked strings.
        /// This class does not resolve one from the other.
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
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string AccountingCompanyName
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        /// <summary>
        /// DocumentId, RemittanceAdviceDocumentId and FinanceDocumentEttId are three separate
        /// stored strings. Setting any one of them has no effect on the others.
        /// </summary>
        public string DocumentId
        {
            get
            {
                return Entity != null ? Entity.DocumentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        public string PayNoteNum
        {
            get
            {
                return Entity != null ? Entity.PayNoteNum : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayNoteNum, value))
                    {
                        Entity.PayNoteNum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayNoteNum);
                }
            }
        }
        /// <summary>
        /// No conversion from InvoiceAmount takes place here. Both amounts are stored exactly as
        /// assigned, and the scale-blind decimal comparison described for InvoiceAmount applies to
        /// this amount too.
        /// </summary>
        public decimal? FunctionalAmount
        {
            get
            {
                return Entity != null ? Entity.FunctionalAmount : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalAmount);
                }
            }
        }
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
                    if (!Equals(Entity.FunctionalCurrency, value))
                    {
                        Entity.FunctionalCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FunctionalCurrency);
                }
            }
        }
        public string MatchingInvoiceId
        {
            get
            {
                return Entity != null ? Entity.MatchingInvoiceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MatchingInvoiceId, value))
                    {
                        Entity.MatchingInvoiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MatchingInvoiceId);
                }
            }
        }
        public string Order
        {
            get
            {
                return Entity != null ? Entity.Order : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Order is held as a string, so "10" and "010" are different values. Switching
                    // between them marks the record dirty even though they may read as the same
                    // number.
                    if (!Equals(Entity.Order, value))
                    {
                        Entity.Order = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Order);
                }
            }
        }
        public string JournalType
        {
            get
            {
                return Entity != null ? Entity.JournalType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        /// <summary>
        /// AccountNumberCount is a separate stored number. Changing AccountNumber does not recount
        /// or update it.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return Entity != null ? Entity.AccountNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountNumber, value))
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }
        public int AccountNumberCount
        {
            get
            {
                // This is a plain int, so with no entity it reads as 0, the same as an entity
                // whose count is zero.
                return Entity != null ? Entity.AccountNumberCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares them by value, so writing the same count
                    // does not mark the record dirty.
                    if (!Equals(Entity.AccountNumberCount, value))
                    {
                        Entity.AccountNumberCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumberCount);
                }
            }
        }
        public string EnteredBy
        {
            get
            {
                return Entity != null ? Entity.EnteredBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnteredBy, value))
                    {
                        Entity.EnteredBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnteredBy);
                }
            }
        }
        public DateTime? DatePosted
        {
            get
            {
                return Entity != null ? Entity.DatePosted : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // The same ticks-only comparison as for InvoiceDate applies here. A DatePosted
                    // with identical ticks but a different Kind is not written, and the stored
                    // Kind stays.
                    if (!Equals(Entity.DatePosted, value))
                    {
                        Entity.DatePosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatePosted);
                }
            }
        }
        public string InhOrigin
        {
            get
            {
                return Entity != null ? Entity.InhOrigin : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhOrigin, value))
                    {
                        Entity.InhOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhOrigin);
                }
            }
        }
        public string AstId
        {
            get
            {
                return Entity != null ? Entity.AstId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AstId, value))
                    {
                        Entity.AstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstId);
                }
            }
        }
        /// <summary>
        /// Like DocumentId, this is a plain string with no validation. Null and an empty string are
        /// distinct values, so switching between them counts as an edit.
        /// </summary>
        public string RemittanceAdviceDocumentId
        {
            get
            {
                return Entity != null ? Entity.RemittanceAdviceDocumentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemittanceAdviceDocumentId, value))
                    {
                        Entity.RemittanceAdviceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemittanceAdviceDocumentId);
                }
            }
        }
        /// <summary>
        /// A change here does not recompute the discount flag, which is fixed when the object is
        /// built.
        /// </summary>
        public decimal? DiscountAmount
        {
            get
            {
                return Entity != null ? Entity.DiscountAmount : default(decimal?);
            }
            // Editing the amount here leaves IsApplicableForDiscount as it was. That flag changes
            // only through its own setter, so a caller that wants them in step must set both.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DiscountAmount, value))
                    {
                        Entity.DiscountAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DiscountAmount);
                }
            }
        }
        public string EleSubPymtType
        {
            get
            {
                return Entity != null ? Entity.EleSubPymtType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EleSubPymtType, value))
                    {
                        Entity.EleSubPymtType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EleSubPymtType);
                }
            }
        }
        public string FinanceDocumentEttId
        {
            get
            {
                return Entity != null ? Entity.FinanceDocumentEttId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FinanceDocumentEttId, value))
                    {
                        Entity.FinanceDocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinanceDocumentEttId);
                }
            }
        }
        /// <summary>
        /// Writes go to the stored nullable value. Use IsProformaInvoice when a two-state answer is
        /// needed.
        /// </summary>
        public bool? IsProformaInv
        {
            get
            {
                // Returns the stored three-state value unchanged, so a binding to this property
                // can receive null, whether or not an entity exists.
                return Entity != null ? Entity.IsProformaInv : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    // Null, true and false are three distinct values, so changing null to false
                    // counts as an edit and marks the record dirty.
                    if (!Equals(Entity.IsProformaInv, value))
                    {
                        Entity.IsProformaInv = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProformaInv);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentRunDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public PaymentRunDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.DataServices.Shared.Contracts.Accounts.PaymentRunDetail(), context, true, isStartMarkingDirty, true)
        {
            // Must run after the base constructor so that Entity is already set when
            // DiscountAmount is read.
            OnInitialised();
        }

        /// <summary>
        /// Runs once from the constructor. At that point the wrapped entity is a freshly
        /// constructed PaymentRunDetail, so the flag reflects that entity's DiscountAmount, not any
        /// record assigned later.
        /// </summary>
        private void OnInitialised()
        {
            // Null counts as not applicable, and so do zero and negative amounts: 0 gives false,
            // 12.50 gives true, -5 gives false. The null check is kept explicit even though a
            // lifted comparison with null already yields false.
            _isApplicableForDiscount = DiscountAmount != null && DiscountAmount > 0;
            // Raised by hand because the backing field is written directly and no setter runs to
            // announce the change.
            RaisePropertyChanged(() => IsApplicableForDiscount);
        }
        /// <summary>
        /// Read-only view of IsProformaInv that folds both an unset value and a missing entity into
        /// false, so bindings never see null even though the type stays bool?. Setting
        /// IsProformaInv does not raise a change notice for this property.
        /// </summary>
        public bool? IsProformaInvoice
        {
            get
            {
                // The ?? binds tighter than ?:, so this reads as Entity.IsProformaInv ?? false
                // when an entity exists, and false otherwise.
                return Entity != null ? Entity.IsProformaInv ?? false : false;
            }

        }

        /// <summary>
        /// Backed by the private field rather than by the entity, so it can be read and set even
        /// when there is no entity. Nothing in this class copies it into the record.
        /// </summary>
        public bool IsApplicableForDiscount
        {
            get { return _isApplicableForDiscount; }
            // Unlike the entity-backed properties, this setter has no equality check and does not
            // call AddConditionalIsDirty. It stores the value and raises a change notice on every
            // assignment, including one that repeats the current value.
            set
            {
                _isApplicableForDiscount = value;
                RaisePropertyChanged(() => IsApplicableForDiscount);
            }
        }
    }
}
