/*
 * Final wizard step (index 3, "Summary") that asks the shared invoice header to refresh its
 * attribute visibility each time the step is shown. Moving forward or back is always allowed, and
 * both moves defer to the base wizard step.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvoiceWizardViewModels
{
    public class MasterReviewStepViewModel : WizardStepViewModel
    {


        public MasterReviewStepViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData)
            : base(context, "Summary", raiseCommandChangesAction, sharedData, 3)
        {

        }

        /// <summary>
        /// SharedData is cast to SalesInvoiceHeaderWrapperViewModel. The refresh runs on every
        /// selection, so the summary reflects changes made in earlier steps.
        /// </summary>
        protected override void OnSelected()
        {
            (base.SharedData as SalesInvoiceHeaderWrapperViewModel).RefreshAttributeVisibility();
        }

        public override bool CanGoNext()
        {
            return true;
        }

        public override void GoNext()
        {
            base.GoNext();
        }

        public override bool CanGoBack()
        {
            return true;
        }
        public override void GoBack()
        {
            base.GoBack();
        }

    }
}
