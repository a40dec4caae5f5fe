/*
 * Wraps an InvoiceHeader entity so a data-bound screen can read and edit its fields through
 * properties that add dirty tracking and change notification. The class keeps no state of its own.
 * Every getter reads the entity held by the BaseEntityWrapper base class on each call, and every
 * setter writes straight back to it before handing off to the base class's AddConditionalIsDirty
 * and RaisePropertyChanged. Data therefore flows from the view through a setter into the entity,
 * and the entity is the only copy. Three constructors decide how the wrapper starts: around a
 * given entity, around a freshly created one, or through the base class's parameterless
 * constructor.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Exposes each InvoiceHeader field as a bindable property. Every property follows the same
    /// rule: the getter returns null, or the type's default, while no entity is attached. The
    /// setter writes to the entity and calls AddConditionalIsDirty only when the value really
    /// differs. It then raises PropertyChanged whether or not anything changed. Keep new properties
    /// to this pattern so dirty tracking and screen refresh stay consistent.
    /// </summary>
    public class InvoiceHeaderViewModel : BaseEntityWrapper<InvoiceHeader>
    {
        /// <summary>
        /// Wraps an entity the caller already holds, such as one loaded for editing. The entity is
        /// passed on unchanged with no null check here. Edits made through this view model mutate
        /// the caller's object directly, so any other holder of the same instance sees them.
        /// Compared with the other constructor, it passes false as the third base argument where
        /// that one passes true, and it fixes the fourth at true where that one lets the caller
        /// choose.
        /// </summary>
        public InvoiceHeaderViewModel(InvoiceHeader entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        /// <summary>
        /// Builds a new InvoiceHeader for every instance, so no two view models created this way
        /// share an entity. The fields of that entity start at whatever InvoiceHeader's own
        /// constructor gives them. isStartMarkingDirty goes on untouched as the fourth base
        /// argument, and this class never reads it again.
        /// </summary>
        public InvoiceHeaderViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new InvoiceHeader(), context, true, isStartMarkingDirty, true) { }

        public string AccountingCompanyID
        {
            // The value is read from the entity on every call and never cached here. A change made
            // to the entity directly therefore shows up on the next read, but no notification
            // tells a bound control to read again.
            get { return Entity != null ? Entity.AccountingCompanyID : null; }
            // With no entity attached, the assignment is dropped silently and no change
            // notification is raised, so a bound control keeps showing whatever it last displayed.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares by value here, so null to null and equal strings
                    // count as no change. Comparing strings this way is ordinal and
                    // case-sensitive, so "abc" to "ABC" is a change.
                    if (!object.Equals(Entity.AccountingCompanyID, value))
                    {
                        // The write comes before AddConditionalIsDirty and RaisePropertyChanged,
                        // so any code those calls lead to that reads this property back already
                        // sees the new value.
                        Entity.AccountingCompanyID = value;
                        // Skipped for equal values, so re-entering the same text does not mark the
                        // record as edited.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal. This lets the binding re-read the
                    // entity's value after the user commits an unchanged edit. Moving this inside
                    // the equality check would stop that refresh.
                    RaisePropertyChanged(() => this.AccountingCompanyID);
                }
            }
        }

        /// <summary>
        /// Compared exactly as typed: "INV1 " with a trailing space and "INV1" are different
        /// values. No trimming happens before the write, so the stored number keeps whatever
        /// spacing was entered.
        /// </summary>
        public string InvoiceNumber
        {
            get { return Entity != null ? Entity.InvoiceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // An empty string and null are not equal under object.Equals. Clearing a text
                    // box that writes an empty string over a null number therefore marks the
                    // record dirty, even though both look blank.
                    if (!object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    // The property is named through a lambda rather than a string literal.
                    // Renaming the property makes this line fail to compile until it is updated,
                    // instead of silently notifying a name that no longer exists.
                    RaisePropertyChanged(() => this.InvoiceNumber);
                }
            }
        }

        /// <summary>
        /// The full DateTime is compared, time of day included. The same calendar day at midnight
        /// and at noon are different values, so a picker that adds a time component marks the
        /// record dirty.
        /// </summary>
        public DateTime? DateInvoice
        {
            // The cast is needed so both branches of the conditional have type DateTime?; without
            // it, null has no type to convert from.
            get { return Entity != null ? Entity.DateInvoice : null; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. A value that differs
                    // from the stored one only in Kind (Utc versus Local at the same ticks) counts
                    // as equal, is not written, and does not mark the record dirty.
                    if (!object.Equals(Entity.DateInvoice, value))
                    {
                        Entity.DateInvoice = value;
                        AddConditionalIsDirty();
                    }
                    // Only DateInvoice is announced here. DateInvoiceDue is neither recomputed nor
                    // re-announced, so a screen showing both keeps its due date as it was.
                    RaisePropertyChanged(() => this.DateInvoice);
                }
            }
        }

        public decimal? Amount
        {
            // Null here means either no entity or no amount on the record; a caller cannot tell
            // the two apart through this property.
            get { return Entity != null ? Entity.Amount : null; }
            // No range check is made: negative values, zero and values of any scale are all
            // written as given.
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, not scale. Setting 100.00 over a
                    // stored 100.0 is treated as no change, so the entity keeps its old scale and
                    // stays clean.
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    // FunctionalAmount and FunctionalAmountUSD get no notification from this
                    // setter. A screen showing them refreshes those fields only when they are set
                    // themselves.
                    RaisePropertyChanged(() => this.Amount);
                }
            }
        }

        /// <summary>
        /// Stored as given; this property does not derive it from Amount or any rate, so the
        /// amounts can disagree until something else reconciles them.
        /// </summary>
        public decimal? FunctionalAmount
        {
            get { return Entity != null ? Entity.FunctionalAmount : null; }
            set
            {
                if (Entity != null)
                {
                    // Null and zero differ here. Boxing a decimal? with no value gives null, which
                    // object.Equals does not match with a boxed 0, so changing null to 0 marks the
                    // record dirty.
                    if (!object.Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FunctionalAmount);
                }
            }
        }

        /// <summary>
        /// Also written independently of Amount and FunctionalAmount, with no conversion applied
        /// here.
        /// </summary>
        public decimal? FunctionalAmountUSD
        {
            get { return Entity != null ? Entity.FunctionalAmountUSD : null; }
            set
            {
                if (Entity != null)
                {
                    // Compared by numeric value in the same way as Amount, so 12.5 over a stored
                    // 12.50 is no change and the stored scale stays.
                    if (!object.Equals(Entity.FunctionalAmountUSD, value))
                    {
                        Entity.FunctionalAmountUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FunctionalAmountUSD);
                }
            }
        }

        /// <summary>
        /// Plain string comparison, so "usd" and "USD" count as different values and the second
        /// marks the record dirty.
        /// </summary>
        public string Currency
        {
            get { return Entity != null ? Entity.Currency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        // No code list is checked before this write, so any text, an unknown code
                        // included, is stored.
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Independent of Currency: setting one leaves the other as it was, and nothing here
        /// requires the two to match or to differ.
        /// </summary>
        public string FunctionalCurrency
        {
            get { return Entity != null ? Entity.FunctionalCurrency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FunctionalCurrency, value))
                    {
                        Entity.FunctionalCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FunctionalCurrency);
                }
            }
        }

        public string VoucherNumber
        {
            get { return Entity != null ? Entity.VoucherNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // Stored exactly as given; this setter makes no uniqueness or format check.
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }

        /// <summary>
        /// Like InvoiceNumber, this is compared ordinally with no trimming or case folding, so
        /// "po1" over "PO1" counts as an edit.
        /// </summary>
        public string PurchaseOrderNumber
        {
            get { return Entity != null ? Entity.PurchaseOrderNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderNumber, value))
                    {
                        Entity.PurchaseOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PurchaseOrderNumber);
                }
            }
        }

        /// <summary>
        /// The six Recorded, Posted and Paid dates are separate fields, each with its own setter.
        /// No setter compares one against another, so a paid date earlier than its posted date is
        /// accepted and stored.
        /// </summary>
        public DateTime? DateRecordedLedger
        {
            get { return Entity != null ? Entity.DateRecordedLedger : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateRecordedLedger, value))
                    {
                        Entity.DateRecordedLedger = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DateRecordedLedger);
                }
            }
        }

        /// <summary>
        /// Set apart from DateRecordedLedger. Writing one leaves the other unchanged, so the ledger
        /// and actual dates can differ by any amount.
        /// </summary>
        public DateTime? DateRecordedActual
        {
            get { return Entity != null ? Entity.DateRecordedActual : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateRecordedActual, value))
                    {
                        Entity.DateRecordedActual = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DateRecordedActual);
                }
            }
        }

        public DateTime? DatePostedLedger
        {
            get { return Entity != null ? Entity.DatePostedLedger : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatePostedLedger, value))
                    {
                        Entity.DatePostedLedger = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DatePostedLedger);
                }
            }
        }

        /// <summary>
        /// Assigning null clears the date. object.Equals treats a move from an existing value to
        /// null as a change, so clearing also marks the record dirty.
        /// </summary>
        public DateTime? DatePostedActual
        {
            get { return Entity != null ? Entity.DatePostedActual : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatePostedActual, value))
                    {
                        Entity.DatePostedActual = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DatePostedActual);
                }
            }
        }

        /// <summary>
        /// Setting this does not touch StatusCode, Status or StatusNo, so a caller recording a
        /// payment must update those itself.
        /// </summary>
        public DateTime? DatePaidLedger
        {
            get { return Entity != null ? Entity.DatePaidLedger : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatePaidLedger, value))
                    {
                        Entity.DatePaidLedger = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DatePaidLedger);
                }
            }
        }

        public DateTime? DatePaidActual
        {
            get { return Entity != null ? Entity.DatePaidActual : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatePaidActual, value))
                    {
                        Entity.DatePaidActual = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DatePaidActual);
                }
            }
        }

        /// <summary>
        /// Stored as given; it is not recomputed from DateInvoice or CreditDays when either of
        /// those changes.
        /// </summary>
        public DateTime? DateInvoiceDue
        {
            get { return Entity != null ? Entity.DateInvoiceDue : null; }
            set
            {
                if (Entity != null)
                {
                    // For example, moving DateInvoice by ten days leaves this value where it was.
                    // The due date changes only when this setter itself receives a different
                    // value.
                    if (!object.Equals(Entity.DateInvoiceDue, value))
                    {
                        Entity.DateInvoiceDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DateInvoiceDue);
                }
            }
        }

        /// <summary>
        /// Editable like every other field; nothing here stops it from being overwritten after the
        /// record exists.
        /// </summary>
        public DateTime? DateCreated
        {
            get { return Entity != null ? Entity.DateCreated : null; }
            set
            {
                if (Entity != null)
                {
                    // Sending back the stored creation date exactly, ticks included, is no change.
                    // A copy rounded to whole seconds differs in ticks and marks the record dirty.
                    if (!object.Equals(Entity.DateCreated, value))
                    {
                        Entity.DateCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DateCreated);
                }
            }
        }

        /// <summary>
        /// Free text rather than an enum, so any string is accepted and compared ordinally. The
        /// same type spelled with different letter case counts as two values.
        /// </summary>
        public string VoucherType
        {
            get { return Entity != null ? Entity.VoucherType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherType, value))
                    {
                        Entity.VoucherType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoucherType);
                }
            }
        }

        public string VoucherOrigin
        {
            get { return Entity != null ? Entity.VoucherOrigin : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherOrigin, value))
                    {
                        Entity.VoucherOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoucherOrigin);
                }
            }
        }

        /// <summary>
        /// Held independently of AccountingCompanyID. Changing the ID does not look up or clear
        /// this name, so the two can disagree until a caller sets both.
        /// </summary>
        public string AccountingCompanyName
        {
            get { return Entity != null ? Entity.AccountingCompanyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingCompanyName);
                }
            }
        }

        /// <summary>
        /// Stored as an opaque string. The setter neither checks that it refers to anything nor
        /// updates other fields from it.
        /// </summary>
        public string ChartHeaderId
        {
            get { return Entity != null ? Entity.ChartHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChartHeaderId);
                }
            }
        }

        /// <summary>
        /// Status, StatusCode and StatusNo are three separate fields. Setting one never updates the
        /// others, so callers that change one must set the rest to keep them consistent.
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Editable through binding like any other field. The setter does not fill it from a
        /// current user and does not block a later change.
        /// </summary>
        public string CreatedByUserName
        {
            get { return Entity != null ? Entity.CreatedByUserName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedByUserName, value))
                    {
                        Entity.CreatedByUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedByUserName);
                }
            }
        }

        /// <summary>
        /// Recording an approver here changes no status field. StatusCode, Status and StatusNo stay
        /// as they were until set separately.
        /// </summary>
        public string ApprovedByUserName
        {
            get { return Entity != null ? Entity.ApprovedByUserName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedByUserName, value))
                    {
                        Entity.ApprovedByUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApprovedByUserName);
                }
            }
        }

        /// <summary>
        /// Set independently of ApprovedByUserName; neither setter touches the other.
        /// </summary>
        public DateTime? ApprovedOn
        {
            get { return Entity != null ? Entity.ApprovedOn : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApprovedOn);
                }
            }
        }

        /// <summary>
        /// Changing the supplier ID leaves SupplierName and every Supplier address field as they
        /// were. A caller switching suppliers must set each of them, and each set raises its own
        /// notification.
        /// </summary>
        public string SupplierId
        {
            get { return Entity != null ? Entity.SupplierId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierId);
                }
            }
        }

        public string SupplierName
        {
            get { return Entity != null ? Entity.SupplierName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        /// <summary>
        /// A single string. Any line breaks that a multi-line text box writes into it are stored
        /// and compared as part of the value.
        /// </summary>
        public string SupplierAddress
        {
            get { return Entity != null ? Entity.SupplierAddress : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierAddress, value))
                    {
                        Entity.SupplierAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierAddress);
                }
            }
        }

        public string SupplierTown
        {
            get { return Entity != null ? Entity.SupplierTown : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierTown, value))
                    {
                        Entity.SupplierTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierTown);
                }
            }
        }

        public string SupplierState
        {
            get { return Entity != null ? Entity.SupplierState : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierState, value))
                    {
                        Entity.SupplierState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierState);
                }
            }
        }

        /// <summary>
        /// Not checked against SupplierState or SupplierTown; each address part is written as
        /// given.
        /// </summary>
        public string SupplierCountry
        {
            get { return Entity != null ? Entity.SupplierCountry : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCountry, value))
                    {
                        Entity.SupplierCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierCountry);
                }
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros survive and "01234" and "1234" are different values.
        /// </summary>
        public string SupplierPostCode
        {
            get { return Entity != null ? Entity.SupplierPostCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierPostCode, value))
                    {
                        Entity.SupplierPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierPostCode);
                }
            }
        }

        /// <summary>
        /// No format rule is applied, and spaces count in the comparison. The same number written
        /// with and without spaces gives two different stored values.
        /// </summary>
        public string SupplierTelephone
        {
            get { return Entity != null ? Entity.SupplierTelephone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierTelephone, value))
                    {
                        Entity.SupplierTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierTelephone);
                }
            }
        }

        public string SupplierFax
        {
            get { return Entity != null ? Entity.SupplierFax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierFax, value))
                    {
                        Entity.SupplierFax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierFax);
                }
            }
        }

        /// <summary>
        /// No address format check is made. Because the comparison is case-sensitive, changing only
        /// the letter case marks the record dirty.
        /// </summary>
        public string SupplierEMail
        {
            get { return Entity != null ? Entity.SupplierEMail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierEMail, value))
                    {
                        Entity.SupplierEMail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierEMail);
                }
            }
        }

        /// <summary>
        /// The record's identifier goes through the same path as any data field. Changing it marks
        /// the record dirty like any other edit.
        /// </summary>
        public string InvoiceHeaderId
        {
            get { return Entity != null ? Entity.InvoiceHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        // Nothing here blocks a change after the entity has been saved. The new
                        // identifier simply replaces the old one on the same object.
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceHeaderId);
                }
            }
        }

        /// <summary>
        /// Only the identifier string is held; this view model keeps no document content.
        /// </summary>
        public string InvoiceDocumentId
        {
            get { return Entity != null ? Entity.InvoiceDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceDocumentId);
                }
            }
        }

        public string Reference
        {
            get { return Entity != null ? Entity.Reference : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Reference);
                }
            }
        }

        /// <summary>
        /// Free text kept independent of VoucherType; setting either leaves the other untouched.
        /// </summary>
        public string JournalTypeDescription
        {
            get { return Entity != null ? Entity.JournalTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JournalTypeDescription, value))
                    {
                        Entity.JournalTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JournalTypeDescription);
                }
            }
        }

        /// <summary>
        /// A string, so "7" and "007" are different values even though they read as the same
        /// number.
        /// </summary>
        public string PayRunNumber
        {
            get { return Entity != null ? Entity.PayRunNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayRunNumber, value))
                    {
                        Entity.PayRunNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PayRunNumber);
                }
            }
        }

        /// <summary>
        /// A non-nullable enum, so with no entity the getter returns default(InvoiceStatus), the
        /// member whose value is zero. A screen cannot tell "no record" from a record holding that
        /// status.
        /// </summary>
        public InvoiceStatus StatusCode
        {
            get { return Entity != null ? Entity.StatusCode : default(InvoiceStatus); }
            set
            {
                if (Entity != null)
                {
                    // Both sides box to the same enum type, so this is a value comparison of the
                    // underlying numbers.
                    if (!object.Equals(Entity.StatusCode, value))
                    {
                        // An integer cast to InvoiceStatus that matches no named member still
                        // passes through and is stored, because nothing here checks it against the
                        // enum's defined values.
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusCode);
                }
            }
        }

        /// <summary>
        /// Kept as int? so "no credit days entered" stays distinct from zero days.
        /// </summary>
        public int? CreditDays
        {
            get { return Entity != null ? Entity.CreditDays : null; }
            set
            {
                if (Entity != null)
                {
                    // A boxed int? holding a value equals a boxed int with the same number, and
                    // two nulls are equal, so only a real change from 30 to 45, or from null to 0,
                    // marks the record dirty.
                    if (!object.Equals(Entity.CreditDays, value))
                    {
                        // Negative or very large day counts are written as given; no range check
                        // is applied.
                        Entity.CreditDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreditDays);
                }
            }
        }

        /// <summary>
        /// Not nullable, so with no entity this returns 0, the same as a record whose StatusNo is
        /// 0.
        /// </summary>
        public int StatusNo
        {
            get { return Entity != null ? Entity.StatusNo : 0; }
            set
            {
                if (Entity != null)
                {
                    // Clearing this field is impossible from the binding; the smallest change is
                    // to another integer.
                    if (!object.Equals(Entity.StatusNo, value))
                    {
                        Entity.StatusNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusNo);
                }
            }
        }

        /// <summary>
        /// PortName is not looked up from PortId. The two are set separately and can disagree.
        /// </summary>
        public string PortId
        {
            get { return Entity != null ? Entity.PortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PortName
        {
            get { return Entity != null ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string VoyageNumber
        {
            get { return Entity != null ? Entity.VoyageNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyageNumber, value))
                    {
                        Entity.VoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageNumber);
                }
            }
        }

        /// <summary>
        /// Kept apart from Amount; this setter does not recalculate Amount, FunctionalAmount or
        /// FunctionalAmountUSD.
        /// </summary>
        public decimal? DiscountAmount
        {
            get { return Entity != null ? Entity.DiscountAmount : null; }
            set
            {
                if (Entity != null)
                {
                    // A discount larger than Amount, or a negative one, is stored without any
                    // check.
                    if (!object.Equals(Entity.DiscountAmount, value))
                    {
                        Entity.DiscountAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DiscountAmount);
                }
            }
        }

        /// <summary>
        /// Only the identifier string is held, and it is independent of InvoiceDocumentId.
        /// </summary>
        public string RemittanceAdviceDocumentId
        {
            get { return Entity != null ? Entity.RemittanceAdviceDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RemittanceAdviceDocumentId, value))
                    {
                        Entity.RemittanceAdviceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RemittanceAdviceDocumentId);
                }
            }
        }

        public string DLoyVoucher
        {
            get { return Entity != null ? Entity.DLoyVoucher : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DLoyVoucher, value))
                    {
                        Entity.DLoyVoucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DLoyVoucher);
                }
            }
        }

        /// <summary>
        /// VesselName is not derived from this ID; each must be set on its own.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string AstId
        {
            get { return Entity != null ? Entity.AstId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AstId, value))
                    {
                        Entity.AstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AstId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string EttId
        {
            get { return Entity != null ? Entity.EttId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EttId);
                }
            }
        }

        /// <summary>
        /// Three states: true, false, and null for not set or no entity. Bind to a three-state
        /// control, or treat null as false deliberately.
        /// </summary>
        public bool? IsProforma
        {
            get { return Entity != null ? Entity.IsProforma : null; }
            set
            {
                if (Entity != null)
                {
                    // null to false is a change and marks the record dirty. For example, a
                    // two-state checkbox first bound to a null value will dirty the record when it
                    // writes back false.
                    if (!object.Equals(Entity.IsProforma, value))
                    {
                        Entity.IsProforma = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsProforma);
                }
            }
        }

        /// <summary>
        /// Kept apart from SupplierId; setting one never changes the other.
        /// </summary>
        public string DebtorCode
        {
            get { return Entity != null ? Entity.DebtorCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DebtorCode, value))
                    {
                        Entity.DebtorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DebtorCode);
                }
            }
        }

        /// <summary>
        /// Held separately from InvoiceHeaderId and InvoiceDocumentId. No setter here copies a
        /// value between them.
        /// </summary>
        public string InvId
        {
            get { return Entity != null ? Entity.InvId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvId, value))
                    {
                        Entity.InvId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvId);
                }
            }
        }
        /// <summary>
        /// Relies on the base class's parameterless constructor and passes it no entity or context.
        /// If that leaves Entity null, every getter returns null, 0 or default(InvoiceStatus), and
        /// every setter silently does nothing.
        /// </summary>
        public InvoiceHeaderViewModel()
        {
        }
    }
}
