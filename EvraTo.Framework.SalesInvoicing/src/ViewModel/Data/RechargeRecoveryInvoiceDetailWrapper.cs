/*
 * Wraps a recharge recovery invoice detail view model with read-only properties that age the
 * invoice from its entry date and grade that age. InvoiceAgedDays feeds AgedDaysStatus, which in
 * turn picks the text of AgedDaysDescription. IsRecharge flags rows that carry a general ledger
 * transaction id.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class RechargeRecoveryInvoiceDetailWrapper: RechargeRecoveryInvoiceDetailViewModel
    {
        /// <summary>
        /// Whole days from the entry date to today, comparing only the date parts. An entry dated
        /// today or later, or a missing entity, gives 0.
        /// </summary>
        public int InvoiceAgedDays
        {
            get
            {
                int Numbers = 0;
                if (Entity != null && Entity.DateEntered.Date < DateTime.Now.Date)
                {
                    Numbers = (DateTime.Now.Date - Entity.DateEntered.Date).Days;
                }
                return Numbers;
            }
        }

        /// <summary>
        /// Bands are 0-29 Good, 30-60 Satisfactory, 61-90 Unsatisfactory, and 91 or more Poor. For
        /// example, an invoice entered 45 days ago is Satisfactory and one entered 61 days ago is
        /// Unsatisfactory.
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                int numbers = InvoiceAgedDays;
                if (numbers < 30)
                {
                    return KPI.Good;
                }
                else if (numbers >= 30 && numbers <= 60)
                {
                    return KPI.Satisfactory;
                }
                else if (numbers >= 61 && numbers <= 90)
                {
                    return KPI.Unsatisfactory;
                }
                else
                {
                    return KPI.Poor;
                }
            }
        }

        public string AgedDaysDescription
        {
            get
            {
                // Each comparison reads AgedDaysStatus again, so the age is recomputed from the
                // clock for every check.
                if(AgedDaysStatus == KPI.Good)
                {
                    return "Aged days < 30 days.";
                }
                else if(AgedDaysStatus == KPI.Satisfactory)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if(AgedDaysStatus == KPI.Unsatisfactory)
                {
                    return "Aged days is in range 61 - 90 days.";
                }
                else
                {
                    return "Aged days > 90 days.";
                }
            }
        }

        public bool IsRecharge
        {
            get
            {
                return !string.IsNullOrWhiteSpace(GeneralLedgerTransactionId);
            }
        }

        public RechargeRecoveryInvoiceDetailWrapper(RechargeRecoveryInvoiceDetail entity, INavigationContext context): base(entity, context)
        {
        }
    }
}
