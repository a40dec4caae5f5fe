/*
 * Wizard step at index 1, titled "Attachments", that builds an attachment list for the shared
 * invoice header's company the first time it is selected. On GoNext it copies the listed
 * attachments into that header. The list is held in _documentList until Cleanup releases it, and
 * moving forward or back is always allowed.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvoiceWizardViewModels
{
    public class MasterAttachmentStepViewModel : WizardStepViewModel
    {
        #region properties     

        private AttachmentListViewModel _documentList;
        public AttachmentListViewModel DocumentList
        {
            get { return _documentList; }
            set { Set(() => DocumentList, ref _documentList, value); }
        }

        #endregion


        public MasterAttachmentStepViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData)
            : base(context, "Attachments", raiseCommandChangesAction, sharedData, 1)
        {
            if (base.IsInDesignMode)
            {
                DocumentList.Refresh();
            }
        }

        
        protected override void OnSelected()
        {
            // The null check on DocumentList keeps an already built list and its entries when the
            // step is selected again, so returning here does not reload it.
            if (SharedData != null && DocumentList == null)
            {
                // SharedData is cast to SalesInvoiceHeaderWrapperViewModel, and its CoyId picks
                // the company whose attachments are listed.
                DocumentList = new AttachmentListViewModel(base.NavigationContext, (SharedData as SalesInvoiceHeaderWrapperViewModel).CoyId, string.Empty);
                DocumentList.Refresh();
            }

            base.OnSelected();
        }
        public override bool CanGoNext()
        {
            return true;
        }
        public override void GoNext()
        {
            // With an empty or missing list, SetAttachments is not called, so the header keeps
            // whatever attachments it already held.
            if (SharedData != null && DocumentList != null && DocumentList.Any())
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
        public override void Cleanup()
        {
            if (_documentList != null)
            {
                // Items are cleaned before the list itself, and the field is then nulled, so a
                // later OnSelected sees DocumentList as null and builds a fresh list.
                _documentList.CleanupItems();
                _documentList.Cleanup();
                _documentList = null;
            }
            base.Cleanup();
        }

    }
}
