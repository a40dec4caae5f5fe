/*
 * Edit view model for a schedule rate detail used on invoice issue, whose constructor registers
 * its validation rules. Receivable account and currency are always required, and the rate is
 * checked only when the row's attributes carry the Rate flag.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules;

#endregion Using Directives

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// All the view model attribute and methods related to 
    /// Schedule Rate for invoice issue goes here
    /// </summary>
    public class AddRateForInvoiceIssueDetailViewModel : InvoiceSchRateDetailsWrapperViewModel
    {
        private AttributeManager<InvoiceScheduleRateDetailsAttribute> _attributeManager;
        /// <summary>
        /// Constructor
        /// </summary>
        public AddRateForInvoiceIssueDetailViewModel(INavigationContext context, InvoiceScheduleRateDetailsMain entity, List<TableAttribute> attributeDefinitionsForInvSRDetails, bool startDirtyMark)
            : base(entity, context, attributeDefinitionsForInvSRDetails, startDirtyMark)
        {

            AddValidation();
        }
        /// <summary>
        /// Adds the property validations
        /// </summary>
        public void AddValidation()
        {
            // Unlike the HOB variant, the receivable account is required no matter what other
            // fields hold.
            AddPropertyValidation(() => ArAccId, () => { return string.IsNullOrWhiteSpace(ArAccId) ? "Receivable account is missing." : string.Empty; });
            AddPropertyValidation(() => CurId, () => { return string.IsNullOrWhiteSpace(CurId) ? "Currency is missing." : string.Empty; });
            AddPropertyValidation(() => Rate, () =>
            {
                // A fresh manager on each evaluation reads the current Attribute. With the Rate
                // flag set, a null rate fails as missing and a zero or negative rate fails as not
                // positive. Without the flag, the rate is not checked.
                _attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(AttributeDefinitionsForInvSRDetails, Attribute);

                if (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Rate) && !Rate.HasValue)
                    return "Item rate is missing.";
                else if (_attributeManager.AttributeExists(InvoiceScheduleRateDetailsAttribute.Rate) && Rate.HasValue && Rate.Value <= decimal.Zero)
                    return "Rate should be greater than 0.";

                return string.Empty;
            });
           
        }

        public override void Cleanup()
        {
            // Only the Rate rule creates the manager, so it can still be null here if that rule
            // never ran.
            if (_attributeManager != null)
                _attributeManager = null;
           
            base.Cleanup();
        }
    }
}
