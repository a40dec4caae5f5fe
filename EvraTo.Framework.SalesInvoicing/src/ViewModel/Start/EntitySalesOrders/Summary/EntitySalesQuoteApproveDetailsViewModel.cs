using System;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Step 1: Quotation Details
    /// </summary>
    public class EntitySalesQuoteApproveDetailsViewModel :
        WizardStepViewModel<SalesQuoteApproveWizardWrapper>
    {
        /// <summary>
        /// Initializes step 1
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="sharedData"></param>
        /// <param name="raiseCommandChanges"></param>
        public EntitySalesQuoteApproveDetailsViewModel(INavigationContext navigationContext, SalesQuoteApproveWizardWrapper sharedData, Action raiseCommandChanges)
            : base(navigationContext, "Details", raiseCommandChanges, sharedData, 1)
        {
        }

        /// <summary>
        /// Step-1 can go to next-step if any sales order found
        /// </summary>
        public override bool CanGoNext()
        {
            // Only the presence of an order id is checked; the rest of the shared data is not
            // validated here.
            return (base.SharedData != null && (base.SharedData.SloId != null));
        }

        /// <summary>
        /// Go to next step
        /// </summary>
        public override void GoNext()
        {
            base.GoNext();
        }

        /// <summary>
        /// Clears the step's dirty state
        /// </summary>
        public override void ClearStepIsDirty()
        {
            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (base.SharedData != null)
            {
                // The shared wrapper is only released here, not disposed, since other wizard steps
                // may still hold it.
                base.SharedData = null;
            }
            base.Cleanup();
        }
    }
}
