/*
 * Backs the invoices tab of a consolidated sales ledger screen. When the tab is refreshed with its
 * parent view model, it builds a search request from the parent's accounting company and chart
 * header, resets it to defaults and runs a search. Search copies the filters whose inputs are
 * currently visible from that editable request into the result list's own request, then refreshes
 * the list. Checkbox wrappers for the optional Account and Description columns are mirrored into
 * visibility flags. Other commands clear grid column filters, download one invoice document, and
 * export the bound grid to an xlsx workbook through the document download service.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Service;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    /// <summary>
    /// Tab view model typed to the parent SalesLedgerConsolidatedViewModel; Search and the export
    /// read the accounting company from the inherited Parameter.
    /// </summary>
    public class SalesLedgerConsolidatedInvoicesTabViewModel : TabItemViewModel<SalesLedgerConsolidatedViewModel>
    {
        #region Private Members     
        /// <summary>
        /// Editable request bound to the filter panel; Refresh replaces it with a new instance for
        /// each non-null parent.
        /// </summary>
        private VesselSalesLedgerConsolidatedSearchRequestViewModel _salesLedgerConsolidatedSearchRequest;
        /// <summary>
        /// Result list, created by the first Search and reused afterwards through Reset; it carries
        /// its own separate request object that Search fills from the editable one.
        /// </summary>
        private VesselSalesLedgerConsolidatedListViewModel _salesLedgerConsolidatedInvoiceList;
        /// <summary>
        /// Holds one wrapper per optional column; the constructor only ever adds Account and
        /// Description.
        /// </summary>
        private SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;

        /// <summary>
        /// Written only by SetColumnVisibility, from the matching wrapper's IsSelected.
        /// </summary>
        private bool _isAccountVisible;
        private bool _isDescriptionVisible;

        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand _additionalColumnCheckUnchecked;
        private RelayCommand<SalesInvoiceConsolidatedDetailViewModel> _downloadInvoiceDocumentCommand;
        private RelayCommand<VGridView> _exportCommand;
        #endregion

        #region Public Properties
        public VesselSalesLedgerConsolidatedSearchRequestViewModel SalesLedgerConsolidatedSearchRequest
        {
            get { return _salesLedgerConsolidatedSearchRequest; }
            set { Set(() => this.SalesLedgerConsolidatedSearchRequest, ref _salesLedgerConsolidatedSearchRequest, value); }
        }

        public VesselSalesLedgerConsolidatedListViewModel SalesLedgerConsolidatedInvoiceList
        {
            get { return _salesLedgerConsolidatedInvoiceList; }
            set { Set(() => this.SalesLedgerConsolidatedInvoiceList, ref _salesLedgerConsolidatedInvoiceList, value); }
        }

        public SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => this.AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        public bool IsAccountVisible
        {
            get { return _isAccountVisible; }
            set { Set(() => this.IsAccountVisible, ref _isAccountVisible, value); }
        }

        public bool IsDescriptionVisible
        {
            get { return _isDescriptionVisible; }
            set { Set(() => this.IsDescriptionVisible, ref _isDescriptionVisible, value); }
        }

        /// <summary>
        /// Computed with no backing field, so Search raises its change notification by hand. It is
        /// true whenever a request exists and its status is anything but Closed, including a null
        /// status.
        /// </summary>
        public bool IsOutstandingAmountVisible
        {
            get
            {
                return (this.SalesLedgerConsolidatedSearchRequest is not null && this.SalesLedgerConsolidatedSearchRequest.SelectedClientInvoiceStatus != SalesInvoiceStatusViewCategory.Closed);
            }
        }
        #endregion

        #region Public Commands
        public RelayCommand SearchCommand
        {
            get
            {
                // Each command is created on first access and cached; Cleanup nulls the fields, so
                // a later access would build a new instance.
                return _searchCommand ?? (_searchCommand = new RelayCommand(this.Search));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(this.Clear));
            }
        }

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                // Whether it can execute depends on the list's busy and paging state, so Search
                // re-raises CanExecuteChanged whenever a list refresh completes.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(this.ClearFilters, this.CanClearFilters));
            }
        }

        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Bound to the column checkboxes; each toggle recounts the selection and reapplies
                // column visibility.
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(this.SetSelectedColumnsNumber));
            }
        }

        public RelayCommand<SalesInvoiceConsolidatedDetailViewModel> DownloadInvoiceDocumentCommand
        {
            get
            {
                return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<SalesInvoiceConsolidatedDetailViewModel>(this.DownloadInvoiceDocument));
            }
        }

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(this.ExportSalesLedgerList));
            }
        }
        #endregion

        #region C'tor and Initialization
        public SalesLedgerConsolidatedInvoicesTabViewModel(INavigationContext context)
            : base(context, "INVOICES", true)
        {
            // Filters the enum values down to Account and Description, so the collection holds at
            // most two wrappers, all unselected at start.
            this.AdditionalColumnsWrapper = new SpecialisedObservableCollection<SalesLedgerListAdditionalColumnsWrapper>(EnumsHelper.GetValues<SalesLedgerListAdditionalColumnsEnum>().Where(x => x == SalesLedgerListAdditionalColumnsEnum.Account || x == SalesLedgerListAdditionalColumnsEnum.Description).Select(x => new SalesLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());

            // The search request is still null at this point, so SetSelectedColumnsNumber changes
            // nothing and both visibility flags keep their default of false.
            this.SetSelectedColumnsNumber();
        }
        #endregion

        #region Public Implamentation of TabItemViewModel
        /// <summary>
        /// A null parameter is ignored entirely: no new request, no search, and base.Refresh is not
        /// called.
        /// </summary>
        public override void Refresh(SalesLedgerConsolidatedViewModel parameter)
        {
            if (parameter is not null)
            {
                this.SalesLedgerConsolidatedSearchRequest = new VesselSalesLedgerConsolidatedSearchRequestViewModel(this.NavigationContext, parameter.AccountingCompanyId, parameter.ChartHeaderId);
                // Defaults are applied before the account lookup is cleared and before Search
                // reads the request, so the first search runs with the default filters.
                this.SalesLedgerConsolidatedSearchRequest.SetDefaultParameters();

                if (this.SalesLedgerConsolidatedSearchRequest.HavingAccountLookup is not null)
                    this.SalesLedgerConsolidatedSearchRequest.HavingAccountLookup.Clear();
                this.Search();

                base.Refresh(parameter);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// True only when a request exists and a client invoice status has been chosen.
        /// </summary>
        protected bool CanSearch()
        {
            return this.SalesLedgerConsolidatedSearchRequest is not null && this.SalesLedgerConsolidatedSearchRequest.SelectedClientInvoiceStatus != null;
        }

        /// <summary>
        /// Does nothing until Refresh has created a search request. Example: Account checked and
        /// Description unchecked gives SelectedItemCount 1, IsAccountVisible true and
        /// IsDescriptionVisible false.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (SalesLedgerConsolidatedSearchRequest is not null && AdditionalColumnsWrapper is not null)
            {
                this.AdditionalColumnsWrapper.SelectedItemCount = this.AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                this.SetColumnVisibility();
            }
        }

        private void SetColumnVisibility()
        {

            // A null or empty wrapper collection hides both optional columns.
            if (this.AdditionalColumnsWrapper is not null && this.AdditionalColumnsWrapper.Any())
            {
                foreach (var additionalColumn in this.AdditionalColumnsWrapper)
                {
                    if (additionalColumn.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.Description)
                    {
                        this.IsDescriptionVisible = additionalColumn.IsSelected;
                    }
                    else if (additionalColumn.AdditionalColumn == SalesLedgerListAdditionalColumnsEnum.Account)
                    {
                        this.IsAccountVisible = additionalColumn.IsSelected;
                    }
                }
            }
            else
            {
                this.IsDescriptionVisible = false;
                this.IsAccountVisible = false;
            }
        }

        /// <summary>
        /// Expects SalesLedgerConsolidatedSearchRequest to be set, since its Entity is read without
        /// a null check.
        /// </summary>
        private void Search()
        {

            if (this.SalesLedgerConsolidatedInvoiceList is not null)
                this.SalesLedgerConsolidatedInvoiceList.Reset();
            else
            {
                this.SalesLedgerConsolidatedInvoiceList = new VesselSalesLedgerConsolidatedListViewModel(this.NavigationContext);
                // On first use the list gets its own request built from a new
                // SalesInvoiceConsolidatedSearchRequest, separate from the one bound to the filter
                // panel.
                this.SalesLedgerConsolidatedInvoiceList.SearchRequest = new VesselSalesLedgerConsolidatedSearchRequestViewModel(new SalesInvoiceConsolidatedSearchRequest(), this.NavigationContext, false);
            }

            // Status category and account code are copied as they stand. The date, currency and
            // bank fields below are copied only while their inputs are visible and are otherwise
            // sent as null. For example, with IsFromToDatesVisible false, FromDate and ToDate are
            // null even if the entity still holds dates.
            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.StatusCategory = this.SalesLedgerConsolidatedSearchRequest.Entity.StatusCategory;
            // The company comes from the parent parameter, not from the filter panel; a missing
            // parameter or a blank id becomes null.
            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.AccountingCompanyId = (this.Parameter !=null && !string.IsNullOrWhiteSpace(this.Parameter.AccountingCompanyId)) ? this.Parameter.AccountingCompanyId : null;
            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.AccountCode = this.SalesLedgerConsolidatedSearchRequest.Entity.AccountCode;
            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.AsAtDate = this.SalesLedgerConsolidatedSearchRequest.IsAtDateVisible ? this.SalesLedgerConsolidatedSearchRequest.Entity.AsAtDate : null;
            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.FromDate = this.SalesLedgerConsolidatedSearchRequest.IsFromToDatesVisible ? this.SalesLedgerConsolidatedSearchRequest.Entity.FromDate : null;
            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.ToDate = this.SalesLedgerConsolidatedSearchRequest.IsFromToDatesVisible ? this.SalesLedgerConsolidatedSearchRequest.Entity.ToDate : null;

            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.ReceiptCurrencyId = this.SalesLedgerConsolidatedSearchRequest.IsReceiptCurrencyVisible ? this.SalesLedgerConsolidatedSearchRequest.Entity.ReceiptCurrencyId : null;
            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.ReceiptBankAccount = this.SalesLedgerConsolidatedSearchRequest.IsReceiptBankLookupVisible ? this.SalesLedgerConsolidatedSearchRequest.Entity.ReceiptBankAccount : null;
            // A blank or whitespace parent/child company id is sent as null.
            this.SalesLedgerConsolidatedInvoiceList.SearchRequest.Entity.ParentChildCoyId = !string.IsNullOrWhiteSpace(this.SalesLedgerConsolidatedSearchRequest.Entity.ParentChildCoyId) ? this.SalesLedgerConsolidatedSearchRequest.Entity.ParentChildCoyId : null;

            this.SalesLedgerConsolidatedInvoiceList.Refresh();

            // Clear-filters availability depends on IsBusy and IsAllPagesLoaded, so the command
            // re-evaluates once the list finishes refreshing.
            this.SalesLedgerConsolidatedInvoiceList.OnRefreshComplete += () =>
            {
                if (this.ClearFilterCommand is not null)
                    this.ClearFilterCommand.RaiseCanExecuteChanged();
            };

            // Status may have changed, so the outstanding-amount column's visibility is re-read by
            // the view.
            this.RaisePropertyChanged(() => IsOutstandingAmountVisible);
        }

        /// <summary>
        /// Enabled only for a real grid and an existing list that is not busy and has loaded every
        /// page.
        /// </summary>
        private bool CanClearFilters(VGridView dataGrid)
        {
            return dataGrid is not null && this.SalesLedgerConsolidatedInvoiceList is not null && !this.SalesLedgerConsolidatedInvoiceList.IsBusy && this.SalesLedgerConsolidatedInvoiceList.IsAllPagesLoaded;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid is not null)
            {
                // Notifications are suspended while each column's filters are cleared and resumed
                // once afterwards, so the grid re-filters once rather than once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn gvc in dataGrid.Columns)
                    gvc.ClearFilters();
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Resets the filter panel to defaults and searches again; before the first Refresh there
        /// is no request and nothing happens.
        /// </summary>
        private void Clear()
        {
            if (this.SalesLedgerConsolidatedSearchRequest is not null)
            {
                this.SalesLedgerConsolidatedSearchRequest.SetDefaultParameters();
                // Goes through the command rather than calling Search directly; the parameterless
                // RelayCommand does not use the true argument.
                this.SearchCommand.Execute(true);
            }
        }

        /// <summary>
        /// Starts the download without awaiting it, so the command returns at once; busy state and
        /// cancellation are handled inside GetInvoiceDocument.
        /// </summary>
        private void DownloadInvoiceDocument(SalesInvoiceConsolidatedDetailViewModel selectedDocument)
        {
            var t = GetInvoiceDocument(selectedDocument);
        }

        private async Task GetInvoiceDocument(SalesInvoiceConsolidatedDetailViewModel selectedDocument)
        {

            // A null row or a row with no entity is ignored.
            if (selectedDocument is not null && selectedDocument.Entity is not null)
            {
                AddIsBusy();
                try
                {
                    string downloadedFilePath = string.Empty;

                    // Replaces the current cancellation token with a fresh one, which is passed to
                    // the download call.
                    ReleaseCurrentCancelationToken();

                    var cancelToken = CreateCurrentCancelationToken();

                    // The document is identified by the row's document id together with the
                    // entity's company id and voucher number.
                    downloadedFilePath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = selectedDocument.Entity.CoyId,
                        InhVoucher = selectedDocument.Entity.VoucherNumber
                    }, null, cancelToken);

                    // An empty or whitespace path means nothing was saved, so no process is
                    // started.
                    if (!string.IsNullOrWhiteSpace(downloadedFilePath))
                        Process.Start(downloadedFilePath);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }

        /// <summary>
        /// Export is skipped when there is no list or while it is still loading.
        /// </summary>
        private async void ExportSalesLedgerList(VGridView dataGrid)
        {
            if (this.SalesLedgerConsolidatedInvoiceList is not null && !this.SalesLedgerConsolidatedInvoiceList.IsBusy)
            {
                await ExportAsync(dataGrid);
            }
        }

        private async Task ExportAsync(VGridView gridView)
        {
            // Builds a name like "Sales Ledger_<company>_<date> <hour>-<minute>", with slashes and
            // backslashes in the short date turned into dashes. Hour 9 and minute 5 give "9-5",
            // with no zero padding. The export reads Parameter.AccountingCompanyDetail, so it
            // needs a parent set by Refresh.
            string fileName = string.Format("{0}_{1}_{2} {3}-{4}",
                "Sales Ledger",
                this.Parameter.AccountingCompanyDetail.AccountingCompanyId,
                DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            string header = string.Format("SALES LEDGER - {0}", this.Parameter.AccountingCompanyDetail.AccountingCompanyId);

            // The workbook is built and written to memory before any busy indicator is shown.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            Workbook workbook = ExportGridHelper.CreateWorkbook(gridView, header, false, false);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream after writing; otherwise the download step would start reading at
            // the end and find no data.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The identifier gets the xlsx provider's first supported extension appended to the
            // built file name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // Busy state covers only the hand-off to the document service.
            AddIsBusy();
            string path = null;

            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A cancelled or empty result leaves the path null, so no message is shown and nothing
            // is opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Message, "Data exported successfully.");
                Process.Start(path);
            }
        }
        #endregion

        #region Public Implementation of TabItemViewModel
        /// <summary>
        /// Calls Cleanup on each child before dropping it, drops every cached command, and runs the
        /// base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_salesLedgerConsolidatedSearchRequest is not null)
            {
                _salesLedgerConsolidatedSearchRequest.Cleanup();
                _salesLedgerConsolidatedSearchRequest = null;
            }

            if (_salesLedgerConsolidatedInvoiceList is not null)
            {
                _salesLedgerConsolidatedInvoiceList.Cleanup();
                _salesLedgerConsolidatedInvoiceList = null;
            }

            if (this._additionalColumnsWrapper is not null)
            {
                this._additionalColumnsWrapper.Cleanup();
                this._additionalColumnsWrapper = null;
            }

            _searchCommand = null;
            _clearCommand = null;
            _clearFilterCommand = null;
            _additionalColumnCheckUnchecked = null;
            _exportCommand = null;
            _downloadInvoiceDocumentCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
