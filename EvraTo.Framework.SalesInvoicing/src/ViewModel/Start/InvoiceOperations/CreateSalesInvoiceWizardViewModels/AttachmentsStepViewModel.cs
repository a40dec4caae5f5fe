/*
 * Wizard step that gathers attachments for a new sales invoice. Each time the step is selected it
 * reads the invoice being built from the wizard's shared data. It creates the attachment list
 * once, for that invoice's company, then narrows it by identifiers taken from the invoice lines
 * and reloads it. Which identifiers are used depends on a flag received over the MVVM Light
 * messenger. Moving forward copies the attachments in the list back onto the shared invoice
 * object.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels
{
    public class AttachmentsStepViewModel : WizardStepViewModel
    {
        #region Private Fields
        private AttachmentListViewModel _documentList;
        /// <summary>
        /// Chooses between the two filtering modes in OnSelected; it is set only by the "IsHOB"
        /// message, so it stays false until such a message arrives.
        /// </summary>
        private bool _isHob;
        #endregion
        #region Public Properties
        public AttachmentListViewModel DocumentList
        {
            get
            {
                return _documentList;
            }
            set
            {
                Set(() => DocumentList, ref _documentList, value);
            }
        }
        public bool IsHob
        {
            get
            {
                return _isHob;
            }
            set
            {
                Set(() => IsHob, ref _isHob, value);
            }
        }
        #endregion

        /// <summary>
        /// The registration keeps the flag in sync for as long as this instance is registered; a
        /// message sent before construction is not seen.
        /// </summary>
        public AttachmentsStepViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData)
            : base(context, "Attachments", raiseCommandChangesAction, sharedData, 1)
        {
            Messenger.Default.Register<bool>(this, "IsHOB", (isHob) =>
            {
                IsHob = isHob;
            });
        }
        protected override void OnSelected()
        {
            if (SharedData != null && SharedData is SalesInvoiceHeaderWrapperViewModel)
            {
                // The list is built only on the first selection, so returning to this step keeps
                // the same list and its items instead of starting over.
                if (DocumentList == null)
                {
                    DocumentList = new AttachmentListViewModel(NavigationContext,  
                                                               (SharedData as SalesInvoiceHeaderWrapperViewModel).CoyId,
                                                               string.Empty,
                                                               RaiseCommandChanges);
                }
                // With no invoice lines the list keeps whatever filter it had from an earlier
                // visit and is only refreshed.
                if ((SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails != null
                   && (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Any())
                {
                    // Lines with a blank or whitespace-only identifier are left out of each list
                    // passed on, so a line without that reference adds nothing to the filter.
                    if (IsHob)
                    {
                        DocumentList.UpdateHOBIds((SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Where(x => !string.IsNullOrWhiteSpace(x.Entity.HBI_ID)).Select(y => y.Entity.HBI_ID).ToList());
                    }
                    else
                    {
                        DocumentList.UpdateRechargeRecoveryIds((SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Where(x => !string.IsNullOrWhiteSpace(x.GeneralLedgerTransactionId)).Select(y => y.GeneralLedgerTransactionId).ToList(),
                                                              (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Where(x => !string.IsNullOrWhiteSpace(x.InvoiceDetailRechargeId)).Select(y => y.InvoiceDetailRechargeId).ToList(),
                                                              (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Where(x => !string.IsNullOrWhiteSpace(x.GLTransactionRecoveryDetailId)).Select(y => y.GLTransactionRecoveryDetailId).ToList());
                    }
                }
                // Refresh runs on every selection, so lines edited in earlier steps are reflected
                // when the user comes back here.
                DocumentList.Refresh();
            }
        }
        /// <summary>
        /// Next stays disabled until the list exists, which first happens in OnSelected, and while
        /// the list is still loading.
        /// </summary>
        public override bool CanGoNext()
        {
            return DocumentList != null && !DocumentList.IsBusy ;
        }
        public override void GoNext()
        {
            // Attachments are written to the shared invoice only on moving forward; going back
            // leaves the shared data unchanged.
            if (SharedData != null && DocumentList != null)
            {
                (SharedData as SalesInvoiceHeaderWrapperViewModel).SetAttachments(DocumentList.ToList());
            }
        }
        public override bool CanGoBack()
        {
            return true;
        }

        public override void GoBack()
        {
            base.GoBack();
        }
        /// <summary>
        /// The list's items are cleaned before the list itself, and the field is cleared so a later
        /// OnSelected would create a fresh list.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentList != null)
            {
                _documentList.CleanupItems();
                _documentList.Cleanup();
                _documentList = null;
            }

            base.Cleanup();
        }
       
    } 
}
