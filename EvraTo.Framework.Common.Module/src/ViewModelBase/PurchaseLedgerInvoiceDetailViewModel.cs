/*
 * Exposes a PurchaseLedgerInvoiceDetail entity to data binding by wrapping it in a view model
 * whose properties each read and write the same-named field of the wrapped entity. Every getter
 * returns the entity's value, or the type's default when no entity is wrapped. Every setter writes
 * through only when an entity exists. A setter compares the old and new values with object.Equals
 * and calls AddConditionalIsDirty only when they differ, but it raises the property-changed
 * notification on every assignment that reaches an existing entity. The class declares no fields
 * of its own, so the entity is the only store for these values.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Values are read from Entity on every access, so a change made directly on the entity shows
    /// up at the next read. Views learn of changes through the notifications raised in these
    /// setters. The same getter and setter shape repeats for every property, so a change to the
    /// pattern should be applied to all of them alike.
    /// </summary>
    public class PurchaseLedgerInvoiceDetailViewModel : BaseEntityWrapper<PurchaseLedgerInvoiceDetail>
    {
        /// <summary>
        /// No entity is passed to this constructor, so Entity depends on whatever the base class
        /// sets. While Entity is null, every getter returns a default and every setter does
        /// nothing.
        /// </summary>
        public PurchaseLedgerInvoiceDetailViewModel()
        {
        }

        /// <summary>
        /// Passes the entity and navigation context to BaseEntityWrapper, which supplies the Entity
        /// that these properties delegate to. The constructor adds no checks of its own, so a null
        /// entity is not rejected here.
        /// </summary>
        public PurchaseLedgerInvoiceDetailViewModel(PurchaseLedgerInvoiceDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>Gets or sets the MaxAccountNumber property</summary>
        public System.String MaxAccountNumber
        {
            // With no entity this returns null, which a caller cannot tell apart from an entity
            // whose MaxAccountNumber is null.
            get
            {
                return this.Entity != null ? this.Entity.MaxAccountNumber : null;
            }
            set
            {
                // When Entity is null the assignment is dropped without error and no notification
                // fires. A bound control then keeps showing what was typed, while the getter still
                // returns null.
                if (this.Entity != null)
                {
                    // object.Equals on two strings compares their content ordinally and
                    // case-sensitively. So "A1" against "a1" counts as a change, and so does null
                    // against "".
                    if (!object.Equals(this.Entity.MaxAccountNumber, value))
                    {
                        this.Entity.MaxAccountNumber = value;
                        // Runs only after the entity holds the new value and only when the value
                        // differs. If the same text is assigned twice, the second assignment marks
                        // nothing.
                        this.AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even when the value did not change, so the
                    // view re-reads the property after every assignment. The lambda names the
                    // property, which keeps the notified name tied to the member if it is renamed.
                    RaisePropertyChanged(() => this.MaxAccountNumber);
                }
            }
        }

        /// <summary>Gets or sets the DetailsCount property</summary>
        public System.Int32 DetailsCount
        {
            get
            {
                // For Int32 the no-entity default is 0, so a count of zero and a missing entity
                // look the same to a caller.
                return this.Entity != null ? this.Entity.DetailsCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed and compared by value. For example, if the entity
                    // already holds 5 and 5 is assigned, object.Equals returns true and no dirty
                    // call is made, but the notification below still fires.
                    if (!object.Equals(this.Entity.DetailsCount, value))
                    {
                        this.Entity.DetailsCount = value;
                        // No range check is made before the write, so a negative count is stored
                        // and marked like any other value.
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DetailsCount);
                }
            }
        }

        /// <summary>Gets or sets the SupplierType property</summary>
        public CompanyTypePriorityEnum SupplierType
        {
            get
            {
                // default(CompanyTypePriorityEnum) is the enum's zero value, whether or not the
                // enum names a member with that value.
                return this.Entity != null ? this.Entity.SupplierType : default(CompanyTypePriorityEnum);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed enum values are equal only when both their type and their underlying
                    // value match. Assigning the value already stored therefore skips both the
                    // write and the dirty call.
                    if (!object.Equals(this.Entity.SupplierType, value))
                    {
                        this.Entity.SupplierType = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires after the write, so handlers that read SupplierType
                    // see the new enum value. SupplierTypeDescription is not updated from here;
                    // the two are set separately.
                    RaisePropertyChanged(() => this.SupplierType);
                }
            }
        }

        /// <summary>Gets or sets the AccountingCompanyID property</summary>
        public System.String AccountingCompanyID
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountingCompanyID : null;
            }
            set
            {
                // The Entity check guards the whole setter, so with no entity neither the
                // comparison, the write, the dirty call nor the notification happens.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyID, value))
                    {
                        this.Entity.AccountingCompanyID = value;
                        // Every property in this class calls the dirty method after its write, so
                        // the order is the same whichever field a view edits.
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingCompanyID);
                }
            }
        }

        /// <summary>Gets or sets the VesselName property</summary>
        public System.String VesselName
        {
            get
            {
                // Returns the stored name as is; no trimming or casing is applied on the way out.
                return this.Entity != null ? this.Entity.VesselName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Leading or trailing spaces make a string differ, so "Ship" and "Ship " count
                    // as a change and are marked dirty.
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>Gets or sets the SupplierName property</summary>
        public System.String SupplierName
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierName, value))
                    {
                        this.Entity.SupplierName = value;
                        // Reached only when the names differ; SupplierCode is not touched, so the
                        // name and code can be edited independently and can disagree.
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        /// <summary>Gets or sets the SupplierCode property</summary>
        public System.String SupplierCode
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // A code that differs only in case from the stored one is treated as new,
                    // because string equality here is case-sensitive.
                    if (!object.Equals(this.Entity.SupplierCode, value))
                    {
                        this.Entity.SupplierCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierCode);
                }
            }
        }

        /// <summary>Gets or sets the CurrencyID property</summary>
        public System.String CurrencyID
        {
            get
            {
                // The currency identifier is returned unchanged and is not checked against any
                // list in this class.
                return this.Entity != null ? this.Entity.CurrencyID : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyID, value))
                    {
                        // Changing CurrencyID does not recompute Amount or AmountBase; those keep
                        // whatever values they held until they are set themselves.
                        this.Entity.CurrencyID = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrencyID);
                }
            }
        }

        /// <summary>Gets or sets the Amount property</summary>
        public System.Nullable<System.Decimal> Amount
        {
            get
            {
                // Returns null both when there is no entity and when the entity's Amount is unset.
                // Code that totals amounts has to handle null separately from zero.
                return this.Entity != null ? this.Entity.Amount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on decimal? boxes each side to either null or a decimal.
                    // Decimals compare by numeric value, so 10.0m and 10.00m are equal; nothing is
                    // written, and the entity keeps the scale it already had. Null against 0m does
                    // count as a change.
                    if (!object.Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires even when an equal decimal with a different scale was
                    // assigned. The view then re-reads the entity's original value, which can
                    // display differently from what was typed.
                    RaisePropertyChanged(() => this.Amount);
                }
            }
        }

        /// <summary>Gets or sets the AmountBase property</summary>
        public System.Nullable<System.Decimal> AmountBase
        {
            get
            {
                return this.Entity != null ? this.Entity.AmountBase : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Uses the same equality rule as Amount. The two amounts are compared and
                    // stored independently, and nothing here keeps them in step.
                    if (!object.Equals(this.Entity.AmountBase, value))
                    {
                        this.Entity.AmountBase = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AmountBase);
                }
            }
        }

        /// <summary>Gets or sets the DatePaidLedger property</summary>
        public System.Nullable<System.DateTime> DatePaidLedger
        {
            get
            {
                // Null comes back both when there is no entity and when the date is unset.
                return this.Entity != null ? this.Entity.DatePaidLedger : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs from the stored
                    // one only in its DateTimeKind is therefore treated as unchanged and is not
                    // written, and the entity keeps its original Kind.
                    if (!object.Equals(this.Entity.DatePaidLedger, value))
                    {
                        this.Entity.DatePaidLedger = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DatePaidLedger);
                }
            }
        }

        /// <summary>Gets or sets the PayRunNo property</summary>
        public System.String PayRunNo
        {
            get
            {
                return this.Entity != null ? this.Entity.PayRunNo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Pay run numbers are compared as strings, so "007" and "7" count as different
                    // values.
                    if (!object.Equals(this.Entity.PayRunNo, value))
                    {
                        this.Entity.PayRunNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PayRunNo);
                }
            }
        }

        /// <summary>Gets or sets the InvoiceNumber property</summary>
        public System.String InvoiceNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.InvoiceNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised after InvoiceNumber is stored, so a handler reading it sees the new
                    // number. No other property is notified, even though related fields may be
                    // shown alongside it.
                    RaisePropertyChanged(() => this.InvoiceNumber);
                }
            }
        }

        /// <summary>Gets or sets the InvoiceText property</summary>
        public System.String InvoiceText
        {
            get
            {
                return this.Entity != null ? this.Entity.InvoiceText : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // No length check or trimming is done on the text. A value made only of
                    // whitespace differs from null and from "", and is stored and marked dirty.
                    if (!object.Equals(this.Entity.InvoiceText, value))
                    {
                        this.Entity.InvoiceText = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceText);
                }
            }
        }

        /// <summary>Gets or sets the DateInvoice property</summary>
        public System.Nullable<System.DateTime> DateInvoice
        {
            get
            {
                return this.Entity != null ? this.Entity.DateInvoice : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison includes the time of day. Midnight and 09:30 on the same day
                    // are different values, so swapping one for the other marks the record dirty.
                    if (!object.Equals(this.Entity.DateInvoice, value))
                    {
                        this.Entity.DateInvoice = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DateInvoice);
                }
            }
        }

        /// <summary>Gets or sets the DatePostedLedger property</summary>
        public System.Nullable<System.DateTime> DatePostedLedger
        {
            get
            {
                return this.Entity != null ? this.Entity.DatePostedLedger : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // No ordering is enforced between this date and the other dates of the record.
                    // A posted date earlier than the invoice date is stored as given.
                    if (!object.Equals(this.Entity.DatePostedLedger, value))
                    {
                        this.Entity.DatePostedLedger = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DatePostedLedger);
                }
            }
        }

        /// <summary>Gets or sets the DateInvoiceDue property</summary>
        public System.Nullable<System.DateTime> DateInvoiceDue
        {
            get
            {
                return this.Entity != null ? this.Entity.DateInvoiceDue : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The due date is not derived here from DateInvoice or SupplierCreditDays.
                    // Each is set on its own, so changing one leaves the others as they were.
                    if (!object.Equals(this.Entity.DateInvoiceDue, value))
                    {
                        this.Entity.DateInvoiceDue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DateInvoiceDue);
                }
            }
        }

        /// <summary>Gets or sets the RecordedDate property</summary>
        public System.Nullable<System.DateTime> RecordedDate
        {
            get
            {
                return this.Entity != null ? this.Entity.RecordedDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Assigning null clears the recorded date on the entity and marks dirty,
                    // provided a date was stored before.
                    if (!object.Equals(this.Entity.RecordedDate, value))
                    {
                        this.Entity.RecordedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RecordedDate);
                }
            }
        }

        /// <summary>Gets or sets the VoucherNumber property</summary>
        public System.String VoucherNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.VoucherNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The voucher number is stored as given. No uniqueness or format check takes
                    // place in this view model.
                    if (!object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }

        /// <summary>Gets or sets the Status property</summary>
        public System.String Status
        {
            get
            {
                return this.Entity != null ? this.Entity.Status : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Status and StatusCode are separate fields, and setting one does not update
                    // the other. A caller that changes both gets two dirty checks and two
                    // notifications.
                    if (!object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>Gets or sets the StatusCode property</summary>
        public System.String StatusCode
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Compared case-sensitively like the other strings, so a code that differs
                    // only in letter case from the stored one counts as a change.
                    if (!object.Equals(this.Entity.StatusCode, value))
                    {
                        this.Entity.StatusCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusCode);
                }
            }
        }

        /// <summary>Gets or sets the VoucherType property</summary>
        public System.String VoucherType
        {
            get
            {
                return this.Entity != null ? this.Entity.VoucherType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // VoucherTypeDesc is not looked up from the type here, so after this write the
                    // two can disagree until the description is set too.
                    if (!object.Equals(this.Entity.VoucherType, value))
                    {
                        this.Entity.VoucherType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoucherType);
                }
            }
        }

        /// <summary>Gets or sets the VoucherTypeDesc property</summary>
        public System.String VoucherTypeDesc
        {
            get
            {
                return this.Entity != null ? this.Entity.VoucherTypeDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoucherTypeDesc, value))
                    {
                        this.Entity.VoucherTypeDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoucherTypeDesc);
                }
            }
        }

        /// <summary>Gets or sets the DocumentId property</summary>
        public System.String DocumentId
        {
            get
            {
                return this.Entity != null ? this.Entity.DocumentId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Clearing DocumentId to null is a change only if an identifier was stored
                    // before; null against null compares equal and is skipped.
                    if (!object.Equals(this.Entity.DocumentId, value))
                    {
                        this.Entity.DocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentId);
                }
            }
        }

        /// <summary>Gets or sets the InvoiceHeaderId property</summary>
        public System.String InvoiceHeaderId
        {
            get
            {
                return this.Entity != null ? this.Entity.InvoiceHeaderId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The header identifier is just a stored string. Changing it here does not
                    // reload or move any header record.
                    if (!object.Equals(this.Entity.InvoiceHeaderId, value))
                    {
                        this.Entity.InvoiceHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceHeaderId);
                }
            }
        }

        /// <summary>Gets or sets the SupplierCreditDays property</summary>
        public System.Nullable<System.Int32> SupplierCreditDays
        {
            get
            {
                // Returns null when there is no entity, which is the same result as an entity with
                // no credit days set.
                return this.Entity != null ? this.Entity.SupplierCreditDays : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For int? values, null against 30 is unequal, so setting 30 on an unset field
                    // writes it and marks dirty. Going from 30 back to null is also a change, and
                    // so is 0 against null.
                    if (!object.Equals(this.Entity.SupplierCreditDays, value))
                    {
                        this.Entity.SupplierCreditDays = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierCreditDays);
                }
            }
        }

        /// <summary>Gets or sets the RemittanceAdviceDocumentId property</summary>
        public System.String RemittanceAdviceDocumentId
        {
            get
            {
                return this.Entity != null ? this.Entity.RemittanceAdviceDocumentId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison is on the identifier string only, so a reference to the same
                    // remittance advice written with different casing still counts as a change.
                    if (!object.Equals(this.Entity.RemittanceAdviceDocumentId, value))
                    {
                        this.Entity.RemittanceAdviceDocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RemittanceAdviceDocumentId);
                }
            }
        }

        /// <summary>Gets or sets the MatchingInvoiceId property</summary>
        public System.String MatchingInvoiceId
        {
            get
            {
                return this.Entity != null ? this.Entity.MatchingInvoiceId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Setting this identifier does not check that the matched invoice exists; the
                    // string is stored as given.
                    if (!object.Equals(this.Entity.MatchingInvoiceId, value))
                    {
                        this.Entity.MatchingInvoiceId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MatchingInvoiceId);
                }
            }
        }

        /// <summary>Gets or sets the InvoiceOrderNumber property</summary>
        public System.String InvoiceOrderNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.InvoiceOrderNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The order number is kept as text, so numeric-looking values with different
                    // padding are different values.
                    if (!object.Equals(this.Entity.InvoiceOrderNumber, value))
                    {
                        this.Entity.InvoiceOrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceOrderNumber);
                }
            }
        }

        /// <summary>Gets or sets the JournalType property</summary>
        public System.String JournalType
        {
            get
            {
                return this.Entity != null ? this.Entity.JournalType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Any string is accepted as a journal type; the view model does not restrict
                    // it to a set of values.
                    if (!object.Equals(this.Entity.JournalType, value))
                    {
                        this.Entity.JournalType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JournalType);
                }
            }
        }

        /// <summary>Gets or sets the InhOrigin property</summary>
        public System.String InhOrigin
        {
            get
            {
                return this.Entity != null ? this.Entity.InhOrigin : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhOrigin, value))
                    {
                        // Stored and compared exactly like the other string fields, with ordinal,
                        // case-sensitive equality.
                        this.Entity.InhOrigin = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InhOrigin);
                }
            }
        }

        /// <summary>Gets or sets the AstId property</summary>
        public System.String AstId
        {
            get
            {
                return this.Entity != null ? this.Entity.AstId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AstId, value))
                    {
                        // AstId and AstSubType are set independently; changing one leaves the
                        // other as it was.
                        this.Entity.AstId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AstId);
                }
            }
        }

        /// <summary>Gets or sets the PortName property</summary>
        public System.String PortName
        {
            get
            {
                return this.Entity != null ? this.Entity.PortName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        // The port name is free text here, and no link to VoyageCode or VesselName
                        // is kept.
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>Gets or sets the VoyageCode property</summary>
        public System.String VoyageCode
        {
            get
            {
                return this.Entity != null ? this.Entity.VoyageCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoyageCode, value))
                    {
                        // A voyage code that differs only in whitespace from the stored one is
                        // treated as a change.
                        this.Entity.VoyageCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyageCode);
                }
            }
        }

        /// <summary>Gets or sets the IsApplicableForDiscount property</summary>
        public System.Boolean IsApplicableForDiscount
        {
            get
            {
                // Plain bool defaults to false when there is no entity. A missing entity therefore
                // reads the same as an invoice not applicable for discount.
                return this.Entity != null ? this.Entity.IsApplicableForDiscount : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed and compared. Toggling to the value already stored does
                    // not mark dirty, but it still raises the notification.
                    if (!object.Equals(this.Entity.IsApplicableForDiscount, value))
                    {
                        this.Entity.IsApplicableForDiscount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsApplicableForDiscount);
                }
            }
        }

        /// <summary>Gets or sets the MemoExists property</summary>
        public System.Boolean MemoExists
        {
            get
            {
                return this.Entity != null ? this.Entity.MemoExists : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Setting MemoExists only changes the flag; it does not create or remove any
                    // memo.
                    if (!object.Equals(this.Entity.MemoExists, value))
                    {
                        this.Entity.MemoExists = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MemoExists);
                }
            }
        }

        /// <summary>Gets or sets the TravelDate property</summary>
        public System.Nullable<System.DateTime> TravelDate
        {
            get
            {
                return this.Entity != null ? this.Entity.TravelDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TravelDate, value))
                    {
                        // Like the other dates, the travel date is compared by ticks, including
                        // the time of day, and ignoring Kind.
                        this.Entity.TravelDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TravelDate);
                }
            }
        }

        /// <summary>Gets or sets the AirCoy property</summary>
        public System.String AirCoy
        {
            get
            {
                return this.Entity != null ? this.Entity.AirCoy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AirCoy, value))
                    {
                        // AirCoy is stored and compared as an ordinary string, using the rules
                        // shown for the other string fields.
                        this.Entity.AirCoy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AirCoy);
                }
            }
        }

        /// <summary>Gets or sets the VesselAux property</summary>
        public System.String VesselAux
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselAux : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselAux, value))
                    {
                        this.Entity.VesselAux = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselAux);
                }
            }
        }

        /// <summary>Gets or sets the SupplierTypeDescription property</summary>
        public System.String SupplierTypeDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierTypeDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierTypeDescription, value))
                    {
                        // Writing the description does not change SupplierType. The enum and its
                        // text are kept separately on the entity.
                        this.Entity.SupplierTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierTypeDescription);
                }
            }
        }

        /// <summary>Gets or sets the PromiseDate property</summary>
        public System.Nullable<System.DateTime> PromiseDate
        {
            get
            {
                return this.Entity != null ? this.Entity.PromiseDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PromiseDate, value))
                    {
                        // Null and a date are unequal, so the first assignment of a promise date
                        // always marks dirty.
                        this.Entity.PromiseDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PromiseDate);
                }
            }
        }

        /// <summary>Gets or sets the ApprovedDate property</summary>
        public System.Nullable<System.DateTime> ApprovedDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ApprovedDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovedDate, value))
                    {
                        // ApprovedDate and ApprovedOn are separate fields on the entity; setting
                        // one leaves the other unchanged.
                        this.Entity.ApprovedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApprovedDate);
                }
            }
        }

        /// <summary>Gets or sets the ManagementOffice property</summary>
        public System.String ManagementOffice
        {
            get
            {
                return this.Entity != null ? this.Entity.ManagementOffice : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ManagementOffice, value))
                    {
                        this.Entity.ManagementOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ManagementOffice);
                }
            }
        }

        /// <summary>Gets or sets the DocumentEttId property</summary>
        public System.String DocumentEttId
        {
            get
            {
                return this.Entity != null ? this.Entity.DocumentEttId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentEttId, value))
                    {
                        // DocumentEttId is kept apart from DocumentId; each has its own comparison
                        // and dirty check.
                        this.Entity.DocumentEttId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentEttId);
                }
            }
        }

        /// <summary>Gets or sets the IsProformaInv property</summary>
        public System.Nullable<System.Boolean> IsProformaInv
        {
            get
            {
                // As a bool?, this returns null when there is no entity, unlike the plain bool
                // properties, which return false.
                return this.Entity != null ? this.Entity.IsProformaInv : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // A bool? has three states. Null and false are unequal, so clearing a stored
                    // false to null, or setting false on an unset value, writes and marks dirty.
                    if (!object.Equals(this.Entity.IsProformaInv, value))
                    {
                        this.Entity.IsProformaInv = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsProformaInv);
                }
            }
        }

        /// <summary>Gets or sets the AstSubType property</summary>
        public System.String AstSubType
        {
            get
            {
                return this.Entity != null ? this.Entity.AstSubType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AstSubType, value))
                    {
                        this.Entity.AstSubType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AstSubType);
                }
            }
        }

        /// <summary>Gets or sets the ApprovedOn property</summary>
        public System.Nullable<System.DateTime> ApprovedOn
        {
            get
            {
                return this.Entity != null ? this.Entity.ApprovedOn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovedOn, value))
                    {
                        // Written only when the new date differs by ticks from the stored one; the
                        // dirty call follows the write.
                        this.Entity.ApprovedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApprovedOn);
                }
            }
        }

        /// <summary>Gets or sets the TranLineCount property</summary>
        public System.Int32 TranLineCount
        {
            get
            {
                // The no-entity default is 0, the same value as an entity with no transaction
                // lines.
                return this.Entity != null ? this.Entity.TranLineCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // No range or consistency check against DetailsCount is made; any int,
                    // negative values included, is written when it differs.
                    if (!object.Equals(this.Entity.TranLineCount, value))
                    {
                        this.Entity.TranLineCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TranLineCount);
                }
            }
        }

        /// <summary>Gets or sets the MultipleAccountCodes property</summary>
        public System.String MultipleAccountCodes
        {
            get
            {
                return this.Entity != null ? this.Entity.MultipleAccountCodes : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MultipleAccountCodes, value))
                    {
                        // The codes are stored as one string. No splitting or validation of the
                        // separate codes happens in this class.
                        this.Entity.MultipleAccountCodes = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is the last property's notification. Like the others, it fires on every
                    // assignment that reaches an existing entity, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => this.MultipleAccountCodes);
                }
            }
        }
    }
}
