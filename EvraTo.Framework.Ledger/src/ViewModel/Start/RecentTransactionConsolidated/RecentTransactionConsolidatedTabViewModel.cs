/*
 * Shows a parent company's consolidated recent vouchers in a tab, opens a chosen voucher in the
 * ledger, and exports the grid to an xlsx file. Refresh takes the company id from its parameter,
 * drops the old collection and starts a fetch without awaiting it. The fetch fills a fresh
 * collection while that collection shows a busy state. Export builds a workbook from the grid,
 * hands it to the document service and opens the saved file. The refresh command reruns Refresh
 * with the tab's current Parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.RecentTransactionConsolidated
{
    public class RecentTransactionConsolidatedTabViewModel : TabItemViewModel<LedgerConsolidatedViewModel>
    {
        private SpecialisedObservableCollection<GLConsolidatedRecentVouchersResponse> _recentTransaction;
        private string _parentCoy;
        /// <summary>
        /// Starts true and is set to false once a fetch returns at least one voucher; the class
        /// itself never sets it back to true.
        /// </summary>
        private bool _isInitialLoad = true;
        private RelayCommand<VGridView> _exportCommand;
        private RelayCommand<GLConsolidatedRecentVouchersResponse> _navigateTransactionCommand;
        private RelayCommand _refreshVouchersCommand;

        public SpecialisedObservableCollection<GLConsolidatedRecentVouchersResponse> RecentTransaction { get { return _recentTransaction; } set { Set(() => RecentTransaction, ref _recentTransaction, value); } }
        public string ParentCoy { get { return _parentCoy; } set { Set(() => ParentCoy, ref _parentCoy, value); } }
        public bool IsInitialLoad { get { return _isInitialLoad; } set { Set(() => IsInitialLoad, ref _isInitialLoad, value); } }

        /// <summary>
        /// The three commands are created on first access and cached; Cleanup resets the export and
        /// navigate caches so they are rebuilt on next use.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }

        public RelayCommand<GLConsolidatedRecentVouchersResponse> NavigateTransactionCommand
        {
            get
            {
                return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<GLConsolidatedRecentVouchersResponse>(NavigateToLedger));
            }
        }

        public RelayCommand RefreshVouchersCommand
        {
            get
            {
                return _refreshVouchersCommand ?? (_refreshVouchersCommand = new RelayCommand(RefreshVouchers));
            }
        }

        public RecentTransactionConsolidatedTabViewModel(INavigationContext navigationContext) : base(navigationContext, "RECENT VOUCHERS", false)
        {
        }

        public override void Refresh(LedgerConsolidatedViewModel parameter)
        {
            if (_recentTransaction != null)
            {
                RecentTransaction.Cleanup();
                RecentTransaction = null;
            }

            RaisePropertyChanged(() => RecentTransaction);
            // If the parameter has no company details, ParentCoy keeps its previous value, so a
            // parameterless refresh reloads the last company.
            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
            {
                ParentCoy = parameter.Entity.AccoutingCompanyDetails.CoyId;
            }

            // The returned task is stored but not awaited, so base.Refresh runs as soon as the
            // fetch has started and Refresh returns before any vouchers arrive.
            var execute = GetRecentVouchers(ParentCoy);
            base.Refresh(parameter);
        }

        private async Task GetRecentVouchers(string parentCoy)
        {
            // A new collection is assigned at the start of each fetch, so the busy marker is added
            // to the collection the view is now bound to.
            RecentTransaction = new SpecialisedObservableCollection<GLConsolidatedRecentVouchersResponse>();
            var result = new List<GLConsolidatedRecentVouchersResponse>();
            RecentTransaction.AddIsBusy();
            try
            {
                // A cancelled request is swallowed, which leaves result as the empty list, so
                // nothing is added and IsInitialLoad is unchanged. Other exceptions still reach
                // the caller after the busy marker is removed.
                result = await base.VMService.DataService.SSFinanceAPI.GetGLConsolidatedRecentVouchers(parentCoy, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RecentTransaction.RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                if (IsInitialLoad) IsInitialLoad = false;
                RecentTransaction.AddRange(result);
            }
        }

        private void NavigateToLedger(GLConsolidatedRecentVouchersResponse selectedVoucher)
        {
            var ledgerParameter = new LedgerCustomEntity();
            ledgerParameter.VoucherNo = selectedVoucher.VoucherNo;
            ledgerParameter.CallingView = Data.Enumerations.MainGridMenu.SearchForVoucher;
            ledgerParameter.AccoutingCompanyDetails = new EvraTo.Contracts.Custom.Accounts.AccCompanyDetail
            {
                CoyId = selectedVoucher.CoyId
            };
            // The response's JournalType key is mapped to an enum member name by EnumsHelper, and
            // Enum.Parse converts that name to the value. Enum.Parse throws if the name is not a
            // JournalType member.
            ledgerParameter.EntryType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedVoucher.JournalType));
            // The second argument joins the voucher number, company id and calling view name. For
            // example, voucher V100 in company C1 gives V100C1SearchForVoucher.
            base.VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(ledgerParameter, ledgerParameter.VoucherNo + ledgerParameter.AccoutingCompanyDetails.CoyId + ledgerParameter.CallingView.ToString());
        }

        /// <summary>
        /// async void lets the command's synchronous action start the export. Failures in the
        /// download step are caught inside ExportAsync.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The culture's short date has slashes and backslashes replaced by dashes so the name
            // holds no path separators. Hour, minute and second are appended without padding, so
            // 9:05:07 becomes 957.
            string fileName = string.Format("{0}-{1} {2}{3}{4}{5}", Title, _parentCoy, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            string header = string.Format("{0}-{1}", Title, _parentCoy);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            System.IO.Stream stream = new System.IO.MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing so that the document service reads the workbook
            // from its first byte.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response=new ShipSureDocumentDownloadResponse();
            response.ByteStream=stream;
            // The identifier is the file name plus the xlsx provider's first supported extension.
            response.Identifier=fileName+formatProvider.SupportedExtensions.First();
            string path = null;
            AddIsBusy();
            try
            {
                // If the download throws, path stays null, so the success alert and the opening of
                // the file are both skipped.
                path = await base.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception ex)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Info, "Data export failed: " + ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(path))
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Info, "Data Exported Successfully");
                System.Diagnostics.Process.Start(path);
            }
        }

        private void RefreshVouchers()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// The collection is cleared and dropped through the field, so no property change is
        /// raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_recentTransaction != null)
            {
                _recentTransaction.Clear();
                _recentTransaction = null;
            }
            _exportCommand = null;
            _navigateTransactionCommand = null;
            base.Cleanup();
        }
    }
}
