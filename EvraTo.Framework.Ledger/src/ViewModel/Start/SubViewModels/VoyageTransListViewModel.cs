/*
 * Lists ledger transactions for an account filter, exports the grid to a spreadsheet and opens a
 * chosen voucher in the ledger module. Refresh takes a GLTransactionFilter, records its account
 * code and company id, then builds and loads a VoyageListTranCollectionViewModel. Export turns the
 * grid into an xlsx workbook in memory, passes it to the document service and opens the saved
 * file. Navigation loads the accounting company for CoyId into LedgerParameterForAuxTransaction,
 * refreshes the currency captions through SetParameters and asks module navigation to open the
 * voucher. CoyId therefore has to be set by Refresh before a voucher is opened.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Contracts.Custom.Document;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Controls;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.IO;
using System.Diagnostics;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Threading;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class VoyageTransListViewModel : BaseNavigationViewModel
    {
        #region Variables

        private VoyageListTranCollectionViewModel _transactionList;
        private string _selectedAccount;
        private string _coyId;
        private string _accountDescription;
        /// <summary>
        /// Backing field of LedgerParameterForAuxTransaction; assigning it directly raises no
        /// change notification.
        /// </summary>
        public LedgerViewModel _ledgerParameterForAuxTransaction;
        private string _functionalCurrency;
        private string _localAmountCurrency;

        #endregion

        #region Properties

        public VoyageListTranCollectionViewModel TransactionList
        {
            get { return _transactionList; }
            set { Set(() => TransactionList, ref _transactionList, value); }
        }

        public string SelectedAccount
        {
            get { return _selectedAccount; }
            set { Set(() => SelectedAccount, ref _selectedAccount, value); }
        }

        public string CoyId
        {
            get { return _coyId; }
            private set { Set(() => CoyId, ref _coyId, value); }
        }

        public string AccountDescription
        {
            get { return _accountDescription; }
            private set { Set(() => AccountDescription, ref _accountDescription, value); }
        }

        public LedgerViewModel LedgerParameterForAuxTransaction
        {
            get { return _ledgerParameterForAuxTransaction; }
            set { Set(() => LedgerParameterForAuxTransaction, ref _ledgerParameterForAuxTransaction, value); }
        }

        public string FunctionalCurrency { get { return _functionalCurrency; } set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); } }
        public string LocalAmountCurrency { get { return _localAmountCurrency; } set { Set(() => LocalAmountCurrency, ref _localAmountCurrency, value); } }

        #endregion

        #region Commands

        /// <summary>
        /// The command parameter is the grid view to export.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export)); }
        }

        /// <summary>
        /// The command parameter is the clicked transaction row.
        /// </summary>
        public RelayCommand<TransactionListDetailViewModel> NavigateTransactionCommand
        {
            get { return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<TransactionListDetailViewModel>(NavigateToLedger)); }
        }

        #endregion

        #region Constructor

        public VoyageTransListViewModel()
            : base("Ledger Transactions", "Ledger Transactions", null)
        { }

        #endregion

        #region Fields

        private RelayCommand<VGridView> _exportCommand;
        private RelayCommand<TransactionListDetailViewModel> _navigateTransactionCommand;

        #endregion

        #region Export

        /// <summary>
        /// The async void handler catches every exception from the export and shows it as an error
        /// alert, because a caller cannot observe exceptions from an async void method.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportTransaction(dataGrid);
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, ex.Message);
            }
        }
        private async Task ExportTransaction(VGridView dataGrid)
        {
            // The file name is the title plus the provider's first supported extension, and the
            // sheet header joins title, company and account with hyphens.
            string ExportFileName = string.Format("{0}", Title);
            string header = string.Format("{0}-{1}-{2}", Title, CoyId, SelectedAccount);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            Stream _stream = new MemoryStream();

            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, true, false);

            formatProvider.Export(workbook, _stream);
            // The stream is rewound after the export has written to it, so the download reads the
            // workbook from its first byte.
            _stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = _stream;
            response.Identifier = ExportFileName + formatProvider.SupportedExtensions.First();

            // The busy indicator covers only the service call, and the finally block clears it
            // even when the call throws.
            AddIsBusy();
            string path;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new Common.Model.CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or blank path gives no message and opens nothing.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Exported successfully.");
                // Process.Start with a file path opens the file in the application associated with
                // its type.
                Process.Start(path);
            }
        }

        #endregion

        #region Overrides
        protected async override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Only a GLTransactionFilter parameter loads data; any other parameter leaves the
                // current list unchanged.
                GLTransactionFilter _filter = parameter as GLTransactionFilter;

                if (_filter != null)
                {
                    SelectedAccount = _filter.AccountCode;
                    CoyId = _filter.AccountingCompanyId;
                    TransactionList = new VoyageListTranCollectionViewModel(this.NavigationContext, _filter);
                    TransactionList.Refresh();
                }
            }
        }

        /// <summary>
        /// Captions are set only when the whole chain down to AccoutingCompanyDetails is non-null;
        /// otherwise they keep their previous values. The local caption has a line break, so a
        /// local currency X gives "LOCAL" on one line and "AMOUNT (X)" on the next.
        /// </summary>
        public void SetParameters()
        {
            if (LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null && LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
            {
                FunctionalCurrency = LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr;
                LocalAmountCurrency = "LOCAL\nAMOUNT (" + LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyLocalCurr + ")";
                RaisePropertyChanged(() => LocalAmountCurrency);
            }
        }

        private async void NavigateToLedger(TransactionListDetailViewModel selectedVoucher)
        {
            if (selectedVoucher != null && selectedVoucher.Entity != null)
            {
                // The negated pair works out to: the voucher number is AUTO and the journal type
                // is a supplier invoice, a customer invoice or a bank receipt. For those vouchers
                // an empty pay-run number stops navigation with a warning.
                if (selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO")
                    && (!(!selectedVoucher.Entity.JrnType.ToUpper().Equals(JournalType.SupplierInvoice.GetKeyValue())
                    && !selectedVoucher.Entity.JrnType.ToUpper().Equals(JournalType.CustomerInvoice.GetKeyValue()))
                    || selectedVoucher.Entity.JrnType.ToUpper().Equals(JournalType.BankReceipt.GetKeyValue())))
                {
                    if (string.IsNullOrWhiteSpace(selectedVoucher.Entity.GltPayrunno))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, Messages.PayRunNumberNullMessage);
                        return;
                    }
                }
                LedgerCustomEntity editView = new LedgerCustomEntity();
                editView.VoucherNo = selectedVoucher.Entity.GltVoucher;
                // The pay-run number is passed only for AUTO vouchers and is null for all others.
                editView.PayRunNumber = selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") ? selectedVoucher.Entity.GltPayrunno : null;
                editView.CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.SearchForVoucher;
                editView.TransactionDate = selectedVoucher.Entity.GltDateTran;

                try
                {
                    // The current token is released and a new one is created, so each navigation
                    // request has its own token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    AddIsBusy();
                    // A new ledger view model with an empty entity replaces the previous one and
                    // only carries the loaded company details.
                    LedgerParameterForAuxTransaction = new LedgerViewModel(new LedgerCustomEntity(), this.NavigationContext, false);
                    // If cancelled, the exception is swallowed and the ledger is not opened for
                    // this request.
                    LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(CoyId, cancelToken);
                }
                catch (OperationCanceledException) { return; }
                finally
                {
                    RemoveIsBusy();
                }


                editView.AccoutingCompanyDetails = LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails;

                // SetParameters runs after the company load, so the currency captions reflect the
                // company that was just fetched.
                SetParameters();
                editView.AccCompPreview = LedgerParameterForAuxTransaction.Entity.AccCompPreview;

                // The second argument joins voucher number, company id and calling view name;
                // voucher "V1" and company "C1" give "V1C1SearchForVoucher".
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(editView, editView.VoucherNo + editView.AccoutingCompanyDetails.CoyId + editView.CallingView.ToString());
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// The transaction list and the ledger parameter are cleaned up, and the command fields are
        /// cleared; their getters would create new commands on the next access.
        /// </summary>
        public override void Cleanup()
        {
            if (TransactionList != null)
            {
                TransactionList.Cleanup();
            }
            if (_ledgerParameterForAuxTransaction != null)
            {
                _ledgerParameterForAuxTransaction.Cleanup();
                _ledgerParameterForAuxTransaction = null;
            }
            _navigateTransactionCommand = null;
            _exportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
