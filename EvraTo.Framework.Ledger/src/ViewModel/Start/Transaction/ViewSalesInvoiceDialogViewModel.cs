/*
 * Dialog that lists the sales or purchase invoice details for one company and pay run, opens the
 * selected invoice, and exports the grid to an xlsx file. Refresh reads its settings from a
 * dictionary, switches to purchase mode and title when asked, builds the collection with this
 * dialog's selection callback, refreshes it and subscribes to its completion. When loading
 * completes, LocalCurrency is taken from the first row and command availability is re-evaluated;
 * selection changes re-evaluate it too. Export writes the workbook to memory, hands it to the
 * document download service and opens the resulting path. Cleanup unsubscribes and disposes the
 * collection.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using System;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.IO;
using Telerik.Windows.Controls;
using System.Diagnostics;
using EvraTo.Framework.Resource.Controls;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Transaction
{
    public class ViewSalesInvoiceDialogViewModel : BaseNavigationViewModel
    {
        private ViewSalesInvoiceCollectionViewModel _viewSalesInvoiceList = null;
        public ViewSalesInvoiceCollectionViewModel ViewSalesInvoiceList { get => _viewSalesInvoiceList; set => Set(() => ViewSalesInvoiceList, ref _viewSalesInvoiceList, value); }
        private string _baseCurrency;
        public string BaseCurrency { get => _baseCurrency; set => Set(() => BaseCurrency, ref _baseCurrency, value); }
        /// <summary>
        /// Set from the Refresh parameters; it picks the title, the data source of the collection
        /// and which invoice dialog opens.
        /// </summary>
        private bool _isViewPurchaseInvoice = false;
        public bool IsViewPurchaseInvoice { get => _isViewPurchaseInvoice; set => Set(() => IsViewPurchaseInvoice, ref _isViewPurchaseInvoice, value); }
        /// <summary>
        /// Taken from the first loaded row's CurId; it stays at its previous value when no rows
        /// load.
        /// </summary>
        private string _localCurrency;
        public string LocalCurrency { get => _localCurrency; set => Set(() => LocalCurrency, ref _localCurrency, value); }

        #region Command
        private RelayCommand<VGridView> _exportCommand = null;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // Created lazily on first read, which is why RaiseCommandChanges checks the field
                // for null.
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(
                     Export
                    , CanExport));
            }
        }

        private RelayCommand _displayInvoiceDetailCommand = null;
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get
            {
                return _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(
                     ShowInvoiceDetail
                    , CanShowInvoiceDetail));
            }
        }
        #endregion
        /// <summary>
        /// Starts with the sales title; Refresh replaces it only for purchase mode.
        /// </summary>
        public ViewSalesInvoiceDialogViewModel() : base("View Sales Invoice", "View Sales Invoice", null)
        {

        }

        #region Export
        private bool CanExport(VGridView dataGrid)
        {
            // Export is enabled only when the grid passed as the command parameter has at least
            // one row.
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// Async void because a command cannot await; exceptions from ExportAsync are caught and
        /// written to the debug output here.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportAsync(dataGrid);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }
        private async Task ExportAsync(VGridView dataGrid)
        {
            // Slashes and backslashes in the short date become dashes so the name is usable as a
            // file name. Hour, minute and second are appended unpadded, so a time of 9:05:07
            // becomes "957".
            var fileName = $"{Title} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}{DateTime.Now.Minute}{DateTime.Now.Second}";
            var header = $"{Title}";
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            // The workbook is written to the memory stream, which is then rewound so the download
            // service reads it from the start.
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file name gets the first extension the xlsx provider lists.
            response.Identifier = $"{fileName}" + $"{formatProvider.SupportedExtensions.First()}";
            // The busy indicator covers only the download; it is lowered even if the download
            // throws.
            AddIsBusy();
            string path;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new Framework.Common.ViewModel.ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or blank path means nothing was saved, so there is no alert and no file is
            // opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Completed, "Exported successfully.");
                // Opens the saved file with the application associated with its extension.
                Process.Start(path);
            }
        }
        #endregion
        #region Command Method
        public bool CanShowInvoiceDetail()
        {
            // Requires a loaded, non-empty list with a selected row; it is re-evaluated on
            // selection change and on refresh completion.
            return ViewSalesInvoiceList != null && ViewSalesInvoiceList.Any() && ViewSalesInvoiceList.SelectedItem != null;
        }
        public void ShowInvoiceDetail()
        {
            // Checked again because the method is public and may be called directly rather than
            // through the command.
            if (CanShowInvoiceDetail() == true)
            {
                var model = ViewSalesInvoiceList.SelectedItem;
                if (model != null)
                {
                    // Sales mode opens the AR invoice dialog; purchase mode opens the general
                    // invoice dialog. Both receive the same company, voucher and id.
                    if (IsViewPurchaseInvoice != true)
                    {
                        VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, model.CoyId, model.InhVoucher, model.InhId);
                    }
                    else
                    {
                        VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, model.CoyId, model.InhVoucher, model.InhId);
                    }
                }
            }
        }
        #endregion
        private void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private void OnRefreshComplete()
        {
            if (ViewSalesInvoiceList != null
                && ViewSalesInvoiceList.Any())
            {
                // Only the first row's currency is used; the rows are treated as sharing one
                // currency.
                LocalCurrency = ViewSalesInvoiceList.FirstOrDefault().CurId;
            }

            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // Commands that were never read have no instance to notify.
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }

            if (_displayInvoiceDetailCommand != null)
            {
                _displayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var messages = parameter as Dictionary<string, object>;
                string coyId = null;
                string payRunNumber = null;
                if (messages.ContainsKey("CoyId"))
                {
                    // A null value becomes an empty string, which the check below rejects just
                    // like a missing key.
                    coyId = (string)messages["CoyId"] ?? "";
                }
                if (messages.ContainsKey("PayRunNum"))
                {
                    payRunNumber = (string)messages["PayRunNum"] ?? "";
                }
                if (messages.ContainsKey("BaseCurrency"))
                {
                    BaseCurrency = (string)messages["BaseCurrency"] ?? "";
                }
                if (messages.ContainsKey("IsViewPurchaseInvoice"))
                {
                    // A null value counts as sales mode.
                    IsViewPurchaseInvoice = (bool)(messages["IsViewPurchaseInvoice"] ?? false);
                }
                // The title is only switched to purchase here and is not switched back to sales.
                if (IsViewPurchaseInvoice == true)
                {
                    Title = "View Purchase Invoice";
                }

                // Both the company and the pay-run number must be present; otherwise the existing
                // list is left as it is.
                if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(payRunNumber))
                {
                    // This dialog's OnSelectedItemChanged is passed in so each selection change
                    // refreshes command availability.
                    ViewSalesInvoiceList = new ViewSalesInvoiceCollectionViewModel(NavigationContext, new EvraTo.Contracts.Custom.Accounts.ViewSalesInvoiceRequest() { CoyId = coyId, PayRunNumber = payRunNumber }, OnSelectedItemChanged, IsViewPurchaseInvoice);
                    ViewSalesInvoiceList.Refresh();
                    ViewSalesInvoiceList.OnRefreshComplete += OnRefreshComplete;
                }
            }
        }

        public override void Cleanup()
        {
            if (_viewSalesInvoiceList != null)
            {
                // Unsubscribed before the collection is cleaned up, so a late completion cannot
                // call back into this dialog.
                _viewSalesInvoiceList.OnRefreshComplete -= OnRefreshComplete;
                _viewSalesInvoiceList.Cleanup();
                _viewSalesInvoiceList = null;
            }


            // Dropping the cached commands lets them be rebuilt lazily if read again.
            _exportCommand = null;
            _displayInvoiceDetailCommand = null;

            base.Cleanup();
        }
    }
}
