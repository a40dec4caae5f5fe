/*
 * Dialog view model that shows the cost-centre balance per voyage for one account, company and
 * date range, with drill-down and Excel export. Refresh reads a parameter dictionary, stores its
 * values, and builds and refreshes a voyage collection view model, handing it RaiseCommandChanges
 * as a callback that re-evaluates the drill-down command. Drill-down is enabled only while a
 * voyage row is selected, and it navigates to the voyage transaction list with a filter built from
 * the stored context. Export writes the visible bound grid columns to an in-memory xlsx workbook,
 * saves it through the document service and opens the saved file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance
{
    public class VoyageCostCenterDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Rebuilt on each drill-down from the current context and kept only until Cleanup.
        /// </summary>
        GLTransactionFilter _filters;
        private RelayCommand _showTranDetailsCommand;
        private string _coyId;
        private string _coyAndCoyDisplayName;
        private string _accountId;
        private DateTime _fromDate;
        private DateTime _toDate;
        private CostCenterVoyageCollectionViewModel _accountBalanceVoyageDetail;
        private string _shortCode;
        private string _voyCode;
        private decimal? _originalBalance;
        private decimal? _baseBalance;
        private RelayCommand<VGridView> _exportCommand;
        private List<MenuItem> _contextMenu;
        private string _originalCurr;
        private bool _isEntity;

        public string CoyId
        {
            get => _coyId;
            private set => Set(() => CoyId, ref _coyId, value);
        }
        public string CoyAndCoyDisplayName
        {
            get => _coyAndCoyDisplayName;
            private set => Set(() => CoyAndCoyDisplayName, ref _coyAndCoyDisplayName, value);
        }
        public string AccountId
        {
            get => _accountId;
            private set => Set(() => AccountId, ref _accountId, value);
        }
        public DateTime FromDate
        {
            get => _fromDate;
            private set => Set(() => FromDate, ref _fromDate, value);
        }
        public DateTime ToDate
        {
            get => _toDate;
            private set => Set(() => ToDate, ref _toDate, value);
        }
        public CostCenterVoyageCollectionViewModel AccountBalanceVoyageDetail
        {
            get => _accountBalanceVoyageDetail;
            private set => Set(() => AccountBalanceVoyageDetail, ref _accountBalanceVoyageDetail, value);
        }
        public string ShortCode
        {
            get => _shortCode;
            private set => Set(() => ShortCode, ref _shortCode, value);
        }
        public string VoyCode
        {
            get => _voyCode;
            private set => Set(() => VoyCode, ref _voyCode, value);
        }

        public decimal? OriginalBalance
        {
            get => _originalBalance;
            private set => Set(() => OriginalBalance, ref _originalBalance, value);
        }

        public decimal? BaseBalance
        {
            get => _baseBalance;
            private set => Set(() => BaseBalance, ref _baseBalance, value);
        }

        public List<MenuItem> ContextMenu
        {
            get => _contextMenu;
            set => Set(() => ContextMenu, ref _contextMenu, value);
        }

        public string OriginalCurr
        {
            get => _originalCurr;
            set => Set(() => OriginalCurr, ref _originalCurr, value);
        }

        public bool IsEntity
        {
            get => _isEntity;
            set => Set(() => IsEntity, ref _isEntity, value);
        }

        public VoyageCostCenterDialogViewModel() : base("Cost Centre Balance", "Cost Centre Balance")
        {
        }

        /// <summary>
        /// A null parameter does nothing, and base.Refresh is not called either. Otherwise the
        /// parameter must be a Dictionary&lt;string, object&gt; holding coyId and accountId as
        /// strings and fromDate and toDate as DateTime. A missing key throws KeyNotFoundException
        /// and a wrong type throws InvalidCastException.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                # region - parameter handling
                
                var contxDict = (Dictionary<string, object>)parameter;

                // The request carries the same four values that are stored in the properties
                // below, so the balances loaded and the drill-down filter use one context.
                VoyageBalanceRequest request = new VoyageBalanceRequest
                {
                    CoyId = (string)contxDict["coyId"],
                    StartDate = (DateTime)contxDict["fromDate"],
                    EndDate = (DateTime)contxDict["toDate"],
                    AccountId = (string)contxDict["accountId"]
                };

                CoyId = (string)contxDict["coyId"];
                FromDate = (DateTime)contxDict["fromDate"];
                ToDate = (DateTime)contxDict["toDate"];
                AccountId = (string)contxDict["accountId"];

                # endregion
                AccountBalanceVoyageDetail = new CostCenterVoyageCollectionViewModel(NavigationContext, request, RaiseCommandChanges);
                // The collection is loaded before base.Refresh runs.
                AccountBalanceVoyageDetail.Refresh();

                base.Refresh(parameter);
            }
        }

        public RelayCommand ShowTranDetailsCommand => _showTranDetailsCommand ?? (_showTranDetailsCommand = new RelayCommand(ShowTransactionDetails, CanShowTransaction));

        /// <summary>
        /// ShowTransactionDetails dereferences SelectedItem without a check and relies on this
        /// guard for that.
        /// </summary>
        private bool CanShowTransaction()
        {
            return AccountBalanceVoyageDetail != null && AccountBalanceVoyageDetail.SelectedItem != null;
        }

        private void ShowTransactionDetails()
        {
            // Dates, account and company come from Refresh. Only the voyage is taken from the
            // selected row's VoyCodes.
            _filters = new GLTransactionFilter
            {
                FromDate = FromDate,
                ToDate = ToDate,
                AccountCode = AccountId,
                AccountingCompanyId = CoyId,
                Voyage = AccountBalanceVoyageDetail.SelectedItem.VoyCodes
            };
            VMService.ModuleNavigationService.Ledger.VoyageTransListView(NavigationContext, _filters);
        }

        public RelayCommand<VGridView> ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));

        /// <summary>
        /// The null-conditional is needed because the command exists only after
        /// ShowTranDetailsCommand is first read.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _showTranDetailsCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// async void is needed because a RelayCommand action cannot be awaited. Any exception from
        /// ExportAsync is shown as an alert here instead of being returned to a caller.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportAsync(dataGrid);
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // Slashes and backslashes in the short date become dashes, and hour, minute and second
            // are appended without padding or separators, so 9:05:07 adds "957". The extension is
            // added later from the format provider.
            var fileName = $"{Title}-{CoyId} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}{DateTime.Now.Hour}{DateTime.Now.Minute}{DateTime.Now.Second}";
            var header = $"{Title}-{CoyId}";
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            Stream stream = new MemoryStream();
            // Only GridViewBoundColumnBase columns are exported; other column kinds never reach
            // the workbook.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();

            // The loop runs over a ToList copy, so removing hidden columns from columns does not
            // break the enumeration.
            columns?.ToList().ForEach(x =>
            {
                if (x.IsVisible == false)
                {
                    columns.Remove(x);
                }
            });

            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream after Export wrote to it, so the document service reads the
            // workbook from the start.
            stream.Seek(0, SeekOrigin.Begin);

            // The identifier is the file name plus the first extension that XlsxFormatProvider
            // reports as supported.
            var document = new ShipSureDocumentDownloadResponse
            {
                ByteStream = stream,
                Identifier = fileName + formatProvider.SupportedExtensions.First()
            };

            // The busy indicator covers only the save step, not the workbook build, and is removed
            // even if ProcessDocumentDownload throws.
            AddIsBusy();
            string filePath;
            try
            {
                filePath = await VMService.DataService.DocumentService.ProcessDocumentDownload(document, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or whitespace path means nothing was saved, so no success alert is shown
            // and no file is opened.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                Process.Start(filePath);
            }
        }

        /// <summary>
        /// The collection is cleared before its reference is dropped. The commands are nulled so
        /// later reads rebuild them lazily.
        /// </summary>
        public override void Cleanup()
        {
            if (AccountBalanceVoyageDetail != null)
            {
                AccountBalanceVoyageDetail.Clear();
                AccountBalanceVoyageDetail = null;
            }
            _showTranDetailsCommand = null;
            _filters = null;
            _exportCommand = null;
            base.Cleanup();
        }
    }
}
