/*
 * Attachment tab that shows the documents of the one ledger entry passed to Refresh. Each Refresh
 * first disposes the previous document list. It then either builds a new list for the entry or
 * leaves none and sets a message saying why. It changes the shared voucher header before each
 * build: LineDetail is replaced with a list holding only that entry, and the header's dirty flag
 * is cleared.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;

// ReSharper disable once CheckNamespace
namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public class DataEntryAttachmentViewModel : TabItemViewModel<GeneralLedgerAddEditViewModel>
    {
        private readonly GeneralLedgerVoucherHeaderViewModel _voucherHeader;
        private LedgerDocumentCollectionViewModel _documentList;
        private string _noItemLabelMessage;
        public bool _isEditable;
        private List<GeneralLedgerAddEditViewModel> _dataEntryItems;
        private AccountingCompanyType _accountingCompanyType;
        
        public LedgerDocumentCollectionViewModel DocumentList
        {
            get { return _documentList; }
            set
            {
                Set(() => DocumentList, ref _documentList, value);
            }
        }

        public string NoItemLabelMessage
        {
            get { return _noItemLabelMessage; }
            set { Set(() => NoItemLabelMessage, ref _noItemLabelMessage, value); }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                Set(() => IsEditable, ref _isEditable, value);
            }
        }

        /// <summary>
        /// The tab is titled "ATTACHMENT", and the no-selection message shows until the first
        /// Refresh. dataEntryItems may be null.
        /// </summary>
        public DataEntryAttachmentViewModel(INavigationContext navigationContext, GeneralLedgerVoucherHeaderViewModel voucherHeader, bool isEditable, AccountingCompanyType accountingCompanyType, List<GeneralLedgerAddEditViewModel> dataEntryItems = null) : base(navigationContext, "ATTACHMENT", true, false)
        {
            IsEditable = isEditable;
            _voucherHeader = voucherHeader;
            NoItemLabelMessage = "Select single transaction to attach document.";
            _accountingCompanyType = accountingCompanyType;
            _dataEntryItems = dataEntryItems;
        }
        
        public override void Refresh(GeneralLedgerAddEditViewModel parameter)
        {  

            // Disposing first means no list from an earlier entry survives, and the branches below
            // either build a new one or leave DocumentList null.
            CleanupDocumentList();

            // A null debit or credit account counts as not attached. For example, a null debit
            // account and a credit account with IsDocumentAttached true take this branch.
            if (parameter != null && ((parameter.DebitAccount != null && parameter.DebitAccount.IsDocumentAttached) || (parameter.CreditAccount != null && parameter.CreditAccount.IsDocumentAttached)))
            {
                // The header now describes only this entry, and its dirty flag is cleared right
                // after this replacement.
                _voucherHeader.LineDetail = new List<GeneralLedgerVoucherDetailViewModel>() { parameter};
                _voucherHeader.RemoveIsDirty();

                DocumentList = new LedgerDocumentCollectionViewModel(NavigationContext, _voucherHeader.AccountingCompanyId, null, _voucherHeader,
                IsEditable, false, null,false, _accountingCompanyType, false, _dataEntryItems);
                // Only this branch calls Refresh on the new list; the list built further down is
                // left unrefreshed here.
                DocumentList.Refresh();
            }
            else
            {
                // Unsaved changes are checked first, so a dirty context with no entry shows the
                // save-or-cancel message rather than the selection one.
                if (NavigationContext.IsDirty)
                {
                    NoItemLabelMessage =
                        "Please click save or cancel\nbefore attaching/viewing document.";
                }
                else if (parameter == null)
                {
                    NoItemLabelMessage = "Select single transaction to attach document.";
                }
                else
                {
                    NoItemLabelMessage = "Drag files here to add documents.";
                }

                // A non-null entry with no attached documents still gets a document list, but only
                // when nothing is unsaved; otherwise DocumentList stays null from the cleanup
                // above.
                if (parameter != null && !NavigationContext.IsDirty)
                {
                    _voucherHeader.LineDetail = new List<GeneralLedgerVoucherDetailViewModel>() { parameter };
                    _voucherHeader.RemoveIsDirty();

                    DocumentList = new LedgerDocumentCollectionViewModel(NavigationContext, _voucherHeader.AccountingCompanyId, null, _voucherHeader,
                            IsEditable, false, null,false, _accountingCompanyType,false,_dataEntryItems);
                }
                
            }
            // The base refresh runs last, after DocumentList and the message are settled.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            CleanupDocumentList();
            // The reference is only dropped here, since the list itself is passed in from outside.
            if (_dataEntryItems != null)
            {
                _dataEntryItems = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// The null check lets this run repeatedly, and it sets the property to null so bindings
        /// see the list go.
        /// </summary>
        public void CleanupDocumentList()
        {
            if (DocumentList != null)
            {
                DocumentList.Cleanup();
                DocumentList = null;
            }
        }
    }
}
