/*
 * Shows the invoices of one pay run in a dialog, opens the selected invoice, and exports the grid
 * to an xlsx file. Refresh reads the company id, pay-run number, base currency and purchase flag
 * from a dictionary parameter, and it builds the list only when both the company id and the
 * pay-run number are non-empty. The list's selection callback and its refresh-complete event both
 * lead to RaiseCommandChanges, so the detail command and the export command re-evaluate.
 * ShowInvoiceDetail uses the same purchase flag to pick which invoice dialog to open.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.TransactionConsolidated
{
    public class ViewInvoiceConsolidatedDialogViewModel : BaseNavigationViewModel
    {
        ViewInvoiceConsCollectionViewModel _viewInvoiceConsolidatedList = null;
        string _baseCurrency = null;
        bool _isViewPurchaseInvoice = false;
        string _localCurrency = null;
        RelayCommand<VGridView> _exportCommand;
        RelayCommand _displayInvoiceDetailCommand;

        public ViewInvoiceConsCollectionViewModel ViewInvoiceConsolidatedList
        {
            get
            { return _viewInvoiceConsolidatedList; }
            set
            { Set(() => ViewInvoiceConsolidatedList, ref _viewInvoiceConsolidatedList, value); }
        }
        public string BaseCurrency
        {
            get
            { return _baseCurrency; }
            set
            { Set(() => BaseCurrency, ref _baseCurrency, value); }
        }
        public bool IsViewPurchaseInvoice
        {
            get
            { return _isViewPurchaseInvoice; }
            set
            { Set(() => IsViewPurchaseInvoice, ref _isViewPurchaseInvoice, value); }
        }
        public string LocalCurrency
        {
            get
            { return _localCurrency; }
            set
            { Set(() => LocalCurrency, ref _localCurrency, value); }
        }
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand
                    ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));
            }
        }
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get
            {
                return _displayInvoiceDetailCommand
                    ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail));
            }
        }

        /// <summary>
        /// The sales title is the default. Refresh replaces it only when the purchase flag is set,
        /// and no shown code sets it back.
        /// </summary>
        public ViewInvoiceConsolidatedDialogViewModel() : base("View Sales Invoice")
        {

        }

        /// <summary>
        /// A missing key leaves its local null, and a null value becomes "" or false. Either way
        /// the list is not created unless both the company id and the pay-run number end up
        /// non-empty.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                string coyId = null;
                string payrunNum = null;
                if (param.ContainsKey("CoyId"))
                {
                    coyId = (string)(param["CoyId"] ?? "");
                }
                if (param.ContainsKey("PayRunNum"))
                {
                    payrunNum = (string)(param["PayRunNum"] ?? "");
                }
                if (param.ContainsKey("BaseCurrency"))
                {
                    BaseCurrency = (string)(param["BaseCurrency"] ?? "");
                }
                if (param.ContainsKey("IsViewPurchaseInvoice"))
                {
                    IsViewPurchaseInvoice = (bool)(param["IsViewPurchaseInvoice"] ?? false);
                }
                if (IsViewPurchaseInvoice) 
                {
                    Title = "View Purchase Invoice";
                }
                if(!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(payrunNum))
                {
                    // OnSelectedItemChanged is passed as the list's callback, so every selection
                    // change refreshes the enabled state of both commands.
                    ViewInvoiceConsolidatedList = new ViewInvoiceConsCollectionViewModel(NavigationContext, new ViewInvoiceConsolidatedRequest() { CoyId = coyId, PayRunNumber = payrunNum }, OnSelectedItemChanged, IsViewPurchaseInvoice);
                    ViewInvoiceConsolidatedList.Refresh();
                    // OnRefreshComplete sets LocalCurrency from the loaded items and then
                    // re-raises command state.
                    ViewInvoiceConsolidatedList.OnRefreshComplete += OnRefreshComplete;
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Both commands are created lazily by their getters. A null field only means the command
        /// has not been requested yet, so only the commands that exist are notified.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_exportCommand != null)
                _exportCommand.RaiseCanExecuteChanged();

            if (_displayInvoiceDetailCommand != null)
                _displayInvoiceDetailCommand.RaiseCanExecuteChanged();
           
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// To be true, the list must exist, it must hold at least one item, and it must have a
        /// selection.
        /// </summary>
        public bool CanShowInvoiceDetail()
        {
            return ViewInvoiceConsolidatedList != null && ViewInvoiceConsolidatedList.Any() && ViewInvoiceConsolidatedList.SelectedItem != null;
        }

        public void ShowInvoiceDetail()
        {
            // The guard repeats the command's check because ShowInvoiceDetail is public and can be
            // called without going through the command.
            if (CanShowInvoiceDetail())
            {
                ViewInvoiceConsWrapperViewModel selectedInvoice = ViewInvoiceConsolidatedList.SelectedItem;
                if (selectedInvoice != null)
                {
                    // Sales invoices open the consolidated AR invoice dialog with a keyed
                    // dictionary. Purchase invoices open the invoice main dialog with positional
                    // arguments. Both dialogs receive the selected row's CoyId, InhVoucher and
                    // InhId.
                    if (!IsViewPurchaseInvoice)
                    {
                        Dictionary<string, object> NavigationStack = new Dictionary<string, object> {
                            {"AccountingCompanyId", selectedInvoice.CoyId},
							{"VoucherNo",  selectedInvoice.InhVoucher},
							{"InvoiceHeaderId",  selectedInvoice.InhId},
							{"AllowToCreateOrReplyToMemo", true},
							{"ShowVchat", false}
						};
                        VMService.ModuleNavigationService.Common.VesselConsolidatedARInvoiceDialog(NavigationContext, NavigationStack);
                    }
                    else
                    {
                        VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext,
                            selectedInvoice.CoyId, selectedInvoice.InhVoucher, selectedInvoice.InhId, true, false,
                            null, false);
                    }
                }
            }
        }

        private void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private void OnRefreshComplete()
        {
            // LocalCurrency comes only from the first item's CurId. An empty or missing list
            // leaves the previous value in place.
            if (ViewInvoiceConsolidatedList != null && ViewInvoiceConsolidatedList.Any())
            {
                LocalCurrency = ViewInvoiceConsolidatedList.FirstOrDefault().CurId;
            }
            RaiseCommandChanges();
        }

        private bool CanExport(VGridView dataGrid)
        {
            // Export is enabled only for a grid that has at least one item. The grid is passed in
            // as the command parameter, not held by this view model.
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// The relay command needs a void method, so this async void wrapper catches every
        /// exception from ExportAsync and writes it to debug output. An exception that escaped an
        /// async void method would be rethrown on the synchronization context, where no caller
        /// could catch it.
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
            // Hour, minute and second are joined without separators or padding, so 9:05:07 gives
            // "957". The short date follows the current culture, with '/' and '\' turned into
            // '-'.
            var fileName = string.Format("{0} {1} {2}{3}{4}", Title, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            string header = string.Format(Title);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            Stream stream = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header);
            formatProvider.Export(workbook, stream);

            // The workbook is written into memory, which leaves the position at the end. Rewinding
            // to zero lets the download service read the whole file and not an empty tail.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The saved name is the timestamped title plus the first extension the xlsx provider
            // lists.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            // The busy state is cleared once the save finishes, whether or not it throws.
            AddIsBusy();
            string savedFilePath;
            try
            {
                savedFilePath = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or blank path from the save shows no alert and opens nothing. A real path
            // shows the success alert and then opens the file through Process.Start.
            if (!string.IsNullOrWhiteSpace(savedFilePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Exported successfully.");

                Process.Start(savedFilePath);
            }
        }

        public override void Cleanup()
        {
            // The child list is cleaned up before its reference is dropped. Dropping the cached
            // commands means the getters would build new ones if they were asked for again.
            if (_viewInvoiceConsolidatedList != null)
            {
                _viewInvoiceConsolidatedList.Cleanup();
                _viewInvoiceConsolidatedList = null;
            }
            _exportCommand = null;
            _displayInvoiceDetailCommand = null;
            base.Cleanup();
        }
    }
}
