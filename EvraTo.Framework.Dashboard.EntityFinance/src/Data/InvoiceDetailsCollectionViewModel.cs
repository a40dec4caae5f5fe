/*
 * Wraps an invoice overview record with display values for a finance dashboard grid: an effective
 * due date, a due-date KPI, the age in days since supply, an age-band KPI and its message. The
 * constructor copies the source record's fields, and the computed getters chain together:
 * OverDueStatus reads InvoiceDueDateDisplay, and AgedDaysDescription reads AgedDaysStatus, which
 * reads InvoiceAgedDays. All date math is redone against today's local date on each read, so
 * results shift as days pass without any reload.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Dashboard.EntityFinance.Data
{
    /// <summary>
    /// Adds only read-only computed properties to the inherited fields, so it keeps no state of its
    /// own.
    /// </summary>
    public class InvoiceDetailsCollectionViewModel : InvoiceDetailsOverviewModel
    {
        /// <summary>
        /// Gets the invoice due date display.
        /// </summary>
        /// <value>
        /// The invoice due date display.
        /// </value>
        public DateTime? InvoiceDueDateDisplay
        {
            // Falls back to the supply date when no due date is set, and is null only when both
            // dates are null.
            get { return InvoiceDueDate ?? InvoiceSupplyDate; }
        }

        /// <summary>
        /// Gets the over due status.
        /// </summary>
        /// <value>
        /// The over due status.
        /// </value>
        public KPI OverDueStatus
        {
            get
            {
                if (InvoiceDueDateDisplay != null)
                {
                    DateTime date = InvoiceDueDateDisplay.Value;
                    date = date.Date;
                    // Days is the whole-day gap between the two midnight dates and is negative
                    // once the due date has passed, so a date due yesterday gives -1 and OverDue.
                    if (date.Subtract(DateTime.Now.Date).Days < 0)
                        return KPI.OverDue;

                    date = InvoiceDueDateDisplay.Value;
                    date = date.Date;
                    // Due today or within AccountPayableOverdueThreshold days ahead gives Warning;
                    // with a threshold of 7, a date 3 days out gives Warning and one 10 days out
                    // falls through to Normal.
                    if (date.Subtract(DateTime.Now.Date).Days <= VMService.ModuleService.GlobalSettings.AccountPayableOverdueThreshold &&
                        date.Subtract(DateTime.Now.Date).Days >= 0)
                        return KPI.Warning;
                }
                // Reached when neither date is set or the due date lies beyond the threshold.
                return KPI.Normal;
            }
        }

       
        /// <summary>
        /// Gets the invoice aged days.
        /// </summary>
        /// <value>
        /// The invoice aged days.
        /// </value>
        public int InvoiceAgedDays
        {
            get
            {
                // Counts days from the supply date to today only when the supply date is in the
                // past; a null, today or future supply date gives 0, and one supplied 12 days ago
                // gives 12.
                if (InvoiceSupplyDate != null && InvoiceSupplyDate.HasValue && InvoiceSupplyDate.Value.Date < DateTime.Now.Date)
                    return DateTime.Now.Date.Subtract(InvoiceSupplyDate.Value.Date).Days;
                return 0;
            }
        }

        /// <summary>
        /// Gets the aged days description.
        /// </summary>
        /// <value>
        /// The aged days description.
        /// </value>
        public string AgedDaysDescription
        {
            get
            {
                // The final branch covers OverDue and any other status value.
                if (AgedDaysStatus == KPI.LowRisk)
                {
                    return Messages.LeastAgedDaysMessage;
                }
                else if (AgedDaysStatus == KPI.NormalRisk)
                {
                    return Messages.AgedDaysNormalRangeMessage;
                }
                else if (AgedDaysStatus == KPI.Warning)
                {
                    return Messages.AgedDaysWarningRangeMessage;
                }
                else
                {
                    return Messages.AgedDaysCriticalRangeMessage;
                }
            }
        }

        /// <summary>
        /// Gets the aged days status.
        /// </summary>
        /// <value>
        /// The aged days status.
        /// </value>
        public KPI AgedDaysStatus
        {
            get
            {
                // Whole-day bands: 0-29 LowRisk, 30-60 NormalRisk, 61-90 Warning, 91 and up
                // OverDue; because InvoiceAgedDays is an int the bands leave no gaps, so 61 gives
                // Warning and 91 gives OverDue.
                if (InvoiceAgedDays < 30)
                { 
                    return KPI.LowRisk;
                }
                else if (InvoiceAgedDays >= 30 && InvoiceAgedDays <= 60)
                {
                    return KPI.NormalRisk; 
                }
                else if (InvoiceAgedDays >= 61 && InvoiceAgedDays <= 90)
                {
                    return KPI.Warning;
                }
                else {
                    return KPI.OverDue;
                }
            }
        }

        /// <summary>
        /// Gets the inv status.
        /// </summary>
        /// <value>
        /// The inv status.
        /// </value>
        public InvoiceStatus InvStatus
        {
            // Turns the stored status key into its enum item through EnumsHelper and parses the
            // returned string; it reads InhStatus.Value, so InhStatus must be set before this is
            // read.
            get { return (InvoiceStatus)Enum.Parse(typeof(InvoiceStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(InvoiceStatus), InhStatus.Value.ToString())); }
        }

        /// <summary>
        /// A null entity leaves every field at its default, so the date getters then report Normal,
        /// zero days and LowRisk.
        /// </summary>
        public InvoiceDetailsCollectionViewModel(InvoiceDetailsOverviewModel entity)
        {
            if (entity != null)
            {
                CoyId = entity.CoyId;
                CoyName = entity.CoyName;
                CmpId = entity.CmpId;
                SupplierCompanyName = entity.SupplierCompanyName;
                InhStatus = entity.InhStatus;
                InhId = entity.InhId;
                InvoiceSupplyDate = entity.InvoiceSupplyDate;
                InvoiceDueDate = entity.InvoiceDueDate;
                InvoiceCurId = entity.InvoiceCurId;
                InvoiceAmount = entity.InvoiceAmount;
                InvoiceAmountUsd = entity.InvoiceAmountUsd;
                InvoiceVoucherNumber = entity.InvoiceVoucherNumber;
                InvoiceSupplierRefNumber = entity.InvoiceSupplierRefNumber;
                InvoicePayType = entity.InvoicePayType;
                InvoicePayMethod = entity.InvoicePayMethod;
                InvoicePayRunNumber = entity.InvoicePayRunNumber;
                InvoicePayNoteNumber = entity.InvoicePayNoteNumber;
                AstId = entity.AstId;
                InvoicePostDate = entity.InvoicePostDate;
                DiscountedPaymentAmount = entity.DiscountedPaymentAmount;
                DiscountedBankAmount = entity.DiscountedBankAmount;
                BankAmount = entity.BankAmount;
                BankCurrency = entity.BankCurrency;
                InvoiceDatePaymentSelected = entity.InvoiceDatePaymentSelected;
                IsMultiCurrency = entity.IsMultiCurrency;
            }
        }
       
    }
}
