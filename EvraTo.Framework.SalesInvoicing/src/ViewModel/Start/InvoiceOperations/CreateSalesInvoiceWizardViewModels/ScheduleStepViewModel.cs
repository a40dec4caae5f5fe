namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels
{
    using System.Linq;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.View;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
    using System;

    /// <summary>
    /// Scheduling option view model
    /// </summary>
    public class ScheduleStepViewModel : WizardStepViewModel
    {
        #region Fields

        /// <summary> The schedule invoice. </summary>
        private ScheduleInvoiceViewModel _scheduleInvoice;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the scheduleInvoice.
        /// </summary>
        /// <value>The scheduleInvoice.</value>
        public ScheduleInvoiceViewModel ScheduleInvoice
        {
            get { return _scheduleInvoice; }
            set { Set(() => ScheduleInvoice, ref _scheduleInvoice, value); }
        }

        /// <summary>
        /// Determines when enable grouping
        /// </summary>
        public bool IsGroupedEnabled
        {
            get
            {
                // Grouping is allowed only when creating an AP invoice is both enabled and chosen.
                return SharedData != null && ((SharedData as SalesInvoiceHeaderWrapperViewModel).IsCreateAPEnabled
                        && (SharedData as SalesInvoiceHeaderWrapperViewModel).CreateAPInvoice);
            }
        }

        #endregion

        #region Construction and Initialize methods

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleStepViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="raiseCommandChangesAction">The raise command changes action.</param>
        /// <param name="sharedData">The shared data.</param>
        public ScheduleStepViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData)
            : base(context, "Schedule", raiseCommandChangesAction, sharedData, 2)
        {
        }

        public ScheduleStepViewModel()
        {
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Called when selected.
        /// </summary>
        protected override void OnSelected()
        {
            // Raised on each selection because the flag comes from header values that other steps
            // can change.
            RaisePropertyChanged(() => IsGroupedEnabled);
            // Nothing is pushed when no schedule has been set up; the supplier company and
            // grouping flag are refreshed each visit so they follow header edits.
            if (ScheduleInvoice != null && ScheduleInvoice.ScheduleRequest != null)
            {
                ScheduleInvoice.ScheduleRequest.SupplierAccountingCompanyId = (SharedData as SalesInvoiceHeaderWrapperViewModel).SupplierAccountingCompanyId;
                ScheduleInvoice.IsGroupingEnabled = IsGroupedEnabled;
            }
        }

        /// <summary>
        /// Determines if can go next.
        /// </summary>
        /// <returns>
        /// true if OK to go next.
        /// </returns>
        public override bool CanGoNext()
        {
            return true;
        }

        /// <summary>
        /// The go next.
        /// </summary>
        public override void GoNext()
        {
            // The schedule request is handed to the header only when one exists, so the header
            // keeps its earlier request otherwise.
            if (SharedData != null && SharedData is SalesInvoiceHeaderWrapperViewModel
                                    && ScheduleInvoice != null && ScheduleInvoice.ScheduleRequest != null)
            {
                (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest = ScheduleInvoice.ScheduleRequest;
            }

            base.GoNext();
        }

        /// <summary>
        /// With no schedule or no child invoices the step always passes, so scheduling is optional.
        /// </summary>
        public override bool Validate()
        {
            if (_scheduleInvoice != null && _scheduleInvoice.ScheduleRequest != null
                     && _scheduleInvoice.ScheduleRequest.ChildInvoices != null
                     && _scheduleInvoice.ScheduleRequest.ChildInvoices.Any())
            {

                // Every child invoice is validated; the schedule is rejected if any one fails.
                if (!ScheduleInvoice.Validate() || !(_scheduleInvoice.ScheduleRequest.ChildInvoices.ToList().All(x => x.Validate())))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Enter all mandatory fields for schedule invoice(s).");
                    return false;
                }

                // The number of generated child invoices must equal Occurrence exactly; for
                // example an Occurrence of 6 with 5 children blocks the step.
                if ((_scheduleInvoice.ScheduleRequest.ChildInvoices.Count != _scheduleInvoice.Occurrence))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Occurrence number & invoice count are different.");
                    return false;
                }

                return true;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Determines if can go back.
        /// </summary>
        /// <returns>
        /// true if OK to go back.
        /// </returns>
        public override bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// The go back.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
        }

        /// <summary>
        /// Cleanup the class.
        /// </summary>
        public override void Cleanup()
        {
            if (_scheduleInvoice != null)
            {
                // The schedule view model is cleaned up before the reference is dropped, and only
                // then is the base cleanup run.
                _scheduleInvoice.Cleanup();
                _scheduleInvoice = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
