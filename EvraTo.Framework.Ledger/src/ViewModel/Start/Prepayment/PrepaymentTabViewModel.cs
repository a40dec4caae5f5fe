/*
 * Backs a prepayment tab for one accounting company. Refresh stores the company detail and
 * rebuilds the scrolling list of prepayment lines; the list's selection and refresh-complete
 * callbacks re-evaluate when the commands may run. Lazily created commands export the grid to
 * xlsx, open a voucher-generation dialog for the selected line, download an invoice document or
 * open invoice details. Two Messenger registrations re-run Refresh with the current Parameter when
 * a string message arrives on the tab's ID or on a fixed voucher token. Cleanup removes those
 * registrations, disposes the list and drops most cached commands, so it belongs at the end of the
 * tab's life.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Prepayment
{
    public class PrepaymentTabViewModel : TabItemViewModel<AccountingCompanyDetail>
    {
        /// <summary>
        /// Owner-supplied callback, told true when the tab is selected and false when it is
        /// unselected; may be null.
        /// </summary>
        private Action<bool> _onTabSelection;
        /// <summary>
        /// Company id, type and inactive flag are captured in Refresh and read later by the voucher
        /// and permission checks.
        /// </summary>
        private string _coyId;
        private string _coyDisplayName;
        private string _baseCurrency;
        /// <summary>
        /// Replaced by a new instance on every Refresh with a non-null parameter, after the
        /// previous one is cleaned up.
        /// </summary>
        private PrepaymentLineScrollCollectionViewModel _prepaymentList;

        private bool _isCoyInactive;
        private AccountingCompanyType _coyType;

        /// <summary>
        /// Command fields are built on first access, so RaiseCommandChanges has to skip any still
        /// null.
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _generateVoucherCommand;
        private RelayCommand<EntityPrepaymentLineDetailResponseViewModel> _downloadInvoiceDocumentCommand;
        private RelayCommand<EntityPrepaymentLineDetailResponseViewModel> _showInvoiceDetailsCommand;
        public string CoyDisplayName
        {
            get { return _coyDisplayName; }
            set { Set(() => CoyDisplayName, ref _coyDisplayName, value); }
        }

        public string BaseCurrency
        {
            get { return _baseCurrency; }
            set { Set(() => BaseCurrency, ref _baseCurrency, value); }
        }

        public PrepaymentLineScrollCollectionViewModel PrepaymentList
        {
            get { return _prepaymentList; }
            set
            {
                Set(() => PrepaymentList, ref _prepaymentList, value);
            }
        }

        public RelayCommand<VGridView> ExportCommand
        {
            // The grid arrives as the command parameter, and CanExport enables the command only
            // when that grid has rows.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport)); }
        }

        public virtual RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(ExecuteRefresh)); }
        }

        public virtual RelayCommand GenerateVoucherCommand
        {
            get { return _generateVoucherCommand ?? (_generateVoucherCommand = new RelayCommand(ExecuteGenerateVoucher, CanExecuteGenerateVoucher)); }
        }

        public RelayCommand<EntityPrepaymentLineDetailResponseViewModel> DownloadInvoiceDocumentCommand
        {
            get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<EntityPrepaymentLineDetailResponseViewModel>(DownloadInvoiceDocument)); }
        }
        public RelayCommand<EntityPrepaymentLineDetailResponseViewModel> ShowInvoiceDetailsCommand
        {
            get { return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<EntityPrepaymentLineDetailResponseViewModel>(ShowInvoiceDetails)); }
        }
        /// <summary>
        /// The third base argument is passed as false; the string is the key this tab hands to the
        /// base class.
        /// </summary>
        public PrepaymentTabViewModel(INavigationContext context, Action<bool> onTabSelection)
            : base(context, "PREPAYMENT", false)
        {
            _onTabSelection = onTabSelection;

            // Both registrations route to the same handler, so a message on either token refreshes
            // this tab.
            Messenger.Default.Register<string>(this, base.ID, OnGenerateVoucher);
            Messenger.Default.Register<string>(this, "GeneratePrepaymentVoucherToken", OnGenerateVoucher);
        }

        /// <summary>
        /// Clears the old list first so its callbacks stop firing; with a null parameter the list
        /// stays null and both gated commands report false.
        /// </summary>
        public override void Refresh(AccountingCompanyDetail parameter)
        {
            CleanupPrepaymentList();
            if (parameter != null)
            {
                // Written to the backing field, so no change notification is raised for
                // CoyDisplayName here; id "C1" and name "North" give "C1 - North".
                _coyDisplayName = string.Format("{0} - {1}", parameter.AccountingCompanyId, parameter.AccountingCompanyName);
                _coyId = parameter.AccountingCompanyId;
                _coyType = parameter.AccountingCompanyType;
                _isCoyInactive = parameter.IsInactive;

                // Selection changes and completed loads both feed RaiseCommandChanges, keeping the
                // Generate and Export buttons in step with the data.
                PrepaymentList = new PrepaymentLineScrollCollectionViewModel(this.NavigationContext, _coyId, false, null, null)
                { RaiseSelectedItemsChanged = RaiseSelectedItemsChanged, OnRefreshComplete = RaiseCommandChanges };
                PrepaymentList.Refresh();
            }

            // Runs after the list is rebuilt.
            base.Refresh(parameter);
        }

        // this is called/invoked when tab is chosen.
        protected override void OnSelected()
        {
            if (_onTabSelection != null)
                _onTabSelection(true);

            base.OnSelected();
        }

        // This is invoked when tab is unselected.
        protected override void OnUnSelected()
        {
            if (_onTabSelection != null)
                _onTabSelection(false);

            base.OnUnSelected();
        }

        /// <summary>
        /// Public so list callbacks and outside callers can force the Generate and Export commands
        /// to re-query CanExecute.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_generateVoucherCommand != null)
                _generateVoucherCommand.RaiseCanExecuteChanged();
            if (_exportCommand != null)
                _exportCommand.RaiseCanExecuteChanged();
        }

        private void RaiseSelectedItemsChanged(EntityPrepaymentLineDetailResponseViewModel selectedItems)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// The company id in the message is ignored; the refresh reuses the current Parameter.
        /// </summary>
        private void OnGenerateVoucher(string accountingCompanyId)
        {
            ExecuteRefresh();
        }

        private async void Export(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // Slashes and backslashes in the short date become dashes, and the hour, minute and
            // second are joined unpadded, so 9:05:07 adds "957".
            string fileName = string.Format("Prepayments ({0}) {1} {2}{3}{4}", _coyDisplayName, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            string header = string.Format("Prepayments ({0})", _coyDisplayName);

            // Prepare SpreadSheet provider.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The stream is not disposed here; it is handed to the download service through the
            // response object.
            Stream stream = new MemoryStream();

            // Get columns.
            IList<GridViewBoundColumnBase> columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            if (columns != null && columns.Any())
            {
                columns.Remove(columns.First());

                // Iterates a copy via ToList because removing from the list while enumerating it
                // directly would throw.
                columns.ToList().ForEach(x =>
                {
                    if (!x.IsVisible)
                        columns.Remove(x);
                });
            }

            // Create WorkBook.
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the download service reads the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // Appends the provider's first supported extension, giving the xlsx file name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy indicator covers only the download call, not the workbook build.
            base.AddIsBusy();

            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });

            base.RemoveIsBusy();

            // Only a non-blank path shows the success alert and opens the saved file with its
            // default program.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.OK, "Data Exported successfully.");
                Process.Start(path);
            }
        }

        private bool CanExport(VGridView dataGrid)
        {
            return (dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0);
        }

        private void ExecuteRefresh()
        {
            // Refreshes with the parameter currently held by the base tab.
            Refresh(Parameter);
        }

        // This is only for Prepayments.
        private void ExecuteGenerateVoucher()
        {
            // Checks again because Execute can be invoked without the binding's CanExecute check.
            if (CanExecuteGenerateVoucher())
            {

                // These keys are read by the generation dialog; ParentId carries this tab's ID,
                // the same token registered in the constructor for refresh messages.
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("AccountingCompanyId", _coyId);
                param.Add("InvoiceLineDetail", PrepaymentList.SelectedItem.Entity);
                param.Add("ParentId", this.ID);
                param.Add("DocumentId", PrepaymentList.SelectedItem.DocumentIdentifier);

                VMService.ModuleNavigationService.Ledger.NavigateGenerateEntityPrepamentDialog(
                         this.NavigationContext,
                        param);
            }
        }

        private bool CanExecuteGenerateVoucher()
        {
            // Requires a list, a selected line and an active company; Supplier companies check one
            // Ledger security key, every other type checks the other.
            return PrepaymentList != null && PrepaymentList.SelectedItem != null
                && !_isCoyInactive
                && (_coyType == AccountingCompanyType.Supplier
                ? VMService.ModuleService.GetSecurityKey("Ledger", "C52D1257-5DA3-4E6A-B63E-66A99D622A13").Permission :
                VMService.ModuleService.GetSecurityKey("Ledger", "6F268616-02EC-46A4-99A5-2569C0BE684F").Permission);
        }

        private void DownloadInvoiceDocument(EntityPrepaymentLineDetailResponseViewModel selectedItem)
        {
            // Fires the download without awaiting it; busy state and cancellation are handled
            // inside GetInvoiceDocument.
            Task task = GetInvoiceDocument(selectedItem);
        }

        private async Task GetInvoiceDocument(EntityPrepaymentLineDetailResponseViewModel selectedItem)
        {
            // Does nothing without a selected line that carries a company id.
            if (selectedItem != null && !string.IsNullOrEmpty(selectedItem.CoyId))
            {
                base.AddIsBusy();
                try
                {
                    // Cancellation token.
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = base.CreateCurrentCancelationToken();
                    string path = string.Empty;

                    // The request names the document by its entity id, company id and voucher
                    // number; the second argument is passed as null.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    { EttId = selectedItem.InvoiceDocumentEttId, CoyId = selectedItem.CoyId, InhVoucher = selectedItem.VoucherNumber }, null, cancelToken);

                    // A blank path means nothing was saved, so no file is opened.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Clears the busy state after success, cancellation or any other exception.
                    base.RemoveIsBusy();
                }
            }
        }

        private void ShowInvoiceDetails(EntityPrepaymentLineDetailResponseViewModel selectedInvoice)
        {
            // Both company id and voucher number must be present, or the dialog is not opened.
            if (selectedInvoice != null && !string.IsNullOrEmpty(selectedInvoice.CoyId) && !string.IsNullOrEmpty(selectedInvoice.VoucherNumber))
            {
                // Show invoice.
                VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(this.NavigationContext, selectedInvoice.CoyId, selectedInvoice.VoucherNumber, null);
            }
        }

        /// <summary>
        /// Unregisters with the same tokens and handler used in the constructor, so later messages
        /// no longer reach a disposed tab.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup local objects
            Messenger.Default.Unregister<string>(this, base.ID, OnGenerateVoucher);
            Messenger.Default.Unregister<string>(this, "GeneratePrepaymentVoucherToken", OnGenerateVoucher);

            CleanupPrepaymentList();

            // Commands recreate themselves if their properties are read again after this point.
            _exportCommand = null;
            _refreshCommand = null;
            _generateVoucherCommand = null;
            _downloadInvoiceDocumentCommand = null;

            _coyDisplayName = null;

            base.Cleanup();
        }


        /// <summary>
        /// Shared by Refresh and Cleanup; setting the property to null raises a change notification
        /// so bindings drop the old list.
        /// </summary>
        private void CleanupPrepaymentList()
        {
            if (PrepaymentList != null)
            {
                PrepaymentList.Cleanup();
                PrepaymentList = null;
            }
        }
    }
}
