/*
 * Extends the recharge recovery invoice summary view model with MaxDays, the age in whole days of
 * the oldest entry, taken from the summary's minimum entry date.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class RechargeRecoveryInvoiceSummaryWrapper: RechargeRecoveryInvoiceSummaryViewModel
    {
        public int MaxDays
        {
            get
            {
                int Numbers = 0;
                // A missing entity, or a minimum date of today or later, yields 0. Only the date
                // parts are compared.
                if (Entity != null && Entity.MinimumDateEntered.Date < DateTime.Now.Date)
                {
                    Numbers = (DateTime.Now.Date - Entity.MinimumDateEntered.Date).Days;
                }
                return Numbers;
            }
        }

        public RechargeRecoveryInvoiceSummaryWrapper(RechargeRecoveryInvoiceSummary entity, INavigationContext context): base(entity, context)
        {
        }
    }

}
