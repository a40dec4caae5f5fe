/*
 * Presents one sales invoice row of a search result, adding values worked out from the invoice for
 * display: date-only dates, the customer name with its code, an overdue KPI and message,
 * first-line previews of notes and rejection reason, AP and HOB states, and memo and document
 * markers. The worked-out getters read base-class data on every access rather than storing
 * results, while the flags set from outside go through Set so bound views are notified.
 * RequiredAuthLevel is filled only when SetRequiredAuthLevel is called with the accounting
 * company's limits. The customer callout is built by the entity constructor and released in
 * Cleanup.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.SalesInvoicing.Model;
using Messages = EvraTo.Framework.SalesInvoicing.Model.Messages;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Sales Invoice Detail View Model.
    /// </summary>
    public class SalesInvoiceSearchDetailViewModel : SalesInvoiceDetailViewModel
    {
        #region Fields.

        private int? _requiredAuthLevel;
        private string _functionalCurrency;
        private bool _isVessel;
        /// <summary>
        /// A plain public field rather than a property, so assigning it raises no change
        /// notification.
        /// </summary>
        public string AccountingCompanyId;
        private string _invoiceStatusDescription;
        private decimal _displayAmount;
        private decimal _displayAmountUSD;
        private bool _isCreateAPEnabled;
        private bool _isHOBInvEnabled;
        private bool _isMasterInvoice;
        private bool _isInvoiceReversedByCreditNote;

        #endregion

        #region Properties.

        /// <summary>
        /// Strips the time of day so date-only grids and filters compare whole days; a null
        /// InvoiceDate passes through as null.
        /// </summary>
        public DateTime? InvoiceDatePart
        {
            get
            {
                if (InvoiceDate.HasValue) return InvoiceDate.Value.Date;
                return InvoiceDate;
            }
        }

        /// <summary>
        /// Same as InvoiceDatePart but for DueDate: for example, a due date with a 14:30 time comes
        /// back at midnight of the same day.
        /// </summary>
        public DateTime? DueDatePart
        {
            get
            {
                if (DueDate.HasValue) return DueDate.Value.Date;
                return DueDate;
            }
        }

        /// <summary>
        /// Gets or sets the customer detail.
        /// </summary>
        public CalloutViewModel<string, CompanyEntityDetails> CustomerDetail { get; private set; }

        /// <summary>
        /// Appends the code in brackets only when it has visible text, e.g. name "Name" and code
        /// "42" give "Name(42)", while a null, empty or blank code gives the name alone.
        /// </summary>
        public string ClientCompanyAndCoy
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ClientCoyId))
                    return ClientCompanyName + "(" + ClientCoyId + ")";
                else
                    return ClientCompanyName;
            }

        }

        /// <summary>
        /// Gets or sets the required authentication level.
        /// </summary>
        public int? RequiredAuthLevel
        {
            get
            {
                return _requiredAuthLevel;
            }

            set
            {
                Set(() => RequiredAuthLevel, ref _requiredAuthLevel, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the SalesInvoiceSearchDetailViewModel class.
        /// </summary>
        public SalesInvoiceSearchDetailViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SalesInvoiceSearchDetailViewModel class over an invoice
        /// of a search; the customer callout loads the customer's company details on demand.
        /// </summary>
        public SalesInvoiceSearchDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, EvraTo.Contracts.Custom.Accounts.SalesInvoiceDetail entity)
            : base(entity, context)
        {
            // The loader passes the callout's key and token straight to the maintainer service.
            // The parameterless constructor never creates this callout, so CustomerDetail stays
            // null there, which Cleanup allows for.
            CustomerDetail = new CalloutViewModel<string, CompanyEntityDetails>(NavigationContext, (customerId, token) => VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(customerId, token));
        }

        /// <summary>
        /// Gets or set the _functionalCurrency.
        /// </summary>
        public string FunctionalCurrency
        {
            get 
            {
                return _functionalCurrency;
            }
            set
            {
                Set(() => FunctionalCurrency, ref _functionalCurrency, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is vessel.
        /// </summary>
        public bool IsVessel
        {
            get
            {
                return _isVessel;
            }

            set
            {
                Set(() => IsVessel, ref _isVessel, value);
            }
        }

        /// <summary>
        /// Gets or set the InvoiceStatusDescription.
        /// </summary>
        public string InvoiceStatusDescription
        {
            get
            {
                return _invoiceStatusDescription;
            }
            set
            {
                Set(() => InvoiceStatusDescription, ref _invoiceStatusDescription, value);
            }
        }

        /// <summary>
        /// Gets overdue status.
        /// </summary>
        public KPI OverDueStatus
        {
            get
            {
                // Without a due date the status falls through to None. Both dates are cut to the
                // day, so the time of day never shifts the count.
                if (DueDate.HasValue)
                {
                    // Days left until the due date; negative means the invoice is already past
                    // due, e.g. due three days ago gives -3 and so Bad.
                    if ((int)DueDate.Value.Date.Subtract(DateTime.Now.Date).TotalDays < 0)
                    {
                        return KPI.Bad;
                    }
                    else if ((int)DueDate.Value.Date.Subtract(DateTime.Now.Date).TotalDays <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold && (int)DueDate.Value.Date.Subtract(DateTime.Now.Date).TotalDays >= 0)
                    {
                        // Reached when the days left are from 0 to the global overdue threshold
                        // inclusive, e.g. due in 2 days with a threshold of 5; due in 10 days with
                        // that threshold ends as None.
                        return KPI.Warning;
                    }
                }

                return KPI.None;
            }
        }

        /// <summary>
        /// Gets overdue status description.
        /// </summary>
        public string OverDueStatusDescription
        {
            get
            {
                // DueDate.Value is read only in the Bad and Warning branches, which OverDueStatus
                // returns only when DueDate has a value, so None never touches it.
                if (OverDueStatus == KPI.Bad) //invoice already overdue
                {
                    // The count here is today minus the due date, so an invoice due three days ago
                    // passes 3 to the message.
                    return
                        string.Format(
                            Messages.AlreadyOverDueMessage(
                                (int)DateTime.Now.Date.Subtract(DueDate.Value.Date).TotalDays));
                }
                else if (OverDueStatus == KPI.Warning)
                {
                    // With the same subtraction a Warning invoice passes zero or a negative count,
                    // e.g. -2 for one due in two days.
                    return
                        string.Format(
                            Messages.InOverDueRangeMessage(
                                (int)DateTime.Now.Date.Subtract(DueDate.Value.Date).TotalDays));
                }

                // No message for a None status, including invoices without a due date.
                return null;
            }
        }

        /// <summary>
        /// Gets the InvoiceNotesTrimWrapper.
        /// </summary>
        public string InvoiceNotesTrimWrapper
        {
            get
            {
                // Reading this getter changes InvoiceNotes itself: leading line breaks are removed
                // and written back to the property.
                if (this.InvoiceNotes != null)
                {
                    //Trim leading line breaks.
                    while (this.InvoiceNotes.Length > 0 && (this.InvoiceNotes[0] == '\n' || this.InvoiceNotes[0] == '\r'))
                    {
                        // TrimStart drops every leading copy of the first character, so the loop
                        // runs again when carriage returns and line feeds alternate, e.g.
                        // "\r\n\r\nText" is reduced to "Text" in a few passes.
                        this.InvoiceNotes = this.InvoiceNotes.TrimStart(new char[] { this.InvoiceNotes[0] });
                    }

                    string trimText = null;
                    //read only the first line.
                    int firstLineEnd = this.InvoiceNotes.IndexOf('\n');
                    // After the leading trim a line feed can no longer be at index 0. A line feed
                    // at index 1 or none at all leaves the whole text returned unchanged.
                    if (firstLineEnd > 1)
                    {
                        // Cuts off the character before the line feed as well, which is the
                        // carriage return in CRLF text: "Paid\r\nlate" has its line feed at 5, so
                        // Substring(0, 4) gives "Paid" and the result is "Paid...".
                        trimText = this.InvoiceNotes.Substring(0, firstLineEnd - 1) + "...";
                    }

                    // An empty string, or text with no line feed past index 1, is returned whole.
                    return trimText ?? this.InvoiceNotes;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets invoice reject reson trim wrapper.
        /// </summary>
        public string InvoiceRejectReasonTrimWrapper
        {
            get
            {
                // Works like InvoiceNotesTrimWrapper but leaves leading line breaks in place and
                // never changes ReasonForRejection, so a reason that starts with a line break is
                // returned whole.
                if (this.ReasonForRejection != null)
                {
                    string trimText = null;
                    //read only the first line.
                    int firstLineEnd = this.ReasonForRejection.IndexOf('\n');
                    if (firstLineEnd > 1)
                    {
                        // "Wrong PO\r\nsee mail" has its line feed at 9, so this yields "Wrong
                        // PO...".
                        trimText = this.ReasonForRejection.Substring(0, firstLineEnd - 1) + "...";
                    }

                    return trimText ?? this.ReasonForRejection;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Set from outside; nothing shown here derives it from the invoice amounts.
        /// </summary>
        public decimal DisplayAmount
        {
            get
            {
                return _displayAmount;
            }
            set
            {
                Set(() => DisplayAmount, ref _displayAmount, value);
            }
        }

        public decimal DisplayAmountUSD
        {
            get
            {
                return _displayAmountUSD;
            }
            set
            {
                Set(() => DisplayAmountUSD, ref _displayAmountUSD, value);
            }

        }

        public bool IsCreateAPEnabled
        {
            get
            {
                return _isCreateAPEnabled;
            }
            set
            {
                Set(() => IsCreateAPEnabled, ref _isCreateAPEnabled, value);
            }
        }

        public bool IsHOBInvEnabled
        {
            get
            {
                return _isHOBInvEnabled;
            }
            set
            {
                Set(() => IsHOBInvEnabled, ref _isHOBInvEnabled, value);
            }
        }

        public APEnableEnum APEnable
        {
            get
            {
                // A null validity flag means the company's AP state is unknown, which gives
                // CannotEnableAP whatever IsCreateAPInvoice holds.
                if (IsAccountingCompanyAPValid != null)
                {
                    // The two halves cover both validity values, so any invoice already marked for
                    // AP creation reports APEnabled.
                    if ((IsAccountingCompanyAPValid.Value && IsCreateAPInvoice) ||
                        (!IsAccountingCompanyAPValid.Value && IsCreateAPInvoice))
                    {
                        return APEnableEnum.APEnabled;
                    }
                    else if (IsAccountingCompanyAPValid.Value && !IsCreateAPInvoice)
                    {
                        // Valid company but not yet marked for AP creation, so AP can still be
                        // switched on.
                        return APEnableEnum.CanEnableAP;
                    }
                    else
                    {
                        // Reached only when the company is invalid and the invoice is not marked
                        // for AP creation.
                        return APEnableEnum.APDisabled;
                    }
                }
                else
                {
                    return APEnableEnum.CannotEnableAP;
                }
            }
        }

        public IsHOBInvEnum HOBInvEnable
        {
            get
            {
                // Only a value of exactly true gives IsHOBInv; every other value maps to
                // NotHOBInv.
                if (IsHOBInv == true)
                {
                    return IsHOBInvEnum.IsHOBInv;
                }
                else
                {
                    return IsHOBInvEnum.NotHOBInv;
                }
            }
        }

        public bool IsMasterInvoice
        {
            get
            {
                return _isMasterInvoice;
            }
            set
            {
                Set(() => IsMasterInvoice, ref _isMasterInvoice, value);
            }
        }

        public string MemoText
        {
            get
            {
                // A null Entity or a false MemoExists both give an empty marker rather than null.
                if (Entity != null && Entity.MemoExists)
                {
                    return "M";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string DocId
        {
            get
            {
                // Either a non-zero document count or a non-empty document id is enough; DocId
                // shows "Yes"/"No" while IsDocumentAvailable uses the same test with "Y" and an
                // empty string.
                if (Entity != null && (Entity.DocumentCount > 0 || !String.IsNullOrEmpty(Entity.InvoiceDocumentId)))
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        public string IsDocumentAvailable
        {
            get
            {
                if (Entity != null && (Entity.DocumentCount > 0 || !String.IsNullOrEmpty(Entity.InvoiceDocumentId)))
                {
                    return "Y";
                }
                else
                {
                    return "";
                }
            }
        }

        public bool IsInvoiceReversedByCreditNote
        {
            get
            {
                return _isInvoiceReversedByCreditNote;
            }
            set
            {
                Set(() => IsInvoiceReversedByCreditNote, ref _isInvoiceReversedByCreditNote, value);
            }
        }

        public void SetRequiredAuthLevel(AcccompanyextraInfoResponse authLimits)
        {
            // With no limits or no USD amount nothing is assigned, so RequiredAuthLevel keeps
            // whatever value it held before.
            if (authLimits != null && AmountUSD != null)
            {
                // Credit invoices are judged against the credit-note limits and all others against
                // the sales-invoice limits; both ladders follow the same rules.
                if (IsCreditInvoice)
                {
                    // For a supplier/customer e-group invoice, any credit-note limit that is not
                    // null, zero included, makes level 1 enough whatever the amount; with all five
                    // null the amount ladder below decides.
                    if (IsSupplierCustomerEgroup
                        && !(authLimits.AceSalesCreditNoteLimit5 == null
                        && authLimits.AceSalesCreditNoteLimit4 == null
                        && authLimits.AceSalesCreditNoteLimit3 == null
                        && authLimits.AceSalesCreditNoteLimit2 == null
                        && authLimits.AceSalesCreditNoteLimit1 == null))
                    {
                        // The ladder is tried from level 5 down and the first match wins. Math.Abs
                        // is used so negative credit amounts are judged by size.
                        RequiredAuthLevel = 1;
                    }
                    else if (authLimits.AceSalesCreditNoteLimit5 != null
                            && authLimits.AceSalesCreditNoteLimit5 != 0
                            && authLimits.AceSalesCreditNoteLimit4 != null
                            && authLimits.AceSalesCreditNoteLimit4 != 0
                            && Math.Abs(AmountUSD.Value) > authLimits.AceSalesCreditNoteLimit4.Value)
                    {
                        // Level 5 needs limits 5 and 4 set and non-zero and the amount above limit
                        // 4; the value of limit 5 itself is never compared.
                        RequiredAuthLevel = 5;
                    }
                    else if (authLimits.AceSalesCreditNoteLimit4 != null
                            && authLimits.AceSalesCreditNoteLimit4 != 0
                            && authLimits.AceSalesCreditNoteLimit3 != null
                            && authLimits.AceSalesCreditNoteLimit3 != 0
                            && (Math.Abs(AmountUSD.Value) > authLimits.AceSalesCreditNoteLimit3.Value
                            && Math.Abs(AmountUSD.Value) <= authLimits.AceSalesCreditNoteLimit4.Value
                            || (Math.Abs(AmountUSD.Value) > authLimits.AceSalesCreditNoteLimit4.Value
                            && (authLimits.AceSalesCreditNoteLimit5 == null || (authLimits.AceSalesCreditNoteLimit5 != null
                            && authLimits.AceSalesCreditNoteLimit5.Value == 0)))))
                    {
                        // Level 4: amount above limit 3 and up to limit 4, or above limit 4 when
                        // limit 5 is missing or zero. && binds tighter than ||, so the null and
                        // zero checks on limits 4 and 3 apply to both parts.
                        RequiredAuthLevel = 4;
                    }
                    else if (authLimits.AceSalesCreditNoteLimit3 != null
                            && authLimits.AceSalesCreditNoteLimit3 != 0
                            && authLimits.AceSalesCreditNoteLimit2 != null
                            && authLimits.AceSalesCreditNoteLimit2 != 0
                            && (Math.Abs(AmountUSD.Value) > authLimits.AceSalesCreditNoteLimit2.Value
                            && Math.Abs(AmountUSD.Value) <= authLimits.AceSalesCreditNoteLimit3.Value
                            || (Math.Abs(AmountUSD.Value) > authLimits.AceSalesCreditNoteLimit3.Value
                            && (authLimits.AceSalesCreditNoteLimit4 == null || (authLimits.AceSalesCreditNoteLimit4 != null
                            && authLimits.AceSalesCreditNoteLimit4.Value == 0)))))
                    {
                        // Example: limits 1000, 5000, 20000 and no limits 4 or 5; an amount of
                        // -7000 has size 7000, above 5000 and up to 20000, so level 3. 30000 also
                        // lands here because limit 4 is missing.
                        RequiredAuthLevel = 3;
                    }
                    else if (authLimits.AceSalesCreditNoteLimit2 != null
                            && authLimits.AceSalesCreditNoteLimit2 != 0
                            && authLimits.AceSalesCreditNoteLimit1 != null
                            && authLimits.AceSalesCreditNoteLimit1 != 0
                            && (Math.Abs(AmountUSD.Value) > authLimits.AceSalesCreditNoteLimit1.Value
                            && Math.Abs(AmountUSD.Value) <= authLimits.AceSalesCreditNoteLimit2.Value
                            || (Math.Abs(AmountUSD.Value) > authLimits.AceSalesCreditNoteLimit2.Value
                            && (authLimits.AceSalesCreditNoteLimit3 == null
                            || (authLimits.AceSalesCreditNoteLimit3 != null
                            && authLimits.AceSalesCreditNoteLimit3.Value == 0)))))
                    {
                        // Level 2 needs limits 2 and 1 set and non-zero. With the limits above,
                        // 3000 is above 1000 and up to 5000 and lands here.
                        RequiredAuthLevel = 2;
                    }
                    else if (authLimits.AceSalesCreditNoteLimit1 != null
                            && authLimits.AceSalesCreditNoteLimit1 != 0
                            && (Math.Abs(AmountUSD.Value) <= authLimits.AceSalesCreditNoteLimit1.Value
                            || (Math.Abs(AmountUSD.Value) > authLimits.AceSalesCreditNoteLimit1.Value
                            && (authLimits.AceSalesCreditNoteLimit2 == null
                            || (authLimits.AceSalesCreditNoteLimit2 != null
                            && authLimits.AceSalesCreditNoteLimit2.Value == 0)))))
                    {
                        // An amount of 800 with limit 1 at 1000 gives level 1. When limit 1 is
                        // zero and no branch above matches, e.g. limit 2 at 5000 and amount 800,
                        // nothing is assigned.
                        RequiredAuthLevel = 1;
                    }
                }
                else
                {
                    if (IsSupplierCustomerEgroup
                        && !(authLimits.AceSalesInvoiceLimit5 == null
                        && authLimits.AceSalesInvoiceLimit4 == null
                        && authLimits.AceSalesInvoiceLimit3 == null
                        && authLimits.AceSalesInvoiceLimit2 == null
                        && authLimits.AceSalesInvoiceLimit1 == null))
                    {
                        // Same e-group rule for normal invoices: level 1 when any of the five
                        // invoice limits is non-null.
                        RequiredAuthLevel = 1;
                    }
                    else if (authLimits.AceSalesInvoiceLimit5 != null
                            && authLimits.AceSalesInvoiceLimit5 != 0
                            && authLimits.AceSalesInvoiceLimit4 != null
                            && authLimits.AceSalesInvoiceLimit4 != 0
                            && Math.Abs(AmountUSD.Value) > authLimits.AceSalesInvoiceLimit4.Value)
                    {
                        // The invoice ladder matches the credit-note one branch for branch, using
                        // the AceSalesInvoiceLimit values.
                        RequiredAuthLevel = 5;
                    }
                    else if (authLimits.AceSalesInvoiceLimit4 != null
                            && authLimits.AceSalesInvoiceLimit4 != 0
                            && authLimits.AceSalesInvoiceLimit3 != null
                            && authLimits.AceSalesInvoiceLimit3 != 0
                            && (Math.Abs(AmountUSD.Value) > authLimits.AceSalesInvoiceLimit3.Value
                            && Math.Abs(AmountUSD.Value) <= authLimits.AceSalesInvoiceLimit4.Value
                            || (Math.Abs(AmountUSD.Value) > authLimits.AceSalesInvoiceLimit4.Value
                            && (authLimits.AceSalesInvoiceLimit5 == null || (authLimits.AceSalesInvoiceLimit5 != null
                            && authLimits.AceSalesInvoiceLimit5.Value == 0)))))
                    {
                        RequiredAuthLevel = 4;
                    }
                    else if (authLimits.AceSalesInvoiceLimit3 != null
                            && authLimits.AceSalesInvoiceLimit3 != 0
                            && authLimits.AceSalesInvoiceLimit2 != null
                            && authLimits.AceSalesInvoiceLimit2 != 0
                            && (Math.Abs(AmountUSD.Value) > authLimits.AceSalesInvoiceLimit2.Value
                            && Math.Abs(AmountUSD.Value) <= authLimits.AceSalesInvoiceLimit3.Value
                            || (Math.Abs(AmountUSD.Value) > authLimits.AceSalesInvoiceLimit3.Value
                            && (authLimits.AceSalesInvoiceLimit4 == null || (authLimits.AceSalesInvoiceLimit4 != null
                            && authLimits.AceSalesInvoiceLimit4.Value == 0)))))
                    {
                        RequiredAuthLevel = 3;
                    }
                    else if (authLimits.AceSalesInvoiceLimit2 != null
                            && authLimits.AceSalesInvoiceLimit2 != 0
                            && authLimits.AceSalesInvoiceLimit1 != null
                            && authLimits.AceSalesInvoiceLimit1 != 0
                            && (Math.Abs(AmountUSD.Value) > authLimits.AceSalesInvoiceLimit1.Value
                            && Math.Abs(AmountUSD.Value) <= authLimits.AceSalesInvoiceLimit2.Value
                            || (Math.Abs(AmountUSD.Value) > authLimits.AceSalesInvoiceLimit2.Value
                            && (authLimits.AceSalesInvoiceLimit3 == null || (authLimits.AceSalesInvoiceLimit3 != null
                            && authLimits.AceSalesInvoiceLimit3.Value == 0)))))
                    {
                        RequiredAuthLevel = 2;
                    }
                    else if (authLimits.AceSalesInvoiceLimit1 != null
                            && authLimits.AceSalesInvoiceLimit1 != 0
                            && (Math.Abs(AmountUSD.Value) <= authLimits.AceSalesInvoiceLimit1.Value
                            || (Math.Abs(AmountUSD.Value) > authLimits.AceSalesInvoiceLimit1.Value
                            && (authLimits.AceSalesInvoiceLimit2 == null || (authLimits.AceSalesInvoiceLimit2 != null
                            && authLimits.AceSalesInvoiceLimit2.Value == 0)))))
                    {
                        // Also reached for an amount above limit 1 when limit 2 is missing or
                        // zero; with no branch matched the previous RequiredAuthLevel stays.
                        RequiredAuthLevel = 1;
                    }
                }
            }
        }

        #endregion

        #region Public Methods.

        /// <summary>
        /// Clean up view model resources.
        /// </summary>
        public override void Cleanup()
        {
            // The null check covers instances made by the parameterless constructor and repeated
            // Cleanup calls.
            if (CustomerDetail != null)
            {
                CustomerDetail.Cleanup();
                // Cleared so a second Cleanup skips the callout instead of cleaning it twice.
                CustomerDetail = null;
            }

            // Base cleanup runs last, after the callout has been released.
            base.Cleanup();
        }

        #endregion
    }
}
