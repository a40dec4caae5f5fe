/*
 * Shows the consolidated prepayment lines of one accounting company as a tab, with export,
 * refresh, voucher generation and invoice actions. Each Refresh disposes the previous line
 * collection and builds a new one for the company. The new collection's selection and
 * refresh-complete callbacks go to RaiseCommandChanges, so Generate Voucher and Export re-check
 * whether they can run. String messages on the tab's ID or on a fixed token reload the tab with
 * its current Parameter. The voucher dialog is given this ID as ParentId. Cleanup removes both
 * message registrations and tears down the list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PrepaymentConsolidated
{
    public class PrepaymentsConsolidatedTabViewModel : TabItemViewModel<AccountingCompanyDetail>
    {
        /// <summary>
        /// Owner callback, told true when the tab is selected and false when it is unselected.
        /// </summary>
        private Action<bool> _onTabSelection;
        private string _coyId;
        private string _coyDisplayName;
        private string _baseCurrency;
        private PrepaymentLineCollectionConsolidatedViewModel _prepaymentList;

        #region Properties       

        public string CoyDisplayName {
            get => _coyDisplayName;
            set => Set(() => CoyDisplayName, ref _coyDisplayName, value);
        }

        public string BaseCurrency {
            get => _baseCurrency;
            set => Set(() => BaseCurrency, ref _baseCurrency, value);
        }        

        public PrepaymentLineCollectionConsolidatedViewModel PrepaymentList {
            get => _prepaymentList;
            set => Set(() => PrepaymentList, ref _prepaymentList, value);
        }

        #endregion

        #region Commands        

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand {
            get => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));
        }

        private RelayCommand _refreshCommand;
        public virtual RelayCommand RefreshCommand {
            get => _refreshCommand ?? (_refreshCommand = new RelayCommand(ExecuteRefresh));
        }

        private RelayCommand _generateVoucherCommand;
        public virtual RelayCommand GenerateVoucherCommand {
            get => _generateVoucherCommand ?? (_generateVoucherCommand = new RelayCommand(ExecuteGenerateVoucher, CanExecuteGenerateVoucher));
        }

        private RelayCommand<ConsolidatedPrepaymentLineDetailResponseViewModel> _downloadInvoiceDocumentCommand;
        public RelayCommand<ConsolidatedPrepaymentLineDetailResponseViewModel> DownloadInvoiceDocumentCommand {
            get => _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<ConsolidatedPrepaymentLineDetailResponseViewModel>(DownloadInvoiceDocument));
        }

        private RelayCommand<ConsolidatedPrepaymentLineDetailResponseViewModel> _showInvoiceDetailsCommand;
        public RelayCommand<ConsolidatedPrepaymentLineDetailResponseViewModel> ShowInvoiceDetailsCommand {
            get => _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<ConsolidatedPrepaymentLineDetailResponseViewModel>(ShowInvoiceDetails));
        }       

        #endregion

        #region Ctor

        /// <summary>
        /// Registers for string messages on two tokens. Any message, whatever its text, refreshes
        /// the tab, and Cleanup removes both registrations.
        /// </summary>
        public PrepaymentsConsolidatedTabViewModel(INavigationContext context, Action<bool> onTabSelection) : base(context, "PREPAYMENT", false) {
            _onTabSelection = onTabSelection;

            Messenger.Default.Register<string>(this, ID, OnGenerateVoucher);
            Messenger.Default.Register<string>(this, "GenerateConsolidatedPrepaymentVoucherToken", OnGenerateVoucher);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The old list is cleaned up before a new one is built, so a null parameter leaves the tab
        /// with no list. For an id "100" and a name "Main", the display name becomes "100 - Main".
        /// It is set through its field, so no notification is raised for CoyDisplayName.
        /// </summary>
        public override void Refresh(AccountingCompanyDetail parameter) {
            CleanupPrepaymentList();

            if (parameter != null) {
                _coyDisplayName = string.Format("{0} - {1}", parameter.AccountingCompanyId, parameter.AccountingCompanyName);
                _coyId = parameter.AccountingCompanyId;

                // Both callbacks end in RaiseCommandChanges, so the commands re-check after each
                // selection change and after each load of the list.
                PrepaymentList = new PrepaymentLineCollectionConsolidatedViewModel(NavigationContext, parameter.AccountingCompanyId, false) {
                    RaiseSelectedItemsChanged = RaiseSelectedItemsChanged,
                    OnRefreshComplete = RaiseCommandChanges
                };
                PrepaymentList.Refresh();
            }

            base.Refresh(parameter);
        }

        protected override void OnSelected() {
            if (_onTabSelection != null) {
                _onTabSelection(true);
            }
            base.OnSelected();
        }

        protected override void OnUnSelected() {
            if (_onTabSelection != null) {
                _onTabSelection(false);
            }
            base.OnUnSelected();
        }

        /// <summary>
        /// Commands are created lazily by their getters. One that has not been requested yet is
        /// still null and is skipped here.
        /// </summary>
        public void RaiseCommandChanges() {
            if (_generateVoucherCommand != null) {
                _generateVoucherCommand.RaiseCanExecuteChanged();
            }

            if (_exportCommand != null) {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The selected item is not used; any change just re-checks the commands.
        /// </summary>
        private void RaiseSelectedItemsChanged(ConsolidatedPrepaymentLineDetailResponseViewModel selectedItems) {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The company id in the message is ignored; the tab reloads with its current Parameter.
        /// </summary>
        private void OnGenerateVoucher(string accountingCompanyId) {
            ExecuteRefresh();
        }

        /// <summary>
        /// This async void wrapper lets the command start the asynchronous export.
        /// </summary>
        private async void Export(VGridView dataGrid) {
            await ExportAsync(dataGrid);
        }

        private async Task ExportAsync(VGridView dataGrid) {
            // Hour, minute and second are joined without padding, so 9:05:07 gives "957". The date
            // part follows the current culture, with '/' and '\' turned into '-'.
            var fileName = string.Format("Prepayments ({0}) {1} {2}{3}{4}", this._coyDisplayName, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            var header = string.Format("Prepayments ({0})", this._coyDisplayName);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            // The first bound column is dropped, then every hidden one. The loop walks a copy,
            // because removing from a list while enumerating that same list throws. For example,
            // columns A visible, B hidden and C visible leave only C.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            if (columns != null && columns.Any()) {
                columns.Remove(columns.First());
                columns.ToList().ForEach(x => {
                    if (x.IsVisible == false) {
                        columns.Remove(x);
                    }
                });
            }

            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);

            // Rewinds the stream after Export has written the workbook, so the download reads it
            // from the start.
            stream.Seek(0, SeekOrigin.Begin);

            var documentRequest = new ShipSureDocumentDownloadResponse();
            documentRequest.ByteStream = stream;
            // The file name plus the provider's first supported extension.
            documentRequest.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy counter is released whether ProcessDocumentDownload returns normally or
            // throws.
            AddIsBusy();
            string path;
            try {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(documentRequest, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            } finally {
                RemoveIsBusy();
            }

            // When no path is returned, no alert is shown and nothing is opened.
            if (!string.IsNullOrWhiteSpace(path)) {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data Exported successfully.");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Export needs a grid with at least one row. RaiseCommandChanges makes the command
        /// re-check this.
        /// </summary>
        private bool CanExport(VGridView dataGrid) {
            return (dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0);
        }

        private void ExecuteRefresh() {
            Refresh(this.Parameter);
        }

        /// <summary>
        /// The method re-checks the condition because it can also be called directly. The dialog
        /// gets the selected line's company, entity and document id. It also gets this tab's ID as
        /// ParentId, which is one of the messenger tokens the tab refreshes on.
        /// </summary>
        private void ExecuteGenerateVoucher() {
            if (CanExecuteGenerateVoucher()) {
                var navParams = new Dictionary<string, object>();
                navParams.Add("AccountingCompanyId", this.PrepaymentList.SelectedItem.CoyId);
                navParams.Add("InvoiceLineDetail", this.PrepaymentList.SelectedItem.Entity);
                navParams.Add("ParentId", this.ID);
                navParams.Add("DocumentId", this.PrepaymentList.SelectedItem.DocumentIdentifier);
                this.VMService.ModuleNavigationService.Ledger.GenerateConsolidatedPrepamentDialog(this.NavigationContext, navParams);
            }
        }

        /// <summary>
        /// Needs a loaded list with at least one line and a selected line.
        /// </summary>
        private bool CanExecuteGenerateVoucher() {
            return (PrepaymentList != null && PrepaymentList.Any() && PrepaymentList.SelectedItem != null);
        }

        /// <summary>
        /// Starts the download without awaiting it, so the command returns at once.
        /// </summary>
        private void DownloadInvoiceDocument(ConsolidatedPrepaymentLineDetailResponseViewModel selectedItem) {
            GetInvoiceDocument(selectedItem);
        }

        /// <summary>
        /// Lines without CoyId are skipped. The request uses the line's invoice EttId, company and
        /// VoucherNumber, and a returned path is opened. The busy counter is raised before the try,
        /// so the finally block always balances it.
        /// </summary>
        private async Task GetInvoiceDocument(ConsolidatedPrepaymentLineDetailResponseViewModel selectedItem) {
            if (selectedItem != null && !string.IsNullOrEmpty(selectedItem.CoyId)) {
                AddIsBusy();
                try {
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();

                    var filePath = string.Empty;
                    filePath = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { EttId = selectedItem.InvoiceDocumentEttId, CoyId = selectedItem.CoyId, InhVoucher = selectedItem.VoucherNumber }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(filePath)) {
                        Process.Start(filePath);
                    }
                } catch (OperationCanceledException) {
                    //Do nothing when task is canceled.
                } finally {
                    // This runs after a cancellation and after any other exception too.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Needs both CoyId and VoucherNumber; InhId is passed on unchecked.
        /// </summary>
        private void ShowInvoiceDetails(ConsolidatedPrepaymentLineDetailResponseViewModel selectedInvoice) {
            if (selectedInvoice != null && !String.IsNullOrEmpty(selectedInvoice.CoyId) && !String.IsNullOrEmpty(selectedInvoice.VoucherNumber)) {
                VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, selectedInvoice.CoyId, selectedInvoice.VoucherNumber, selectedInvoice.InhId);
            }
        }

        /// <summary>
        /// With the command fields nulled, their getters would build fresh commands if asked again.
        /// </summary>
        public override void Cleanup() {
            Messenger.Default.Unregister<string>(this, ID, OnGenerateVoucher);
            Messenger.Default.Unregister<string>(this, "GenerateConsolidatedPrepaymentVoucherToken", OnGenerateVoucher);

            CleanupPrepaymentList();

            _exportCommand = null;
            _refreshCommand = null;
            _generateVoucherCommand = null;
            _showInvoiceDetailsCommand = null;
            _downloadInvoiceDocumentCommand = null;

            _coyDisplayName = null;
            base.Cleanup();
        }

        /// <summary>
        /// Cleans up the child list, then clears the property, which raises a change notification
        /// for bound views.
        /// </summary>
        private void CleanupPrepaymentList() {
            if (PrepaymentList != null) {
                PrepaymentList.Cleanup();
                PrepaymentList = null;
            }
        }

        #endregion
    }
}
