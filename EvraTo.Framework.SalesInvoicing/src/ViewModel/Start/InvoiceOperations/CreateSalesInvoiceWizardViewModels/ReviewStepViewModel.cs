/*
 * Shows the summary step of the sales invoice wizard over the same shared
 * SalesInvoiceHeaderWrapperViewModel as the other steps, and passes 3 to the base constructor.
 * Each selection rebuilds DocumentList from the header's documents, cleaning up the previous list
 * first, and then refreshes the header's attribute visibility. Moving forward or back is always
 * allowed and is left to the base class. Cleanup releases the document list before the base
 * cleanup runs.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels
{
    using System.Linq;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment;
    using System;

    /// <summary>
    /// ReviewStep view model
    /// </summary>
    public class ReviewStepViewModel : WizardStepViewModel
    {
        #region Fields

        /// <summary> The documents. </summary>
        private AttachmentListViewModel _documentList;


        #endregion
        #region Properties

        /// <summary>
        /// Null until the step is selected with documents on the header; it is replaced on each
        /// such selection, and Cleanup releases it.
        /// </summary>
        public AttachmentListViewModel DocumentList
        {
            get { return _documentList; }
            set { Set(() => DocumentList, ref _documentList, value); }
        }


        #endregion

        #region Construction and Initialize methods

        /// <summary>
        /// Initializes a new instance of the <see cref="ReviewStepViewModel"/> class.
        /// </summary>
        public ReviewStepViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData)
            : base(context, "Summary", raiseCommandChangesAction, sharedData, 3)
        {
            // Sample header values for the designer; at run time this block is skipped.
            if (IsInDesignMode)
            {
                SalesInvoiceHeaderWrapperViewModel vmHeader = new SalesInvoiceHeaderWrapperViewModel();
                vmHeader.CustomerCompanyName = "Contoso Shipping Ltd";
                vmHeader.CustomerCompanyName = "Fabrikam Star";
                vmHeader.ClientCompanyName = "Client";
                vmHeader.CurrencyId = "USD";
                vmHeader.BankList = new System.Collections.Generic.List<DataServices.Shared.Contracts.Accounts.AccountingCompanyBankDetail>()
                {
                    new DataServices.Shared.Contracts.Accounts.AccountingCompanyBankDetail()
                    {
                        BankName = "City Bank - UK",
                        CurrencyId = "USD"
                    }
                };
                vmHeader.InvoiceAddressPreamblePreamble = "The Masters and Owners FABRIKAM STAR S.A. of FABRIKAM STAR.";
                vmHeader.PoNumber = "2345";
                vmHeader.CustomerReferenceNumber = "GLW-2021-1001";
                vmHeader.InvoiceDate = DateTime.Now;
                vmHeader.PaymentTerm = 30;
                vmHeader.SetInvoiceRoutingList(new System.Collections.Generic.List<DataServices.Shared.Contracts.Common.Lookup>()
                {
                    new DataServices.Shared.Contracts.Common.Lookup()
                    {
                        Identifier = "1",
                        Description =  "Accounting"
                    }
                });
                vmHeader.DepartmentId = "1";
                vmHeader.TaxPointDate = DateTime.Now;
                vmHeader.DefaultTaxCode = "GST - UK";
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called when selected.
        /// </summary>
        protected override void OnSelected()
        {
            // When the header has no documents, the existing DocumentList is kept as it is.
            if ((SharedData as SalesInvoiceHeaderWrapperViewModel).Documents != null)
            {
                if (DocumentList != null)
                {
                    // The old list is cleaned up, cleared and dropped before its replacement is
                    // created, so two lists never stay alive together.
                    DocumentList.Cleanup();
                    DocumentList.Clear();
                    DocumentList = null;
                }
                // The new list is tied to the header's company id.
                DocumentList = new AttachmentListViewModel(NavigationContext, (SharedData as SalesInvoiceHeaderWrapperViewModel).CoyId);
                // ToList takes a snapshot of the header's documents, so the list holds the
                // documents present at selection time.
                DocumentList.AddRange((SharedData as SalesInvoiceHeaderWrapperViewModel).Documents.ToList());
            }
            (SharedData as SalesInvoiceHeaderWrapperViewModel).RefreshAttributeVisibility();
        }

        /// <summary>
        /// Determines if can go next.
        /// </summary>
        /// <returns>
        /// true if OK to go next.
        /// </returns>
        public override bool CanGoNext()
        {
            // The summary step sets no condition for moving on.
            return true;
        }

        /// <summary>
        /// The go next.
        /// </summary>
        public override void GoNext()
        {
            base.GoNext();
        }

        /// <summary>
        /// Determines if can go back.
        /// </summary>
        /// <returns>
        /// true if OK to go back.
        /// </returns>
        public override bool CanGoBack()
        {
            // Going back from the summary is always allowed.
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
            // Uses the same release order as OnSelected: cleanup, clear, then drop the reference
            // before the base cleanup.
            if (_documentList != null)
            {
                _documentList.Cleanup();
                _documentList.Clear();
                _documentList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
