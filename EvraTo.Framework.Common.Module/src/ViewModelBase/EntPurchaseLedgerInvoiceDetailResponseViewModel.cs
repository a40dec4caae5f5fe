/*
 * Wraps one purchase-ledger invoice response entity for data binding, exposing its fields as
 * properties that read through to the entity and write back to it. Each setter stores a changed
 * value on the entity, calls the base class's AddConditionalIsDirty, then raises a property-change
 * notice. The base class supplies Entity and the change machinery, and this class holds no state
 * of its own. A private helper turns the supplier type description back into an enum key by
 * comparing it with the descriptions of six enum members.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model over one purchase-ledger invoice response. Every property reads from and writes
    /// to the wrapped entity, so while Entity is null the getters give null, zero or false and the
    /// setters do nothing.
    /// </summary>
    public class EntPurchaseLedgerInvoiceDetailResponseViewModel : BaseEntityWrapper<EntPurchaseLedgerInvoiceDetailResponse>
    {
        /// <summary>
        /// Passes no entity or context to the base class. The properties below store and notify
        /// only once the base class's Entity is not null.
        /// </summary>
        public EntPurchaseLedgerInvoiceDetailResponseViewModel()
        {
        }

        /// <summary>
        /// Hands both arguments to the base class. The properties keep no copies, so edits made to
        /// the same entity object elsewhere show on the next read, but this class raises no notice
        /// for them.
        /// </summary>
        public EntPurchaseLedgerInvoiceDetailResponseViewModel(EntPurchaseLedgerInvoiceDetailResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Maps the supplier type shown on screen back to its enum key by comparing it with each
        /// enum description in turn. An exact string match is needed, so a description that differs
        /// in case or spacing finds no key.
        /// </summary>
        private string GetSupplierTypeKey()
        {
            // Branches are tried in the order written and the first match wins. If two enum
            // members ever shared a description, the earlier branch would hide the later one.
            if(SupplierTypeDescription == EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.Yards)){
                // Reached only when the description equals the Yards description. The key comes
                // from the same enum member as the description it matched, so the two stay paired
                // in every branch.
                return EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.Yards);
            }else if(SupplierTypeDescription == EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.ProtasVessel)){
                // Tried only after Yards fails. For example, a description equal to the
                // ProtasVessel text fails the first comparison and returns here on the second.
                return EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.ProtasVessel);
            }else if(SupplierTypeDescription == EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.Suppliers)){
                // Third comparison: a Suppliers description passes through the two failed checks
                // above before this key is returned.
                return EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.Suppliers);                 
            }else if(SupplierTypeDescription == EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.Vessels)){ 
                // Each comparison calls GetDescription again, so a description that reaches this
                // branch has fetched four enum descriptions, and nothing is cached between calls
                // of this method.
                return EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.Vessels);            
            }else if(SupplierTypeDescription == EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.Creditors)){ 
                // Only the six members tested here can produce a key. A description belonging to
                // any other member of the enum reaches the final null.
                return EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.Creditors);            
            }else if(SupplierTypeDescription == EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.TechnicalManager)){ 
                // Last branch. When SupplierTypeDescription is null, as it is with no entity,
                // string == is false against any non-null description, so the method falls through
                // and the caller gets a null key.
                return EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypePriorityEnum.TechnicalManager);            
            }return null;
        }
        /// <summary>
        /// Every settable property below follows the same pattern. The entity is written and the
        /// wrapper marked dirty only when the value really changes. The change notice is raised on
        /// every set, even an unchanged one, as long as an entity exists.
        /// </summary>
        public string AccountingCompanyID
        {
            // Reads through to the entity on every call rather than from a field of this class, so
            // the value cannot lag behind the entity.
            get
            {
                // The null-conditional access avoids an exception when there is no entity. A null
                // here can mean either no entity or an entity whose ID is null.
                return Entity?.AccountingCompanyID;
            }
            // A set with no entity returns at once without storing, marking dirty or notifying, so
            // a binding that writes before the entity exists loses the value without any error.
            set
            {  
                // Guards all three steps below. Without it, the write to
                // Entity.AccountingCompanyID would throw a NullReferenceException.
                if (Entity != null)
                {
                    // object.Equals copes with null on either side, so clearing a field to null
                    // counts as a change, and setting null over null does not.
                    if (!object.Equals(Entity.AccountingCompanyID, value))
                    {
                        // The entity is updated before the dirty mark and the notice, so any
                        // handler reacting to either one reads the new value through the getter.
                        Entity.AccountingCompanyID = value;
                        // Marking dirty only inside the equality check means that binding the same
                        // value back, as a control refresh does, leaves the record clean.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check so the bound control re-reads the value
                    // even when nothing changed.
                    RaisePropertyChanged(() => AccountingCompanyID);
                }
            }
        }
        /// <summary>
        /// Nullable because the source can hold no amount at all. Null and zero compare as
        /// different, so changing one to the other marks the record dirty.
        /// </summary>
        public decimal? Amount
        {
            // Passes the entity's nullable amount straight through, with no rounding or
            // formatting.
            get
            {
                return Entity?.Amount;
            }
            // No range or sign check is made, so a negative or very large amount is stored as
            // given.
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by value here, so 10.0m and 10.00m count as equal and
                    // a change in scale alone does not mark the record dirty.
                    if (!object.Equals(Entity.Amount, value))
                    {
                        // Stores the value as given. No rounding to a currency's decimal places
                        // happens here, so 10.005m is kept with three decimals.
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property by expression rather than by string, so
                    // renaming Amount keeps the notice pointing at the right property.
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        /// <summary>
        /// Held as its own stored value; this wrapper never derives it from Amount and CurrencyID.
        /// </summary>
        public decimal? AmountBase
        {
            get
            {
                return Entity?.AmountBase;
            }
            set
            {
                if (Entity != null)
                {
                    // Compares only against the stored base amount. Setting Amount earlier in the
                    // same edit has no effect on this check.
                    if (!object.Equals(Entity.AmountBase, value))
                    {
                        Entity.AmountBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmountBase);
                }
            }
        }
        /// <summary>
        /// Changing the currency leaves Amount and AmountBase untouched, and no conversion happens
        /// when this value changes.
        /// </summary>
        public string CurrencyID
        {
            get
            {
                return Entity?.CurrencyID;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares ordinally and case-sensitively.
                    // Changing "abc" to "ABC" marks the record dirty, and an empty string over
                    // null also counts as a change.
                    if (!object.Equals(Entity.CurrencyID, value))
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyID);
                }
            }
        }
        /// <summary>
        /// No format or existence check is made, so any string, including an empty one, is stored.
        /// </summary>
        public string DocumentId
        {
            get
            {
                return Entity?.DocumentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        /// <summary>
        /// DateTime values compare by ticks through object.Equals. A date picked with a different
        /// time of day therefore counts as a change even on the same calendar date.
        /// </summary>
        public DateTime? DatePaidLedger
        {
            get
            {
                return Entity?.DatePaidLedger;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatePaidLedger, value))
                    {
                        Entity.DatePaidLedger = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatePaidLedger);
                }
            }
        }
        /// <summary>
        /// Whitespace is kept as typed, so "A1" and "A1 " are different values and switching
        /// between them marks the record dirty.
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                return Entity?.InvoiceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        /// <summary>
        /// Text of any length is passed through, with no trimming or truncation in this class.
        /// </summary>
        public string InvoiceText
        {
            get
            {
                return Entity?.InvoiceText;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceText, value))
                    {
                        Entity.InvoiceText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceText);
                }
            }
        }
        /// <summary>
        /// Nullable, so a cleared date stores null, and null against any date counts as a change.
        /// </summary>
        public DateTime? DateInvoice
        {
            get
            {
                return Entity?.DateInvoice;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality ignores Kind. The same ticks marked Local and then Utc
                    // count as equal and do not mark the record dirty.
                    if (!object.Equals(Entity.DateInvoice, value))
                    {
                        Entity.DateInvoice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateInvoice);
                }
            }
        }
        /// <summary>
        /// Stored independently of DatePaidLedger, and no order between the posting and payment
        /// dates is checked here.
        /// </summary>
        public DateTime? DatePostedLedger
        {
            get
            {
                return Entity?.DatePostedLedger;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatePostedLedger, value))
                    {
                        Entity.DatePostedLedger = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatePostedLedger);
                }
            }
        }
        /// <summary>
        /// Kept as a string, so "007" and "7" are different values and switching between them marks
        /// the record dirty.
        /// </summary>
        public string PayRunNo
        {
            get
            {
                return Entity?.PayRunNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayRunNo, value))
                    {
                        Entity.PayRunNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRunNo);
                }
            }
        }
        /// <summary>
        /// Stored as given; nothing here recalculates it from DateInvoice and SupplierCreditDays
        /// when either of those changes.
        /// </summary>
        public DateTime? DateInvoiceDue
        {
            // Returns only the stored due date. With none stored it gives null rather than
            // computing one.
            get
            {
                return Entity?.DateInvoiceDue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateInvoiceDue, value))
                    {
                        Entity.DateInvoiceDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateInvoiceDue);
                }
            }
        }
        /// <summary>
        /// The wrapper does not fill this date in when other fields change, so it holds only what
        /// the entity or a caller stored.
        /// </summary>
        public DateTime? RecordedDate
        {
            get
            {
                return Entity?.RecordedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordedDate, value))
                    {
                        Entity.RecordedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordedDate);
                }
            }
        }
        /// <summary>
        /// Independent of VoucherType: changing the number leaves the type and its description as
        /// they were.
        /// </summary>
        public string VoucherNumber
        {
            get
            {
                return Entity?.VoucherNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }
        /// <summary>
        /// Status and StatusCode are separate stored strings, and setting one never updates the
        /// other. A caller changing the code must also set the text for the two to agree.
        /// </summary>
        public string Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public string StatusCode
        {
            get
            {
                return Entity?.StatusCode;
            }
            set
            {
                if (Entity != null)
                {
                    // Each of the pair raises only its own notice, so a control bound to Status is
                    // not refreshed when StatusCode changes.
                    if (!object.Equals(Entity.StatusCode, value))
                    {
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }
        /// <summary>
        /// Independent of SupplierCode, and no lookup ties the name to the code.
        /// </summary>
        public string SupplierName
        {
            get
            {
                return Entity?.SupplierName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        public string SupplierCode
        {
            get
            {
                return Entity?.SupplierCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCode, value))
                    {
                        Entity.SupplierCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCode);
                }
            }
        }
        public string VoucherType
        {
            get
            {
                return Entity?.VoucherType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherType, value))
                    {
                        Entity.VoucherType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherType);
                }
            }
        }
        /// <summary>
        /// Held separately from VoucherType and raises only its own notice, so it is not refreshed
        /// when VoucherType changes.
        /// </summary>
        public string VoucherTypeDesc
        {
            get
            {
                return Entity?.VoucherTypeDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherTypeDesc, value))
                    {
                        Entity.VoucherTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherTypeDesc);
                }
            }
        }
        /// <summary>
        /// No parsing or validation is done, so any text, including an empty string, is stored as
        /// the id.
        /// </summary>
        public string InvoiceHeaderId
        {
            get
            {
                return Entity?.InvoiceHeaderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }
        /// <summary>
        /// Null and zero are different values here, so clearing the field from 0 to null marks the
        /// record dirty.
        /// </summary>
        public int? SupplierCreditDays
        {
            get
            {
                return Entity?.SupplierCreditDays;
            }
            set
            {
                if (Entity != null)
                {
                    // No range check is made, so a negative number of days is stored as given.
                    if (!object.Equals(Entity.SupplierCreditDays, value))
                    {
                        Entity.SupplierCreditDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCreditDays);
                }
            }
        }
        /// <summary>
        /// Stored separately from DocumentId, and the two are neither compared nor linked here.
        /// </summary>
        public string RemittanceAdviceDocumentId
        {
            get
            {
                return Entity?.RemittanceAdviceDocumentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RemittanceAdviceDocumentId, value))
                    {
                        Entity.RemittanceAdviceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemittanceAdviceDocumentId);
                }
            }
        }
        /// <summary>
        /// Plain text with an ordinal comparison, and no link to InvoiceNumber is made.
        /// </summary>
        public string InvoiceOrderNumber
        {
            get
            {
                return Entity?.InvoiceOrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceOrderNumber, value))
                    {
                        Entity.InvoiceOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceOrderNumber);
                }
            }
        }
        public string AstId
        {
            get
            {
                return Entity?.AstId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AstId, value))
                    {
                        Entity.AstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstId);
                }
            }
        }
        public string InhOrigin
        {
            get
            {
                return Entity?.InhOrigin;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhOrigin, value))
                    {
                        Entity.InhOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhOrigin);
                }
            }
        }
        /// <summary>
        /// Each company address field from here to CountryDesc is stored and notified on its own.
        /// Changing one raises no notice for the others, so an address composed elsewhere needs
        /// notices from all of them.
        /// </summary>
        public string CompanyAddress
        {
            get
            {
                return Entity?.CompanyAddress;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyAddress, value))
                    {
                        Entity.CompanyAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyAddress);
                }
            }
        }
        public string CompanyTown
        {
            get
            {
                return Entity?.CompanyTown;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyTown, value))
                    {
                        Entity.CompanyTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyTown);
                }
            }
        }
        public string CompanyState
        {
            get
            {
                return Entity?.CompanyState;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyState, value))
                    {
                        Entity.CompanyState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyState);
                }
            }
        }
        public string CompanyPostCode
        {
            get
            {
                return Entity?.CompanyPostCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyPostCode, value))
                    {
                        Entity.CompanyPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPostCode);
                }
            }
        }
        /// <summary>
        /// Holds description text only, and no code value is set alongside it.
        /// </summary>
        public string CountryDesc
        {
            get
            {
                return Entity?.CountryDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryDesc, value))
                    {
                        Entity.CountryDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryDesc);
                }
            }
        }
        /// <summary>
        /// No format check is made. Spaces and case are kept as typed and compared exactly.
        /// </summary>
        public string CompanyVatTaxNumber
        {
            get
            {
                return Entity?.CompanyVatTaxNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyVatTaxNumber, value))
                    {
                        Entity.CompanyVatTaxNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyVatTaxNumber);
                }
            }
        }
        public string CompanyAuxiliaryCode
        {
            get
            {
                return Entity?.CompanyAuxiliaryCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyAuxiliaryCode, value))
                    {
                        Entity.CompanyAuxiliaryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyAuxiliaryCode);
                }
            }
        }
        /// <summary>
        /// Any string is accepted, and nothing here checks that it differs from this invoice's own
        /// InvoiceHeaderId.
        /// </summary>
        public string MatchingInvoiceId
        {
            get
            {
                return Entity?.MatchingInvoiceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MatchingInvoiceId, value))
                    {
                        Entity.MatchingInvoiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MatchingInvoiceId);
                }
            }
        }
        /// <summary>
        /// Held as text, so numeric ordering does not apply: "10" and "010" are different values
        /// and switching between them marks the record dirty.
        /// </summary>
        public string MaxAccountNumber
        {
            get
            {
                return Entity?.MaxAccountNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxAccountNumber, value))
                    {
                        Entity.MaxAccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxAccountNumber);
                }
            }
        }
        /// <summary>
        /// Not nullable, so the getter falls back to 0 when there is no entity, and a real count of
        /// 0 cannot be told apart from a missing entity.
        /// </summary>
        public int DetailsCount
        {
            get
            {
                // Uses a ternary rather than ?. because the int property is not nullable, and ?.
                // would give an int? that still needs a fallback.
                return Entity != null ? Entity.DetailsCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value, so setting the current count again leaves the
                    // record clean. No check stops a negative count.
                    if (!object.Equals(Entity.DetailsCount, value))
                    {
                        Entity.DetailsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DetailsCount);
                }
            }
        }
        /// <summary>
        /// This text drives GetSupplierTypeKey, so it must match an enum description exactly for a
        /// key to be found.
        /// </summary>
        public string SupplierTypeDescription
        {
            get
            {
                return Entity?.SupplierTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal, so recasing the description marks the record
                    // dirty and can also change which key, if any, GetSupplierTypeKey finds on its
                    // next call.
                    if (!object.Equals(Entity.SupplierTypeDescription, value))
                    {
                        // GetSupplierTypeKey reads this property on each call, so the new text
                        // takes effect there at once, with no cache to reset.
                        Entity.SupplierTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierTypeDescription);
                }
            }
        }
        /// <summary>
        /// Falls back to false with no entity, the same as a real false, so the UI cannot tell the
        /// two cases apart.
        /// </summary>
        public bool MemoExists
        {
            get
            {
                // Uses a ternary for the same reason as DetailsCount, because the bool property
                // cannot carry null.
                return Entity != null ? Entity.MemoExists : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting the same flag again does not mark the record dirty; only a flip
                    // between true and false does.
                    if (!object.Equals(Entity.MemoExists, value))
                    {
                        Entity.MemoExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemoExists);
                }
            }
        }
        /// <summary>
        /// Held apart from InvoiceNumber, and neither one is copied into the other.
        /// </summary>
        public string ProtasInvNumber
        {
            get
            {
                return Entity?.ProtasInvNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProtasInvNumber, value))
                    {
                        Entity.ProtasInvNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProtasInvNumber);
                }
            }
        }
        /// <summary>
        /// Ref1, Ref2 and Ref3 are three separate stored strings with identical handling, and each
        /// raises only its own notice.
        /// </summary>
        public string Ref1
        {
            get
            {
                return Entity?.Ref1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Ref1, value))
                    {
                        Entity.Ref1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ref1);
                }
            }
        }
        public string Ref2
        {
            get
            {
                return Entity?.Ref2;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Ref2, value))
                    {
                        Entity.Ref2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ref2);
                }
            }
        }
        public string Ref3
        {
            get
            {
                return Entity?.Ref3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Ref3, value))
                    {
                        Entity.Ref3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ref3);
                }
            }
        }
        /// <summary>
        /// Stored as given, with no lookup against any list of cost centres.
        /// </summary>
        public string CostCenter
        {
            get
            {
                return Entity?.CostCenter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostCenter, value))
                    {
                        Entity.CostCenter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostCenter);
                }
            }
        }
        public string VesselAux
        {
            get
            {
                return Entity?.VesselAux;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselAux, value))
                    {
                        Entity.VesselAux = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselAux);
                }
            }
        }
        /// <summary>
        /// Separate from DocumentId and RemittanceAdviceDocumentId, and none of the three is
        /// derived from another here.
        /// </summary>
        public string DocumentEttId
        {
            get
            {
                return Entity?.DocumentEttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }
    }
}
