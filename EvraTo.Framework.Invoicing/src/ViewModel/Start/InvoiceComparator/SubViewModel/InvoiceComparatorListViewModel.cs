/*
 * Drives an invoice comparator list screen: it keeps filter switches and a multi-select list of
 * optional columns, pushes them onto an InvoiceComparatorCollectionViewModel that loads the rows,
 * and builds a context menu from a detail view and that collection. Refresh resets the optional
 * columns, loads the list, and then fetches the current user and two sets of authorisation rights
 * in parallel to decide whether the authorise and dispute actions are shown. Row commands download
 * an invoice document or open its purchase order. Export turns the visible grid into an in-memory
 * xlsx workbook under the grid's culture and passes it to the document service to save and open.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Contracts.Custom.Common;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using System.IO;
using System.Threading;
using EvraTo.Framework.Resource.Helpers;
using System.Diagnostics;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Globalization;
using Telerik.Windows.Controls;
using System.Windows.Media;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel
{
    /// <summary>
    /// Detail view model for the comparator list; Refresh must run before SearchInvoice, because
    /// SearchInvoice reads AdditionalColumns, which Refresh creates.
    /// </summary>
    public class InvoiceComparatorListViewModel : DetailViewModel
    {
        #region Members
        /// <summary>
        /// Grid passed to the last export command; SetCulture and CreateWorkbook read it, and
        /// Cleanup clears it.
        /// </summary>
        private VGridView _dataGrid = null;
        #endregion

        #region Public Variables
        /// <summary>
        /// Invoice id handed to the next list load so that row can be selected; GetInvoiceList
        /// clears it afterwards, so it affects one load only.
        /// </summary>
        public String ComparatorInvoiceId;
        #endregion

        #region Private Member
        /// <summary>
        /// Filter switches bound from the view; GetInvoiceList copies them onto the collection view
        /// model on each load.
        /// </summary>
        private bool _showDisputedInvoiceOnly;
        private bool _showAgedInvoiceOnly;
        private bool _isVesselLookupSelected;
        private List<MenuItem> _invoiceContextMenu;
        /// <summary>
        /// One dropdown entry per InvoiceComparatorDynamicColumn value; each entry's IsSelected
        /// says whether that optional column is requested.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<InvoiceComparatorDynamicColumn>> _additionalColumns;
        /// <summary>
        /// Columns sent with the last load; Refresh sets it to empty and SearchInvoice rebuilds it
        /// from the ticked dropdown entries.
        /// </summary>
        private List<InvoiceComparatorDynamicColumn> _selectedColumns;
        private InvoiceComparatorListGridColumnsVisibility _columnsVisibility;
        private InvoiceComparatorCollectionViewModel _invoiceComparatorList;
        private InvoiceDetailViewModel _invoiceDetailView;
        private bool _showAuthorisationPendingInvoiceOnly;
        /// <summary>
        /// Culture that was active before an export switched the thread culture; it is non-null
        /// only between SetCulture and RestoreCulture, and only when a switch actually happened.
        /// </summary>
        private CultureInfo _cultureToRestore;
        #endregion

        #region Public Properties
        public bool ShowDisputedInvoiceOnly
        {
            get
            {
                return _showDisputedInvoiceOnly;
            }
            set
            {
                Set(() => ShowDisputedInvoiceOnly, ref _showDisputedInvoiceOnly, value);
            }
        }

        public bool ShowAgedInvoiceOnly
        {
            get
            {
                return _showAgedInvoiceOnly;
            }
            set
            {
                Set(() => ShowAgedInvoiceOnly, ref _showAgedInvoiceOnly, value);
            }
        }

        public bool IsVesselLookupSelected
        {
            get
            {
                return _isVesselLookupSelected;
            }
            set
            {
                Set(() => IsVesselLookupSelected, ref _isVesselLookupSelected, value);
            }
        }

        public List<MenuItem> InvoiceContextMenu
        {
            get
            {
                return _invoiceContextMenu;
            }
            set
            {
                Set(() => InvoiceContextMenu, ref _invoiceContextMenu, value);
            }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<InvoiceComparatorDynamicColumn>> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        public InvoiceComparatorListGridColumnsVisibility ColumnsVisibility
        {
            get
            {
                return _columnsVisibility;
            }
            set
            {
                Set(() => ColumnsVisibility, ref _columnsVisibility, value);
            }
        }

        public InvoiceComparatorCollectionViewModel InvoiceComparatorList
        {
            get
            {
                return _invoiceComparatorList;
            }
            set
            {
                Set(() => InvoiceComparatorList, ref _invoiceComparatorList, value);
            }
        }

        public InvoiceDetailViewModel InvoiceDetailView
        {
            get
            {
                return _invoiceDetailView;
            }
            set
            {
                Set(() => InvoiceDetailView, ref _invoiceDetailView, value);
            }
        }

        /// <summary>
        /// When set, the load asks only for invoices awaiting authorisation; Refresh turns it off
        /// if the user lacks the matching security key.
        /// </summary>
        public bool ShowAuthorisationPendingInvoiceOnly
        {
            get
            {
                return _showAuthorisationPendingInvoiceOnly;
            }
            set
            {
                Set(() => ShowAuthorisationPendingInvoiceOnly, ref _showAuthorisationPendingInvoiceOnly, value);

            }
        }

        #endregion

        #region Constructor
        public InvoiceComparatorListViewModel(INavigationContext context) : base(context)
        {
            InvoiceContextMenu = new List<MenuItem>();
            // The detail view is created first because Refresh copies its ShowDetailsMenu into the
            // context menu ahead of the list's own menu.
            InvoiceDetailView = new InvoiceDetailViewModel(context, true);
            if (InvoiceComparatorList == null)
            {
                // The collection view model shares this screen's navigation context and does the
                // actual loading of rows.
                InvoiceComparatorList = new InvoiceComparatorCollectionViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer; it loads sample data only when
        /// IsInDesignMode is true.
        /// </summary>
        public InvoiceComparatorListViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Refresh(new VesselFilterItem(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, new UserMenuItem { Identifier = "GLAS0015" }, true));
            }
        }
        #endregion

        #region ICommand

        private RelayCommand _searchInvoiceCommand;
        /// <summary>
        /// Commands are created lazily on first access, and Cleanup sets the backing fields to
        /// null.
        /// </summary>
        public RelayCommand SearchInvoiceCommand
        {
            get
            {
                if (_searchInvoiceCommand == null)
                {
                    _searchInvoiceCommand = new RelayCommand(SearchInvoice);
                }

                return _searchInvoiceCommand;
            }
        }

        private RelayCommand _additionalColumnCheckUncheckCommand;
        /// <summary>
        /// Bound to the checkboxes in the column dropdown; it only updates the selected-count
        /// badge, and the grid changes only when SearchInvoice runs.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUncheckCommand
        {
            get
            {
                if (_additionalColumnCheckUncheckCommand == null)
                {
                    _additionalColumnCheckUncheckCommand = new RelayCommand(SetSelectedColumnsNumber);
                }

                return _additionalColumnCheckUncheckCommand;
            }
        }

        private RelayCommand<InvoiceComparatorDetailViewModel> _navigateOrderCommand;
        public RelayCommand<InvoiceComparatorDetailViewModel> NavigateOrderCommand
        {
            get
            {
                if (_navigateOrderCommand == null)
                {
                    _navigateOrderCommand = new RelayCommand<InvoiceComparatorDetailViewModel>(NavigateOrder);
                }

                return _navigateOrderCommand;
            }
        }

        private RelayCommand<InvoiceComparatorDetailViewModel> _downloadInvoiceCommand;
        public RelayCommand<InvoiceComparatorDetailViewModel> DownloadInvoiceCommand
        {
            get
            {
                if (_downloadInvoiceCommand == null)
                {
                    _downloadInvoiceCommand = new RelayCommand<InvoiceComparatorDetailViewModel>(DownloadInvoice);
                }

                return _downloadInvoiceCommand;
            }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                if (_exportCommand == null)
                {
                    _exportCommand = new RelayCommand<VGridView>(ExportNonPOInvoices);
                }

                return _exportCommand;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resets optional columns to none, applies the current filters, reloads the list, and then
        /// starts the rights lookup without awaiting it, so the list load is not held up by the
        /// rights requests.
        /// </summary>
        public override void Refresh(object parameter)
        {
            // If the security key denies permission, the pending-only switch is forced off;
            // otherwise the user's current choice is kept.
            ShowAuthorisationPendingInvoiceOnly = VMService.ModuleService.GetSecurityKey("Invoicing", "8BAE1B1A-C5BA-4BBB-9E2F-77E865F9D3BC").Permission ? ShowAuthorisationPendingInvoiceOnly : false;

            _selectedColumns = new List<InvoiceComparatorDynamicColumn>();
            ColumnsVisibility = new InvoiceComparatorListGridColumnsVisibility();

            if (AdditionalColumns == null)
            {
                // Built once from every enum value, all unticked; SetColumnsVisibility relies on
                // each value having exactly one entry, because it calls First on each lookup.
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<InvoiceComparatorDynamicColumn>>(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetValues<InvoiceComparatorDynamicColumn>().Select(x => new MultiSelectDropdownItemViewModel<InvoiceComparatorDynamicColumn>
                {
                    IsSelected = false,
                    Entity = x
                }).ToList());
            }
            else
            {
                // On later refreshes the same entries are kept and only unticked, so the view's
                // bindings to the collection stay valid.
                AdditionalColumns.ToList().ForEach(x => x.IsSelected = false);
            }

            // The count is reset before visibility is recomputed, so the badge and the grid
            // columns both show zero optional columns.
            SetSelectedColumnsNumber();
            SetColumnsVisibility();

            GetInvoiceList(_selectedColumns);

            // The menu is filled only while it is empty, so repeated refreshes do not add the same
            // items again.
            if (!InvoiceContextMenu.Any() && InvoiceDetailView != null && InvoiceComparatorList != null)
            {
                InvoiceContextMenu.AddRange(InvoiceDetailView.ShowDetailsMenu);
                InvoiceContextMenu.AddRange(InvoiceComparatorList.ContextMenu);
            }
            _ = GetInvoiceAuthorisationRights();
        }

        /// <summary>
        /// Runs the user and rights fetches together and then sets two visibility flags. Each flag
        /// is true only when one of the user's role ids matches a RoleIdentifier in the matching
        /// rights list. For example, user roles {R1, R2} and authorisation rights {R2} make
        /// authorise visible; an empty rights list or no user makes it hidden.
        /// </summary>
        private async Task GetInvoiceAuthorisationRights()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // All three fetches must finish before the role comparison, because it reads
            // LoggedInUser together with both rights lists.
            await Task.WhenAll(GetInvoiceAuthorisationRightsAsync(token), GetCurrentUser(token), GetInvoiceDisputeRightsAsync(token));
            if (InvoiceComparatorList != null)
            {
                if (InvoiceComparatorList.OrderAuthorisationRights != null && InvoiceComparatorList.OrderAuthorisationRights.Any()
                    && InvoiceComparatorList.LoggedInUser != null
                    && InvoiceComparatorList.LoggedInUser.Roles.Select(x => x.RoleId).ToList().Where(m => InvoiceComparatorList.OrderAuthorisationRights.Select(n => n.RoleIdentifier).Contains(m)).Any())
                {
                    InvoiceComparatorList.InvoiceAuthoriseVisiblity = true;
                }
                else
                {
                    InvoiceComparatorList.InvoiceAuthoriseVisiblity = false;
                }
                if (InvoiceComparatorList.DisputeInvoiceRights != null && InvoiceComparatorList.DisputeInvoiceRights.Any()
                    && InvoiceComparatorList.LoggedInUser != null
                    && InvoiceComparatorList.LoggedInUser.Roles.Select(x => x.RoleId).ToList().Where(m => InvoiceComparatorList.DisputeInvoiceRights.Select(n => n.RoleIdentifier).Contains(m)).Any())
                {
                    InvoiceComparatorList.InvoiceDisputeVisibility = true;
                }
                else
                {
                    InvoiceComparatorList.InvoiceDisputeVisibility = false;
                }
            }
        }

        /// <summary>
        /// A cancelled request leaves userDetail null, so the previously stored LoggedInUser is
        /// kept rather than cleared.
        /// </summary>
        private async Task GetCurrentUser(CancellationToken token)
        {
            User userDetail = null;
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy indicator is
            // released even when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                userDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (userDetail != null && InvoiceComparatorList != null)
            {
                InvoiceComparatorList.LoggedInUser = userDetail;
            }
        }

        /// <summary>
        /// Asks for the user's rights on the InvoiceCenter workflow; the result feeds the authorise
        /// visibility flag.
        /// </summary>
        private async Task GetInvoiceAuthorisationRightsAsync(CancellationToken token)
        {
            List<AuthorizationRightsResponse> authorisationRights = null;
            AddIsBusy();
            try
            {
                authorisationRights = await VMService.DataService
                                                .SSSharedAPI
                                                .GetAuthorizationRights(new GetMaxAuthLevelOfUserByWorkRequest() { Module = EvraTo.DataServices.Shared.Enumerations.Common.ModuleEnum.Accounts, Functionality = EvraTo.DataServices.Shared.Enumerations.Common.WorkFlowFunctionalityEnum.InvoiceCenter }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The stored rights are replaced only when a list actually came back, so a cancelled
            // call keeps the earlier rights.
            if (authorisationRights != null && InvoiceComparatorList != null)
            {
                InvoiceComparatorList.OrderAuthorisationRights = authorisationRights;
            }
        }

        /// <summary>
        /// Same request as the authorisation lookup, but for the InvoiceCenterDispute workflow; the
        /// result feeds the dispute visibility flag.
        /// </summary>
        private async Task GetInvoiceDisputeRightsAsync(CancellationToken token)
        {
            List<AuthorizationRightsResponse> disputeRights = null;
            AddIsBusy();
            try
            {
                disputeRights = await VMService.DataService
                                                .SSSharedAPI
                                                .GetAuthorizationRights(new GetMaxAuthLevelOfUserByWorkRequest() { Module = EvraTo.DataServices.Shared.Enumerations.Common.ModuleEnum.Accounts, Functionality = EvraTo.DataServices.Shared.Enumerations.Common.WorkFlowFunctionalityEnum.InvoiceCenterDispute }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (disputeRights != null && InvoiceComparatorList != null)
            {
                InvoiceComparatorList.DisputeInvoiceRights = disputeRights;
            }
        }

        /// <summary>
        /// Applies the ticked optional columns: it rebuilds the selection, updates which grid
        /// columns show, and reloads the list with them.
        /// </summary>
        private void SearchInvoice()
        {
            if (_selectedColumns == null)
            {
                _selectedColumns = new List<InvoiceComparatorDynamicColumn>();
            }
            // Keeps the ticked entries in dropdown order; for example, ticking OrderTitle and
            // AccountCode sends a list of exactly those two values.
            _selectedColumns = AdditionalColumns.Where(x => x.IsSelected).Select(x => x.Entity).ToList();
            SetColumnsVisibility();

            GetInvoiceList(_selectedColumns);
        }

        /// <summary>
        /// Copies the tick state of five specific optional columns onto the visibility object the
        /// grid binds to. First throws if any of those enum values has no entry in
        /// AdditionalColumns.
        /// </summary>
        private void SetColumnsVisibility()
        {
            if (ColumnsVisibility != null && AdditionalColumns != null)
            {
                ColumnsVisibility.IsPOSupplierVisible = AdditionalColumns.Where(x => x.Entity == InvoiceComparatorDynamicColumn.POSupplier).Select(x => x.IsSelected).First();
                ColumnsVisibility.IsInvoiceSupplierVisible = AdditionalColumns.Where(x => x.Entity == InvoiceComparatorDynamicColumn.InvSupplier).Select(x => x.IsSelected).First();
                ColumnsVisibility.IsJournalTypeVisible = AdditionalColumns.Where(x => x.Entity == InvoiceComparatorDynamicColumn.JournalType).Select(x => x.IsSelected).First();
                ColumnsVisibility.IsOrderTitleVisible = AdditionalColumns.Where(x => x.Entity == InvoiceComparatorDynamicColumn.OrderTitle).Select(x => x.IsSelected).First();
                ColumnsVisibility.IsAccountCodeVisible = AdditionalColumns.Where(x => x.Entity == InvoiceComparatorDynamicColumn.AccountCode).Select(x => x.IsSelected).First();
            }
        }

        public void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                // Count of ticked entries shown by the dropdown; for example, three ticked entries
                // give 3.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                //force changes
                RaiseCommandChanges();
            }
        }

        private void RaiseCommandChanges()
        {
            SearchInvoiceCommand.RaiseCanExecuteChanged();
        }

        private bool CanDownloadInvoice(InvoiceComparatorDetail selectedInvoiceDetails)
        {
            return selectedInvoiceDetails != null;
        }
        /// <summary>
        /// Command handler that starts the download without awaiting it; the async method handles
        /// busy state and alerts itself.
        /// </summary>
        private void DownloadInvoice(InvoiceComparatorDetailViewModel selectedInvoiceDetails)
        {
            _ = DownloadInvoiceAsync(selectedInvoiceDetails);
        }
        private async Task DownloadInvoiceAsync(InvoiceComparatorDetailViewModel selectedInvoiceDetails)
        {
            AddIsBusy();
            try
            {
            // A document is looked up by either id, so one non-blank id is enough; if both are
            // blank, or the row is null, the warning below is shown.
            if (selectedInvoiceDetails != null && (!string.IsNullOrWhiteSpace(selectedInvoiceDetails.EttId) || !string.IsNullOrWhiteSpace(selectedInvoiceDetails.InvoiceDocumentId)))
            {
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
                String path = "";
                try
                {
                    // A cancelled download leaves path empty, so nothing is opened.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
                        new DownloadInvoiceDocumentRequest { EttId = selectedInvoiceDetails.EttId, IndId = selectedInvoiceDetails.InvoiceDocumentId }, null, cancelToken);
                }
                catch (OperationCanceledException) { }
                if (!string.IsNullOrWhiteSpace(path))
                {
                    // Opens the downloaded file through Process.Start using the returned path.
                    System.Diagnostics.Process.Start(path);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Document not found.");
            }
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Navigates to the purchasing module only when the row has both an order number and an
        /// accounting company; otherwise it does nothing.
        /// </summary>
        private void NavigateOrder(InvoiceComparatorDetailViewModel selectedPurchaseOrderDetails)
        {
            if (selectedPurchaseOrderDetails != null
                && !string.IsNullOrEmpty(selectedPurchaseOrderDetails.OrderNumber)
                && !string.IsNullOrEmpty(selectedPurchaseOrderDetails.AccountingCompanyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedPurchaseOrderDetails.OrderNumber, selectedPurchaseOrderDetails.AccountingCompanyId);
            }
        }

        /// <summary>
        /// Pushes the screen's filter state onto the collection view model and triggers its load.
        /// Status is null when the pending-only switch is off and AwaitingInvoiceAuthorisation when
        /// it is on.
        /// </summary>
        private void GetInvoiceList(List<InvoiceComparatorDynamicColumn> selectedColumns)
        {
            InvoiceComparatorList.ShowAgedInvoiceOnly = ShowAgedInvoiceOnly;
            InvoiceComparatorList.ShowDisputedInvoiceOnly = ShowDisputedInvoiceOnly;
            InvoiceComparatorList.InvoiceStatus = ShowAuthorisationPendingInvoiceOnly == false ? null : InvoiceComparatorStatus.AwaitingInvoiceAuthorisation;
            InvoiceComparatorList.SelectedColumns = selectedColumns;
            InvoiceComparatorList.RefreshWithselction(ComparatorInvoiceId);
            // Cleared after use so later refreshes do not jump back to the same invoice.
            ComparatorInvoiceId = null;
        }

        /// <summary>
        /// The grid is stored in a field because SetCulture and CreateWorkbook read it rather than
        /// taking it as a parameter; nothing happens when there is no collection view model.
        /// </summary>
        private async void ExportNonPOInvoices(VGridView grid)
        {
            if (InvoiceComparatorList != null)
            {
                _dataGrid = grid;
                await ExportNonPOInvoiceListAsync();
            }
        }

        /// <summary>
        /// Builds the workbook under the grid's culture, exports it to a memory stream, and passes
        /// it to the document service, which returns a path. The file is opened only when a path
        /// comes back.
        /// </summary>
        private async Task ExportNonPOInvoiceListAsync()
        {

            // The culture is switched before the workbook is built, because the date-to-string and
            // number conversions in AddDataRows use the thread's current culture.
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // Slashes and backslashes in the short date become hyphens so the date can sit in a
            // file name; hour, minute and second are not zero-padded, so 9:05:03 appears as 9-5-3.
            var FileName = string.Format("Invoice_Comparator_{0}_{1} {2}-{3}-{4}", InvoiceComparatorList.AccountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            FileDialogParameters dialogParameters = new FileDialogParameters(true);
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // Rewinds to the start because Export leaves the position at the end of the written
            // data.
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the xlsx provider, so the identifier ends in that
            // provider's first supported extension.
            response.Identifier = FileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            var path = await VMService.DataService
                .DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();
            RestoreCulture();
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Switches only when the grid respects its localization language and that culture's name
        /// differs, ignoring case, from the current one; the old culture is saved for
        /// RestoreCulture.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid != null && _dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = _dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Puts back the saved culture and clears the field so a second call does nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds one worksheet from the grid. Only bound columns that are visible and have a
        /// header are exported, in display order. The title occupies rows 0 to 1, the header row 2,
        /// and data follows below.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();

            //Disable history to avoid records about the cell values changes and decrease the export time
            workbook.History.IsEnabled = false;
            //Get grid columns which are visible in the grid
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible && c.Header != null).OrderBy(c => c.DisplayIndex).ToList();
            //Set the default column width
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);

            //Format column cell values
            SetFormatForColumn(worksheet, columns);

            // Becomes 1 when a header row is written, which moves the data rows one row further
            // down.
            int rowIndex = 0;
            //Add the header row if the grid has the header column visible
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                rowIndex++;
            }


            //Add the data rows
            AddDataRows(workbook, worksheet, rowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Applies per-column formatting by position, so worksheet column i matches columns[i].
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily themableFont = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (var i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(themableFont);
                // Columns headed "COY ID" or "ACCOUNT" get the "@" text format so values such as
                // 00123 keep their leading zeros.
                if (columns[i].Header != null && (columns[i].Header.ToString() == "COY ID" || columns[i].Header.ToString() == "ACCOUNT"))
                {
                    worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                }
                worksheet.Columns[i].SetIsWrapped(true);
                // Font size 8pt converts to about 10.67 pixels.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                //Set column cell horizontal alignment
                System.Windows.TextAlignment cellTextAlignment = columns[i].TextAlignment;
                // Left and Right map directly; any other alignment, such as Center or Justify, is
                // exported centred.
                if (cellTextAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (cellTextAlignment == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        /// <summary>
        /// Writes the header texts into worksheet row 2 starting at column 0 and applies the named
        /// header style to each cell.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            numberOfGroupDescriptors = 0;
            int columnIndex = numberOfGroupDescriptors;

            // 60pt converts to 80 pixels for the header row height.
            worksheet.Rows[2].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            CellStyle gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom
            , true);
            gridHeaderRowStyle = gridHeaderRowStyle.SetGridHeaderRowStyle();
            //Add column data in the worksheet
            for (var i = 0; i < columns.Count; i++)
            {
                // Headers given as a TextBlock contribute their Text; other header objects
                // contribute their ToString result.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[2, columnIndex].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[2, columnIndex].SetValue(columns[i].Header.ToString());
                }

                // set style
                worksheet.Cells[2, columnIndex].SetStyleName("GridHeaderRowStyle");
                //set next worksheet column index value
                columnIndex++;
            }
        }

        /// <summary>
        /// Writes the merged title, sets row heights, and fills one worksheet row per item. With a
        /// header row, startRowIndex is 1, so item 0 lands in row 3; without one, it lands in row
        /// 2.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom
           , true);
            gridDataRowStyle = gridDataRowStyle.SetGridDataRowStyle();

            // Merges rows 0 to 1 across every exported column; for example, four columns merge the
            // block A1:D2 for the title.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(20);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("INVOICE COMPARATOR ({0})", InvoiceComparatorList.DisplayText));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            var fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);
            //Add rows data in the worksheet
            for (var dataItemIndex = 0; dataItemIndex < items.Count + 3; dataItemIndex++)
            {
                if (dataItemIndex == 2)
                {
                    // Row 2 holds the headers and gets 30pt; every other row gets 20pt.
                    worksheet.Rows[dataItemIndex].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[dataItemIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                if (dataItemIndex >= items.Count)
                {
                    continue;
                }
                var columnIndex = 0;
                //Add a cell for every column
                for (var i = 0; i < columns.Count; i++)
                {
                    var cellValue = columns[i].GetValueForItem(items[dataItemIndex]);

                    if (cellValue != null && cellValue is DateTime)
                    {
                        // Dates are written as culture-formatted short date text without the time
                        // part.
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }
                    if (cellValue != null && cellValue is decimal)
                    {
                        // Decimals are rounded to two places and written as numbers formatted
                        // "#,##0.00"; for example, 1234.567 becomes 1234.57 and displays as
                        // 1,234.57.
                        cellValue = decimal.Round((decimal)cellValue, 2);
                    }
                    if (cellValue != null && cellValue is decimal)
                    {
                        var amount = 0.00;
                        amount = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[startRowIndex + dataItemIndex + 2, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[startRowIndex + dataItemIndex + 2, columnIndex].SetValue(amount);
                    }
                    else
                    {
                        // Other values are written as text with HTML-like tags and &nbsp; removed;
                        // for example, "<b>Paid</b>&nbsp;" becomes "Paid". Null values are written
                        // as null.
                        string regexPattern = @"<[^>]+>|&nbsp;";
                        worksheet.Cells[startRowIndex + dataItemIndex + 2, columnIndex].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), regexPattern, "", RegexOptions.Compiled) : null);
                    }
                    worksheet.Cells[startRowIndex + dataItemIndex + 2, columnIndex].SetStyleName("GridDataRowStyle");
                    columnIndex++;
                }
            }
        }
        /// <summary>
        /// Converts points to pixels at 96 pixels per 72 points; for example, 60pt becomes 80
        /// pixels.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans up the child view models and menu items before releasing them, drops the commands
        /// so they would be recreated on next access, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (InvoiceContextMenu != null)
            {
                InvoiceContextMenu.ForEach(x => x.Cleanup());
                InvoiceContextMenu.Clear();
                InvoiceContextMenu = null;
            }
            if (InvoiceComparatorList != null)
            {
                InvoiceComparatorList.Cleanup();
                InvoiceComparatorList = null;
            }
            if (InvoiceDetailView != null)
            {
                InvoiceDetailView.Cleanup();
                InvoiceDetailView = null;
            }
            if (ColumnsVisibility != null)
            {
                ColumnsVisibility.Cleanup();
                ColumnsVisibility = null;
            }

            if (_selectedColumns != null)
            {
                _selectedColumns.Clear();
                _selectedColumns = null;
            }

            if (_dataGrid != null)
            {
                _dataGrid = null;
            }

            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }

            if (AdditionalColumns != null)
            {
                // Entries are cleaned up before the collection itself, because the collection is
                // set to null right after.
                AdditionalColumns.CleanupItems();
                AdditionalColumns.Cleanup();
                AdditionalColumns = null;
            }

            _additionalColumnCheckUncheckCommand = null;
            _searchInvoiceCommand = null;
            _navigateOrderCommand = null;
            _downloadInvoiceCommand = null;
            _exportCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
