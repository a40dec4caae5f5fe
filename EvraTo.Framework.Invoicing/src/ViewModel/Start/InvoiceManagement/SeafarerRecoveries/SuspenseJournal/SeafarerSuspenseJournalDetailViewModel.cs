/*
 * Backs the detail screen for one entity company's seafarer recovery suspense journals. Refresh
 * takes the selected company, seeds a three-month date range ending today, builds a
 * SuspenseJournalRequest and hands it to the owned collection view model, which reloads. The
 * search command does the same from the user-edited dates and invoice number, but only after
 * validation passes. Row commands open a voucher ledger or an invoice dialog scoped to CoyId, and
 * the grid commands clear column filters or export the grid to an xlsx file and open it. Cleanup
 * tears down the collection, the selected company and the cached commands.
 */
#region Using Directives
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.Helper.Data;
#endregion
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal
{
    public class SeafarerSuspenseJournalDetailViewModel : DetailViewModel
    {
        #region Constructors
        public SeafarerSuspenseJournalDetailViewModel(INavigationContext context) : base(context)
        {
            // The collection is created once here. Refresh and search only replace its Request and
            // reload it, so it must exist before either runs.
            SuspenseJournalList = new SeafarerSuspenseJournalCollectionViewModel(context);
            // Registers the ToDate rule that Validate checks in SearchSuspenseJournal.
            CreateValidation();
        }
        #endregion

        #region Properties
        private SeafarerSuspenseJournalCollectionViewModel _suspenseJournalList;
        /// <summary>
        /// Set only from the selected company in Refresh, and then reused by search, voucher
        /// navigation and the invoice dialog.
        /// </summary>
        private string _coyId;
        private string _invoiceNo;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _showHeader;

        private EntityCompanyFilterItem _selectedEntityCompany;
        private SuspenseJournalRequest _request;
        private RelayCommand<SuspenseJournalResponseViewModel> _navigateVoucherCommand;
        private RelayCommand<SuspenseJournalResponseViewModel> _showInvoiceDetailsCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand<VGridView> _exportExcelCommand;
        private RelayCommand _searchCommand;
        #endregion
        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }
        public string InvoiceNo
        {
            get { return _invoiceNo; }
            set { Set(() => InvoiceNo, ref _invoiceNo, value); }
        }
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }
        public bool ShowHeader
        {
            get { return _showHeader; }
            set { Set(() => ShowHeader, ref _showHeader, value); }
        }
        public SeafarerSuspenseJournalCollectionViewModel SuspenseJournalList
        {
            get { return _suspenseJournalList; }
            set { Set(() => SuspenseJournalList, ref _suspenseJournalList, value); }
        }
        public EntityCompanyFilterItem SelectedEntityCompany
        {
            get { return _selectedEntityCompany; }
            set { Set(() => SelectedEntityCompany, ref _selectedEntityCompany, value); }
        }
        public SuspenseJournalRequest Request
        {
            get { return _request; }
            set { Set(() => Request, ref _request, value); }
        }
        #region Commands

        public RelayCommand<SuspenseJournalResponseViewModel> NavigateVoucherCommand
        {
            get
            {
                // Commands are created on first access. Cleanup nulls the backing fields, so
                // reading the getter afterwards builds a new command.
                return _navigateVoucherCommand ?? (_navigateVoucherCommand = new RelayCommand<SuspenseJournalResponseViewModel>(NavigateToVoucher));
            }
        }
        public RelayCommand<SuspenseJournalResponseViewModel> ShowInvoiceDetailsCommand
        {
            get
            {
                return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<SuspenseJournalResponseViewModel>(ShowInvoiceDetails));
            }
        }
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters));
            }
        }

        public RelayCommand<VGridView> ExportExcelCommand
        {
            get
            {
                return _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(Export));
            }
        }
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchSuspenseJournal));
            }
        }

        #endregion

        #region Public Methods
        public override void Refresh(object parameter)
        {
            // A null parameter is ignored: filters, list contents and the base state stay as they
            // were.
            if (parameter != null)

            {
                // The `as` cast gives null for any other type, which leads to the else branch.
                SelectedEntityCompany = parameter as EntityCompanyFilterItem;
                if (SelectedEntityCompany != null && SelectedEntityCompany.Entity != null && !string.IsNullOrWhiteSpace(SelectedEntityCompany.Entity.Identifier))
                {
                    CoyId = SelectedEntityCompany.Entity.Identifier;
                    ShowHeader = true;

                    // Today at midnight. For example, today 15 May gives ToDate 15 May and
                    // FromDate 15 Feb. AddMonths clamps the day, so 31 May gives the last day of
                    // February.
                    ToDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
                    FromDate = ToDate.Value.AddMonths(-3);
                    // InvoiceNo is null, so the first load is not filtered by invoice number even
                    // if the InvoiceNo property holds text.
                    Request = new SuspenseJournalRequest()
                    {
                        CoyIds = new List<string>() { CoyId },
                        FromDate = FromDate,
                        ToDate = ToDate,
                        InvoiceNo = null
                    };
                    // The detail view and the collection now share this same request instance.
                    SuspenseJournalList.Request = Request;
                    SuspenseJournalList.Refresh();
                }
                else
                {
                    // A company without an entity identifier only hides the header. CoyId and the
                    // dates keep their previous values.
                    ShowHeader = false;
                    SelectedEntityCompany = null;
                }

                // The base class receives either the valid company or null.
                base.Refresh(SelectedEntityCompany);
            }
        }
        #endregion
        #region Validation
        private void CreateValidation()
        {
            AddPropertyValidation(() => ToDate, () =>
            {
                // Only the date parts are compared, and an empty side passes. For example, From 10
                // Mar and To 9 Mar returns the message.
                if (ToDate.HasValue && FromDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                {
                    return "To date cannot be less than From date.";
                }
                return null;
            });
        }
        #endregion
        public void SearchSuspenseJournal()
        {
            // If validation fails, nothing is sent and the list keeps its previous rows.
            if (Validate())
            {
                // Setting Request to null raises a change notification. The backing field is then
                // assigned directly without one, so the Request read two lines later returns the
                // new object.
                Request = null;
                _request = new SuspenseJournalRequest()
                {
                    CoyIds = new List<string>() { _coyId },
                    FromDate = FromDate == null ? null : new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day),
                    ToDate = ToDate == null ? null : new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day),
                    InvoiceNo = _invoiceNo,

                };
                SuspenseJournalList.Request = Request;
                SuspenseJournalList.Refresh();
            }
        }

        private void NavigateToVoucher(SuspenseJournalResponseViewModel selectedVoucher)
        {
            // selectedVoucher is dereferenced, so the command parameter must be a row. The company
            // id comes from the screen, not from the row.
            var parameter = new Dictionary<string, object>
            {
                { "voucherId", selectedVoucher.VoucherNo },
                { "accountingCompanyId", _coyId },
                { "voucherType", selectedVoucher.JournalType }
            };

            // The second argument is the voucher number concatenated with the company id.
            VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(parameter, selectedVoucher.VoucherNo + _coyId);
        }

        public void ShowInvoiceDetails(SuspenseJournalResponseViewModel selectedInvoice)
        {
            selectedInvoice.InvoiceNo = selectedInvoice.InvoiceNo;
            // The dialog is keyed by the row's InvoiceVoucherNo, not by its journal VoucherNo.
            var param = new Dictionary<string, object>()
            {
                { "AccountingCompanyId",  _coyId},
                { "VoucherNo",selectedInvoice.InvoiceVoucherNo},
                { "ShowVchat",   true}
            };
            VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, param);
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so the grid does not refilter after each column is
                // cleared. They resume once after the loop.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }
        #region Export
        /// <summary>
        /// async void lets the command fire-and-forget the export. The work itself is in
        /// ExportExcelAsync.
        /// </summary>
        public async void Export(VGridView grid)
        {
            await ExportExcelAsync(grid);
        }

        public async Task ExportExcelAsync(VGridView grid)
        {
            var fileName = string.Format("Seafarer Recovery Suspense Journals Export", DateTime.Now.ToShortDateString());
            var header = "Seafarer Recovery Suspense Journals ";
            // The file extension added below comes from this provider's first supported extension.
            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            var stream = new System.IO.MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(grid, header, false, false);
            formatProvider.Export(workbook, stream);
            // The stream is rewound so the download service reads the workbook from the start.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            string path = null;
            // The busy indicator covers only the download step, not the workbook building above.
            AddIsBusy();
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest()
                {
                    HideDownloadedDocumentOnUI = false
                });
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // An empty path, as after cancellation, skips both the alert and opening the file.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported successfully.");
                // Opens the saved file with the shell's default handler for its extension.
                Process.Start(path);
            }
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // The collection is cleaned up and emptied before the reference is dropped.
            if (SuspenseJournalList != null)
            {
                SuspenseJournalList.Cleanup();
                SuspenseJournalList.Clear();
                SuspenseJournalList = null;
            }
            if (SelectedEntityCompany != null)
            {
                // The company filter item is cleaned up here as well as being released.
                SelectedEntityCompany.Cleanup();
                SelectedEntityCompany = null;
            }
            if (Request != null)
            {
                Request = null;
            }
            // Dropping the cached commands lets their delegates, which point back at this view
            // model, go.
            _clearFilterCommand = null;
            _exportExcelCommand = null;
            _navigateVoucherCommand = null;
            _showInvoiceDetailsCommand = null;
            _searchCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
