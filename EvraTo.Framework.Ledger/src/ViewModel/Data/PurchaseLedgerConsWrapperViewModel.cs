/*
 * Wraps one purchase ledger invoice response so a grid row can show and edit it. Pass-through
 * properties read and write the wrapped entity, marking it dirty on real changes. Derived
 * read-only properties turn dates, document ids and detail counts into display strings and into
 * KPI levels for invoice age and due status. Two commands and a callout fetch more data on demand:
 * supplier contact details, navigation to the purchasing order, and account lines for the voucher.
 * The supplier lookup and Cleanup share `_supplierDetail`, and Cleanup releases it and the cached
 * commands before the base cleanup runs.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Ledger.Model;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Resource.DataTemplates;
using EvraTo.Framework.Resource;
using Messages = EvraTo.Framework.Ledger.Model.Messages;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    #region Wrapper

    /// <summary>
    /// Entity comes from the base wrapper. Every property below treats a null Entity as a normal
    /// state: it returns a default or null rather than throwing.
    /// </summary>
    public class PurchaseLedgerConsWrapperViewModel : BaseEntityWrapper<PurchaseLedgerInvConsResponse>, ICellLinkTemplate
    {

        #region Backing Field

        /// <summary>
        /// Holds the view model built from the last successful supplier lookup. GetSupplierDetail
        /// replaces or clears it, and Cleanup releases it.
        /// </summary>
        private CompanyEntityDetailsViewModel _supplierDetail;
        /// <summary>
        /// Among the constructors, only the entity-and-context one assigns this callout. It loads
        /// its rows through GetLineDetailsList.
        /// </summary>
        private CalloutViewModel<PurchaseLedgerConsWrapperViewModel, List<Lookup>> _accountDetails;

        #endregion

        #region Public Properties

        /// <summary>
        /// Every pass-through property from here to StatusCode has the same shape. The getter reads
        /// Entity, and the setter writes it, marks dirty only on a real change, and then raises its
        /// own PropertyChanged.
        /// </summary>
        public CompanyTypePriorityEnum SupplierType
        {
            get
            {
                // With no entity the result is the enum's zero value.
                return (Entity != null) ? Entity.SupplierType : default(CompanyTypePriorityEnum);
            }

            set
            {
                // Without an entity the assignment is dropped and no change notification is raised
                // at all.
                if (Entity != null)
                {
                    // object.Equals boxes both sides and compares their values, so assigning the
                    // same value leaves the dirty state untouched.
                    if (!object.Equals(Entity.SupplierType, value))
                    {
                        Entity.SupplierType = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound controls always re-read
                    // after an assignment.
                    RaisePropertyChanged(() => SupplierType);
                }
            }
        }

        /// <summary>
        /// AccountingCompanyOrderNumber and NavigateInvoiceOrder combine this value with
        /// InvoiceOrderNumber, and GetLineDetailsList combines it with VoucherNumber. The setter
        /// notifies only this property, not AccountingCompanyOrderNumber.
        /// </summary>
        public string AccountingCompanyID
        {
            get
            {
                return (Entity != null) ? Entity.AccountingCompanyID : null;
            }

            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change and marks the entity dirty.
                    if (!object.Equals(Entity.AccountingCompanyID, value))
                    {
                        Entity.AccountingCompanyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyID);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return (Entity != null) ? Entity.VesselName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string SupplierName
        {
            get
            {
                return (Entity != null) ? Entity.SupplierName : null;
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
                return (Entity != null) ? Entity.SupplierCode : null;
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

        public string CurrencyID
        {
            get
            {
                return (Entity != null) ? Entity.CurrencyID : null;
            }

            set
            {
                if (Entity != null)
                {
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
        /// Comparing decimal? values goes by numeric value, not scale. Setting 1.00 when 1.0 is
        /// stored is equal, so nothing is marked dirty, and null against null is also equal.
        /// </summary>
        public decimal? Amount
        {
            get
            {
                return (Entity != null) ? Entity.Amount : default(decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public decimal? AmountBase
        {
            get
            {
                return (Entity != null) ? Entity.AmountBase : default(decimal?);
            }

            set
            {
                if (Entity != null)
                {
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
        /// Once this has a value, OverDueStatus reports KPI.None whatever the due date is.
        /// </summary>
        public DateTime? DatePaidLedger
        {
            get
            {
                return (Entity != null) ? Entity.DatePaidLedger : default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks, so the same day with a different time of
                    // day is a change and marks dirty.
                    if (!object.Equals(Entity.DatePaidLedger, value))
                    {
                        Entity.DatePaidLedger = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatePaidLedger);
                }
            }
        }

        public string PayRunNo
        {
            get
            {
                return (Entity != null) ? Entity.PayRunNo : null;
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

        public string InvoiceNumber
        {
            get
            {
                return (Entity != null) ? Entity.InvoiceNumber : null;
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
        /// Drives InvoiceAge and through it AgedDaysStatus and AgedDaysDescription. Those read only
        /// the date part, so a time-of-day change here does not alter them.
        /// </summary>
        public DateTime? DateInvoice
        {
            get
            {
                return (Entity != null) ? Entity.DateInvoice : default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateInvoice, value))
                    {
                        Entity.DateInvoice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateInvoice);
                }
            }
        }

        public DateTime? DatePostedLedger
        {
            get
            {
                return (Entity != null) ? Entity.DatePostedLedger : default(DateTime?);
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
        /// OverDueStatus and OverDueStatusDescription are computed from this date compared with
        /// today.
        /// </summary>
        public DateTime? DateInvoiceDue
        {
            get
            {
                return (Entity != null) ? Entity.DateInvoiceDue : default(DateTime?);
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

        public DateTime? RecordedDate
        {
            get
            {
                return (Entity != null) ? Entity.RecordedDate : default(DateTime?);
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
        /// Together with AccountingCompanyID this is the key GetLineDetailsList needs. It is also
        /// copied into each returned line's LongDescription.
        /// </summary>
        public string VoucherNumber
        {
            get
            {
                return (Entity != null) ? Entity.VoucherNumber : null;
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

        public string Status
        {
            get
            {
                return (Entity != null) ? Entity.Status : null;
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

        public string VoucherType
        {
            get
            {
                return (Entity != null) ? Entity.VoucherType : null;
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

        public string VoucherTypeDesc
        {
            get
            {
                return (Entity != null) ? Entity.VoucherTypeDesc : null;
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
        /// VesselDocumentId, IsDocumentAvailable and DocumentVisibility derive from this value. The
        /// setter does not notify them, and RaiseReadOnlyProperty exists to do so.
        /// </summary>
        public string DocumentId
        {
            get
            {
                return (Entity != null) ? Entity.DocumentId : null;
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

        public string InvoiceHeaderId
        {
            get
            {
                return (Entity != null) ? Entity.InvoiceHeaderId : null;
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
        /// IsRemittanceDocumentAvailable derives from this value. RaiseReadOnlyProperty does not
        /// include it.
        /// </summary>
        public string RemittanceAdviceDocumentId
        {
            get
            {
                return (Entity != null) ? Entity.RemittanceAdviceDocumentId : null;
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
        /// An empty order number makes AccountingCompanyOrderNumber null and stops
        /// NavigateInvoiceOrder from navigating.
        /// </summary>
        public string InvoiceOrderNumber
        {
            get
            {
                return (Entity != null) ? Entity.InvoiceOrderNumber : null;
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

        public string JournalType
        {
            get
            {
                return (Entity != null) ? Entity.JournalType : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        /// <summary>
        /// CanShowLink treats an origin of exactly "P" as linkable whatever AstId holds.
        /// </summary>
        public string InhOrigin
        {
            get
            {
                return (Entity != null) ? Entity.InhOrigin : null;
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
        /// CanShowLink compares this value with the keys of two AccountsSourceType members.
        /// </summary>
        public string AstId
        {
            get
            {
                return (Entity != null) ? Entity.AstId : null;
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

        /// <summary>
        /// Without an entity this reads as false.
        /// </summary>
        public bool IsApplicableForDiscount
        {
            get
            {
                return (Entity != null) ? Entity.IsApplicableForDiscount : default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApplicableForDiscount, value))
                    {
                        Entity.IsApplicableForDiscount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForDiscount);
                }
            }
        }

        public string  SupplierTypeDescription
        {
            get
            {
                return (Entity != null) ? Entity.SupplierTypeDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierTypeDescription, value))
                    {
                        Entity.SupplierTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierTypeDescription);
                }
            }
        }
        public DateTime? PromiseDate
        {
            get
            {
                return (Entity != null) ? Entity.PromiseDate : default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromiseDate, value))
                    {
                        Entity.PromiseDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromiseDate);
                }
            }
        }

        public string DocumentEttId
        {
            get
            {
                return (Entity != null) ? Entity.DocumentEttId : null;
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
        /// <summary>
        /// A nullable integer; without an entity the getter yields null.
        /// </summary>
        public int? StatusCode
        {
            get
            {
                return (Entity != null) ? Entity.StatusCode : default(int?);
            }

            set
            {
                if (Entity != null)
                {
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
        /// True when AstId equals the key of either AccountsSourceType member checked here, or when
        /// InhOrigin is "P". Without an entity it is false.
        /// </summary>
        public bool CanShowLink
        {
            get
            {
                // EnumsHelper.GetKeyValue is evaluated on every read, and == compares the strings
                // ordinally and case-sensitively.
                return (Entity != null) ? (((Entity.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.OnBoardService) ||
                            Entity.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.TMSAInvoice)) ||
                            Entity.InhOrigin == "P"))
                            : false;
            }
        }
        /// <summary>
        /// Yields an empty string rather than null when the entity has no DocumentId. Null appears
        /// only when there is no entity.
        /// </summary>
        public string VesselDocumentId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.DocumentId ?? "";
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// "Y" or an empty string is meant for display, not as a boolean. An id of only spaces
        /// counts as present here.
        /// </summary>
        public string IsDocumentAvailable
        {
            get
            {
                if (Entity != null)
                {
                    if (!string.IsNullOrEmpty(Entity.DocumentId))
                    {
                        return "Y";
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Uses IsNullOrWhiteSpace, unlike IsDocumentAvailable. A DocumentId of "  " therefore
        /// gives "No" here but "Y" there.
        /// </summary>
        public string  DocumentVisibility
        {
            get
            {
                if (Entity != null)
                {
                    if (string.IsNullOrWhiteSpace(Entity.DocumentId))
                    {
                        return "No";
                    }
                    else
                    {
                        return "Yes";
                    }
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Follows the same "Y" or empty-string convention as IsDocumentAvailable, but for
        /// RemittanceAdviceDocumentId.
        /// </summary>
        public string IsRemittanceDocumentAvailable
        {
            get
            {
                if (Entity != null)
                {
                    if (!string.IsNullOrEmpty(Entity.RemittanceAdviceDocumentId))
                    {
                        return "Y";
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// "No" only when an entity exists and its flag is null or false. With no entity the
        /// condition fails and the result is "Yes".
        /// </summary>
        public string IsProformaInv
        {
            get
            {
                if (Entity != null && (Entity.IsProformaInv == null || Entity.IsProformaInv == false))
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
        }

        /// <summary>
        /// Buckets InvoiceAge into four KPI levels. For example, an invoice dated 45 days ago is
        /// Average, one dated 75 days ago is Critical, and one dated 91 days ago is Unsafe.
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                var age = InvoiceAge;
                // InvoiceAge never returns null, so these lifted comparisons always see a number.
                // Because ages are whole days, the 60 and 61 boundaries leave no gap.
                if (age < 30)
                {
                    return KPI.Safe;
                }
                else if (age >= 30 && age <= 60)
                {
                    return KPI.Average;
                }
                else if (age >= 61 && age <= 90)
                {
                    return KPI.Critical;
                }
                else
                {
                    return KPI.Unsafe;
                }
            }
        }

        /// <summary>
        /// Maps each AgedDaysStatus level to fixed text matching its band. Each comparison re-reads
        /// AgedDaysStatus and so recomputes the age from the clock.
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                if (AgedDaysStatus == KPI.Safe)
                {
                    return "Aged days < 30 days.";
                }
                else if (AgedDaysStatus == KPI.Average)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (AgedDaysStatus == KPI.Critical)
                {
                    return "Aged days is in range 61 - 90 days.";
                }
                else
                {
                    return "Aged days > 90 days.";
                }
            }
        }

        /// <summary>
        /// Whole days from the invoice date to today, clamped at zero. With no entity or no invoice
        /// date the age is 0, so AgedDaysStatus reports Safe.
        /// </summary>
        public int? InvoiceAge
        {
            get
            {
                // Both sides use only the date part. An invoice stamped late yesterday is 1 day
                // old, and one dated 10 days ahead gives -10, which the next line turns into 0.
                var age = (Entity != null && Entity.DateInvoice.HasValue) ? 
                    (DateTime.Now.Date.Subtract(Entity.DateInvoice.Value.Date).Days) : 0;
                return age < 0 ? 0 : age;
            }
        }

        /// <summary>
        /// A null, zero or negative value on the entity all come out as 0.
        /// </summary>
        public int SupplierCreditDays
        {
            get
            {
                if (Entity != null && Entity.SupplierCreditDays.HasValue && Entity.SupplierCreditDays.Value > 0)
                {
                    return Entity.SupplierCreditDays.Value;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Three outcomes: KPI.Unsafe when the due date has passed, KPI.Critical when it is today
        /// or within the configured threshold, and KPI.None otherwise or when already paid.
        /// </summary>
        public KPI OverDueStatus
        {
            get
            {
                if (Entity != null && Entity.DateInvoiceDue.HasValue)
                {
                    // Checked before the date arithmetic, so a paid invoice is never flagged
                    // whatever its due date.
                    if (Entity.DatePaidLedger.HasValue)
                    {
                        return KPI.None;
                    }

                    // Due date minus today; a due date 3 days ago gives -3, which is Unsafe.
                    if (Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days < 0)
                    {
                        return KPI.Unsafe;
                    }

                    // With a threshold of 7, a due date 5 days ahead gives 5 and is Critical,
                    // while one 10 days ahead falls through to None. The threshold is read from
                    // global settings on every evaluation.
                    if (Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold &&
                        Entity.DateInvoiceDue.Value.Date.Subtract(DateTime.Now.Date).Days >= 0)
                    {
                        return KPI.Critical;
                    }
                }
                return KPI.None;
            }
        }

        /// <summary>
        /// Uses the day count today minus due date, the reverse of OverDueStatus. Three days
        /// overdue passes 3, while a due date 5 days ahead passes -5 to the in-range message.
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                if (OverDueStatus == KPI.Unsafe)
                {
                    // Dereferencing DateInvoiceDue here holds because OverDueStatus returns Unsafe
                    // or Critical only when an entity and a due date exist.
                    return string.Format(Messages.AlreadyOverDueMessage(DateTime.Now.Date.Subtract(Entity.DateInvoiceDue.Value.Date).Days));
                }
                else if (OverDueStatus == KPI.Critical)
                {
                    return string.Format(Messages.InOverDueRangeMessage(DateTime.Now.Date.Subtract(Entity.DateInvoiceDue.Value.Date).Days));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// For company "AC1" and order "123" this yields "AC1 - 123". It is null whenever the order
        /// number is null or empty, even if the company id is set.
        /// </summary>
        public string AccountingCompanyOrderNumber
        {
            get
            {
                return (Entity != null && !string.IsNullOrEmpty(Entity.InvoiceOrderNumber)) ? (Entity.AccountingCompanyID + " - " + Entity.InvoiceOrderNumber) : null;
            }
        }
        /// <summary>
        /// MvvmLight Set raises PropertyChanged only when the new reference differs from the stored
        /// one.
        /// </summary>
        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get
            {
                return _supplierDetail;
            }

            set
            {
                Set(() => SupplierDetail, ref _supplierDetail, value);
            }
        }
        /// <summary>
        /// DetailsCount picks the display: 1 shows the single account number, 0 shows nothing, and
        /// any other count, including 2 or more, shows the "&lt;Multiple&gt;" marker.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                if (Entity != null)
                {
                    if (Entity.DetailsCount == 1)
                    {
                        return Entity.MaxAccountNumber;
                    }
                    else if (Entity.DetailsCount == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return "<Multiple>";
                    }
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Surrounding whitespace is trimmed, and text made only of whitespace becomes null.
        /// </summary>
        public string InvoiceDescription
        {
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.InvoiceText))
                {
                    return Entity.InvoiceText.Trim();
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// The callout passes this wrapper and a cancellation token to GetLineDetailsList when it
        /// loads.
        /// </summary>
        public CalloutViewModel<PurchaseLedgerConsWrapperViewModel, List<Lookup>> AccountDetails
        {
            get
            {
                return _accountDetails;
            }

            set
            {
                Set(() => AccountDetails, ref _accountDetails, value);
            }

        }
        #endregion

        #region Command

        private RelayCommand<string> _getSupplierDetailCommand;
        /// <summary>
        /// Created on first read and cached. Cleanup clears the cache, so a later read builds a new
        /// command. Its parameter is the supplier id to look up.
        /// </summary>
        public RelayCommand<string> GetSupplierCommand
        {
            get
            {
                return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }

        private RelayCommand<PurchaseLedgerConsWrapperViewModel> _navigateToInvoiceOrderCommand;
        /// <summary>
        /// The handler works on the wrapper passed as the command parameter, which need not be this
        /// instance.
        /// </summary>
        public RelayCommand<PurchaseLedgerConsWrapperViewModel> NavigateToInvoiceOrderCommand
        {
            get
            {
                return _navigateToInvoiceOrderCommand ?? (_navigateToInvoiceOrderCommand = new RelayCommand<PurchaseLedgerConsWrapperViewModel>(NavigateInvoiceOrder));
            }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Chains to the three-argument constructor with dirty marking started, then builds the
        /// callout. By this point the base constructor has set NavigationContext.
        /// </summary>
        public PurchaseLedgerConsWrapperViewModel(PurchaseLedgerInvConsResponse entity, INavigationContext context)
            : this (entity, context, true)
        {
            AccountDetails = new CalloutViewModel<PurchaseLedgerConsWrapperViewModel, List<Lookup>>(NavigationContext, GetLineDetailsList);
        }
        /// <summary>
        /// Passes false where the context-only constructors pass true, since an existing entity is
        /// supplied rather than a new empty one.
        /// </summary>
        public PurchaseLedgerConsWrapperViewModel(PurchaseLedgerInvConsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public PurchaseLedgerConsWrapperViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Starts from a new empty response, so Entity is never null for wrappers built this way.
        /// </summary>
        public PurchaseLedgerConsWrapperViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PurchaseLedgerInvConsResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Nothing in this constructor assigns an entity or the AccountDetails callout.
        /// </summary>
        public PurchaseLedgerConsWrapperViewModel()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// async void, because it runs as a command handler. Exceptions from the lookup are caught
        /// inside, so none propagate out of the void method. A null id does nothing and
        /// leaves the previous SupplierDetail in place.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            // A null id returns before touching the busy count or the token.
            if (selectedSupplierId != null)
            {
                // The previous detail view model is cleaned up before the new lookup starts, even
                // if that lookup later yields nothing.
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }

                // The earlier lookup's token is released before a new one is created, so each
                // lookup runs under its own token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                CompanyEntityDetails result = null;
                // Raises the busy count before the call, balanced by RemoveIsBusy below.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException) { }
                catch (Exception) { }
                // Runs after success, cancellation or a failed lookup, so the busy count stays
                // balanced.
                RemoveIsBusy();

                // Cancellation and failures both leave result null, which skips this block and
                // leaves SupplierDetail as it was.
                if (result != null)
                {
                    // A company with all nine contact fields empty yields no details view model,
                    // so there is nothing to show rather than an empty card.
                    if (string.IsNullOrEmpty(result.CmpAddr) && string.IsNullOrEmpty(result.CmpTown) && string.IsNullOrEmpty(result.CmpState) &&
                        string.IsNullOrEmpty(result.CmpPostCode) && string.IsNullOrEmpty(result.CmpTelephone) && string.IsNullOrEmpty(result.CmpMobile) &&
                        string.IsNullOrEmpty(result.CmpFax) && string.IsNullOrEmpty(result.CmpEmail) && string.IsNullOrEmpty(result.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        // The new view model shares this wrapper's navigation context.
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }
            }
        }


        /// <summary>
        /// Opens the purchasing order for the given row. It does nothing unless the row, its
        /// entity, its order number and its accounting company id are all present.
        /// </summary>
        private void NavigateInvoiceOrder(PurchaseLedgerConsWrapperViewModel selectedInvoiceOrderDetails)
        {
            if (selectedInvoiceOrderDetails != null &&
                selectedInvoiceOrderDetails.Entity != null &&
                !string.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber) &&
                !string.IsNullOrEmpty(selectedInvoiceOrderDetails.Entity.AccountingCompanyID))
            {
                // The order number and the accounting company id are passed in that order.
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedInvoiceOrderDetails.Entity.InvoiceOrderNumber, selectedInvoiceOrderDetails.Entity.AccountingCompanyID);
            }
        }

        /// <summary>
        /// Call after changing DocumentId so bindings re-read the three values derived from it,
        /// since the DocumentId setter raises only its own change.
        /// </summary>
        public void RaiseReadOnlyProperty()
        {
            RaisePropertyChanged(() => VesselDocumentId);
            RaisePropertyChanged(() => IsDocumentAvailable);
            RaisePropertyChanged(() => DocumentVisibility);
        }

        /// <summary>
        /// Loader for the AccountDetails callout. It returns null when the company id or voucher
        /// number is missing, and otherwise returns whatever the accounts service gives.
        /// </summary>
        private async Task<List<Lookup>> GetLineDetailsList(PurchaseLedgerConsWrapperViewModel param, CancellationToken token)
        {
            List<Lookup> result = null;
            // Both keys must be non-empty before the service is called. A row with no voucher
            // number makes no request.
            if (param != null && param.Entity != null && !string.IsNullOrEmpty(param.Entity.AccountingCompanyID) &&
                !string.IsNullOrEmpty(param.Entity.VoucherNumber))
            {
                // Nothing here catches exceptions, so a failed or cancelled request surfaces to
                // the callout that awaited this method.
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(param.Entity.AccountingCompanyID,
                                                                                                    param.Entity.VoucherNumber,
                                                                                                    token);
                // An empty list skips the loop and is returned unchanged. The callout receives an
                // empty list, not null.
                if (result != null && result.Any())
                {
                    // Overwrites every line's LongDescription with the voucher number, replacing
                    // whatever the service returned in it.
                    result.ForEach(x => x.LongDescription = param.Entity.VoucherNumber);
                }
            }
            // Null means either that the keys were missing or that the service itself returned
            // null.
            return result;
        }
        #endregion

        #region Clean Up

        /// <summary>
        /// Clean Up all the ViewModel
        /// </summary>
        public override void Cleanup()
        {
            // The supplier detail is cleaned up and dropped, so a later GetSupplierDetail call
            // starts from nothing.
            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }
            // Clearing the cached command makes the GetSupplierCommand getter build a new one if
            // it is read again.
            _getSupplierDetailCommand = null;

            _navigateToInvoiceOrderCommand = null;
            // Call the base class cleanup
            base.Cleanup();
        }
        #endregion
    }
    #endregion
}
