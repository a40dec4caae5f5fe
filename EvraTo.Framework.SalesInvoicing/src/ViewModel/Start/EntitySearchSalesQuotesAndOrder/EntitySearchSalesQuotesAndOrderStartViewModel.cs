/*
 * Backs a search screen for sales quotations and orders. It holds filter values bound from the
 * view and lookups for accounting company, customer and project. A search turns those values into
 * a request and hands it to a results collection, which is refreshed. Initialise builds the
 * lookups and starts two loads: stage and status attribute rows, and the stage-to-status map.
 * Choosing a stage later narrows Statuses using both. Choosing an accounting company enables
 * searching and scopes the project lookup. Results can be exported to xlsx, grid filters can be
 * cleared, and a row can be opened in the order view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Helper.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySearchSalesQuotesAndOrder
{
    public class EntitySearchSalesQuotesAndOrderStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Invoked from the Actions setter only when a different collection is assigned, because
        /// Set returns true only on an actual change.
        /// </summary>
        public Action _orderActions;
        /// <summary>
        /// Filled by GetStageStatusMapDetails and read by OnSelectedStageIdChange to find which
        /// status ids belong to a stage; it stays unassigned if the load is cancelled.
        /// </summary>
        private List<SalesOrderStageStausMapResponse> _orderStageStatusMapDetails;
        /// <summary>
        /// Holds both stage and status attribute rows from one request; it feeds the initial Stages
        /// and Statuses lists and the per-stage status filtering.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _purchAttributeLookupDetails;
        private SalesQuotesAndOrderResponseCollection _quotesOrderCollection;

        /// <summary>
        /// Replaced with a new instance on every search rather than reused, so each search starts
        /// with a fresh Input and fresh results.
        /// </summary>
        public SalesQuotesAndOrderResponseCollection QuotesOrderCollection
        {
            get => _quotesOrderCollection;
            set => Set(() => QuotesOrderCollection, ref _quotesOrderCollection, value);
        }

        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get => _accountingCompanyLookup;
            set => Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);
        }

        private CompanyLookupControlViewModel _customerLookup;

        public CompanyLookupControlViewModel CustomerLookup
        {
            get => _customerLookup;
            set => Set(() => CustomerLookup, ref _customerLookup, value);
        }
        private EntityProjectLookupControlViewModel _projectLookupControl;

        public EntityProjectLookupControlViewModel ProjectLookupControl
        {
            get => _projectLookupControl;
            set => Set(() => ProjectLookupControl, ref _projectLookupControl, value);
        }

        private SpecialisedObservableCollection<Lookup> _stages;

        public SpecialisedObservableCollection<Lookup> Stages
        {
            get => _stages;
            set => Set(() => Stages, ref _stages, value);
        }
        private SpecialisedObservableCollection<Lookup> _statuses;

        public SpecialisedObservableCollection<Lookup> Statuses
        {
            get => _statuses;
            set => Set(() => Statuses, ref _statuses, value);
        }
        /// <summary>
        /// The only filter the search command requires; CanSearchSalesQuotesAndOrders tests it for
        /// a non-blank value.
        /// </summary>
        private string _coyId;
        private string _custCoyId;
        private string _custCmpId;
        /// <summary>
        /// When false, a search sends only company, order number and customer, and every other
        /// filter below is ignored even if set.
        /// </summary>
        private bool _isAdvancedFilterApplied;
        private string _orderNumber;
        private string _quotationName;
        private string _selectedStageId;
        private string _selectedStatusId;
        private string _projectCodeId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private DateTime? _orderFromDate;
        private DateTime? _orderToDate;
        private bool _isProjectEditable;

        public string CoyId
        {
            get => _coyId;
            set => Set(() => CoyId, ref _coyId, value);
        }

        public string CustCoyId
        {
            get => _custCoyId;
            set => Set(() => CustCoyId, ref _custCoyId, value);
        }

        public string CustCmpId
        {
            get => _custCmpId;
            set => Set(() => CustCmpId, ref _custCmpId, value);
        }

        public bool IsAdvancedFilterApplied
        {
            get => _isAdvancedFilterApplied;
            set => Set(() => IsAdvancedFilterApplied, ref _isAdvancedFilterApplied, value);
        }

        public string OrderNumber
        {
            get => _orderNumber;
            set => Set(() => OrderNumber, ref _orderNumber, value);
        }
        public string QuotationName
        {
            get => _quotationName;
            set => Set(() => QuotationName, ref _quotationName, value);
        }

        public string SelectedStageId
        {
            get => _selectedStageId;
            set
            {
                // The stage handler runs only when the value really changes, so assigning the same
                // stage again does not wipe and rebuild Statuses.
                if (Set(() => SelectedStageId, ref _selectedStageId, value))
                {
                    OnSelectedStageIdChange(value);
                }
            }
        }

        public string SelectedStatusId
        {
            get => _selectedStatusId;
            set => Set(() => SelectedStatusId, ref _selectedStatusId, value);
        }

        public string ProjectCodeId
        {
            get => _projectCodeId;
            set => Set(() => ProjectCodeId, ref _projectCodeId, value);
        }
        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        public DateTime? OrderFromDate
        {
            get => _orderFromDate;
            set => Set(() => OrderFromDate, ref _orderFromDate, value);
        }

        public DateTime? OrderToDate
        {
            get => _orderToDate;
            set => Set(() => OrderToDate, ref _orderToDate, value);
        }

        /// <summary>
        /// True only after an accounting company with a non-blank id is picked, since the project
        /// lookup is built for that company.
        /// </summary>
        public bool IsProjectEditable
        {
            get => _isProjectEditable;
            set => Set(() => IsProjectEditable, ref _isProjectEditable, value);
        }

        private SpecialisedObservableCollection<MenuItem> _actions;
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Created on first read, so CreateActions can add to it even if nothing assigned it
            // yet.
            get => _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>());
            set
            {
                if (Set(() => Actions, ref _actions, value))
                {
                    _orderActions?.Invoke();
                }
            }
        }

        private RelayCommand<VGridView> _exportExcelCommand;

        public RelayCommand<VGridView> ExportExcelCommand
        {
            // Enabled only while the grid has rows; it is re-evaluated through
            // RaiseCommandChanges, which runs whenever the results collection changes.
            get => _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel, CanExport));

        }

        private RelayCommand _resetSearchFiltersCommand;

        public RelayCommand ResetSearchFiltersCommand
        {
            get => _resetSearchFiltersCommand ?? (_resetSearchFiltersCommand = new RelayCommand(ResetSearchFilters));
        }

        private RelayCommand _searchSalesQuotesAndOrdersCommand;

        public RelayCommand SearchSalesQuotesAndOrdersCommand
        {
            // The can-execute check is re-run after an accounting company change, because that is
            // when CoyId changes.
            get => _searchSalesQuotesAndOrdersCommand ?? (_searchSalesQuotesAndOrdersCommand = new RelayCommand(
                SearchSalesQuotesAndOrders, CanSearchSalesQuotesAndOrders));
        }

        private RelayCommand<BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel>> _navigateOrderCommand;

        public RelayCommand<BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel>> NavigateOrderCommand
        {
            get => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel>>(NavigateOrder));
        }

        private RelayCommand<VGridView> _clearFilterCommand;

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters));
            }
        }

        /// <summary>
        /// Passes the screen title, its second text argument and the icon resource to the
        /// navigation base.
        /// </summary>
        public EntitySearchSalesQuotesAndOrderStartViewModel() : base("Search Sales Quotation/Order", "Search Sales Quotation/Order", new ResourceIcon("PurchasingGeometry"))
        {
        }

        protected override void Initialise()
        {
            // Assigned before CreateActions, which appends to this collection; the assignment also
            // invokes _orderActions if one is already set.
            Actions = new SpecialisedObservableCollection<MenuItem>();
            CreateActions();
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);

            // The customer lookup is limited to customer, owner and builder companies, and its
            // callback keeps CustCmpId in step with the selection.
            CustomerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
            {
                CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum> { CompanyTypeEnum.Customer, CompanyTypeEnum.Owner, CompanyTypeEnum.Builder },
                FetchAPValid = true,
                FetchOnlyActivatedAccountingCompanies = true,
                ShowCredit = true,
                FetchInterCompany = true
            }, CustomerLookup_SelectedItemChanged, false);
            Stages = new SpecialisedObservableCollection<Lookup>();
            Statuses = new SpecialisedObservableCollection<Lookup>();
            // The task is not awaited, so Initialise returns while both loads are still running.
            // Stages and Statuses fill in later, and OnSelectedStageIdChange relies on both
            // results having arrived.
            Task task = Task.WhenAll(new List<Task> { GetAttributeByLookupCode(), GetStageStatusMapDetails() });
            base.Initialise();
        }

        /// <summary>
        /// Re-queries can-execute for the two commands whose enablement depends on changing state:
        /// grid rows for export and CoyId for search.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _exportExcelCommand?.RaiseCanExecuteChanged();
            _searchSalesQuotesAndOrdersCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// async void adapter, because RelayCommand takes a synchronous Action; the awaited work is
        /// in ExportAsync.
        /// </summary>
        private async void ExportExcel(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            string header = $"Sales Quotes And Order";
            // Slashes and backslashes in the short date are replaced with hyphens so the date part
            // cannot be read as folder separators in the file name.
            string fileName = $"{header} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}";
            var formatProvider = new XlsxFormatProvider();
            var stream = new MemoryStream();
            // Only bound columns are exported; other column types are skipped.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing so the download service reads the workbook from
            // its first byte.
            stream.Seek(0, SeekOrigin.Begin);
            // The identifier is the file name plus the xlsx provider's first supported extension,
            // which becomes the saved file's name.
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse()
            {
                ByteStream = stream,
                Identifier = fileName + formatProvider.SupportedExtensions.First(),
            };
            // Raises the busy indicator; it is lowered after the try block whether the download
            // succeeds or throws.
            AddIsBusy();

            string path = null;
            // Any exception from the download is swallowed, leaving path null, so no success
            // message is shown and nothing is opened.
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest()
                {
                    HideDownloadedDocumentOnUI = false,
                });
            }
            catch (Exception)
            {
            }
            RemoveIsBusy();

            // The file is announced and opened with Process.Start only when the service returns a
            // non-blank path.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                Process.Start(path);
            }
        }

        /// <summary>
        /// A company with a non-blank id builds a new project lookup scoped to that company and
        /// clears the chosen project, so a project from another company cannot linger. Anything
        /// else clears CoyId, locks the project lookup and deselects its item.
        /// </summary>
        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId))
            {
                CoyId = selectedItem.AccountingCompanyId;
                ProjectCodeId = null;
                ProjectLookupControl = new EntityProjectLookupControlViewModel(NavigationContext, ProjectLookupControl_SelectedItemChanged, CoyId);
                IsProjectEditable = true;
            }
            else
            {
                CoyId = null;
                IsProjectEditable = false;
                if (ProjectLookupControl != null)
                {
                    ProjectLookupControl.SelectedItem = null;
                }
            }
            // CoyId may have changed, and it drives whether searching is allowed.
            RaiseCommandChanges();
        }

        public void CustomerLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A missing selection, missing entity or blank company id all map to null, which drops
            // the customer filter from the request.
            CustCmpId = selectedItem?.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId)
                ? selectedItem.Entity.CompanyId : null;
        }

        private void ProjectLookupControl_SelectedItemChanged(EntityProjectLookupViewModel selectedItem)
        {
            // The project filter sends the selected item's SopId, or null when nothing or a blank
            // id is chosen.
            ProjectCodeId = selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.SopId) ? selectedItem.SopId : null;

        }

        /// <summary>
        /// Requests stage and status codes in one call, then sorts each returned row into Stages or
        /// Statuses by comparing its LookupCode with the enum's key string. Rows with any other
        /// code are ignored. On cancellation the busy indicator is still lowered and nothing is
        /// added.
        /// </summary>
        public async Task GetAttributeByLookupCode()
        {
            AddIsBusy();
            try
            {
                _purchAttributeLookupDetails = await VMService.DataService.PurchasingDataserviceAPI
                .GetPurchAttributeByLookupCode(new GetPurchAttributeByLookupCodeRequest()
                {
                    LookupCodeList = new List<PurchAttributeLookupCode> { PurchAttributeLookupCode.StageCode, PurchAttributeLookupCode.StatusCode }
                }, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_purchAttributeLookupDetails != null && _purchAttributeLookupDetails.Any())
            {
                foreach (var f in _purchAttributeLookupDetails)
                {
                    if (f.LookupCode == EnumsHelper.GetKeyValue(PurchAttributeLookupCode.StageCode))
                    {
                        Stages.Add(new Lookup { Identifier = f.PatId, Description = f.PatDescription });
                    }
                    else if (f.LookupCode == EnumsHelper.GetKeyValue(PurchAttributeLookupCode.StatusCode))
                    {
                        Statuses.Add(new Lookup { Identifier = f.PatId, Description = f.PatDescription });
                    }
                }
            }
        }

        /// <summary>
        /// Clears every filter value, both company and customer lookup selections, and the current
        /// results. IsAdvancedFilterApplied is left as it is.
        /// </summary>
        private void ResetSearchFilters()
        {
            CoyId = null;
            OrderNumber = null;
            QuotationName = null;
            ProjectCodeId = null;
            CustCmpId = null;
            // If a stage was selected, this change runs OnSelectedStageIdChange, which empties
            // Statuses and leaves it empty because null matches neither stage.
            SelectedStageId = null;
            SelectedStatusId = null;
            FromDate = null;
            ToDate = null;
            OrderFromDate = null;
            OrderToDate = null;
            if (_accountingCompanyLookup != null)
            {
                AccountingCompanyLookup.SelectedItem = null;
            }

            if (_customerLookup != null)
            {
                CustomerLookup.SelectedItem = null;
            }

            // The existing collection is emptied but kept, unlike a new search, which replaces it.
            if (_quotesOrderCollection != null)
            {
                QuotesOrderCollection.CleanupItems();
                QuotesOrderCollection.Clear();
            }
        }

        /// <summary>
        /// Runs only when base validation passes. The previous results collection is cleaned up and
        /// replaced, and the new one is subscribed so each change re-evaluates the export command.
        /// The request is built from the basic or the full filter set and then loaded with Refresh.
        /// </summary>
        private void SearchSalesQuotesAndOrders()
        {
            if (Validate())
            {
                if (QuotesOrderCollection != null)
                {
                    QuotesOrderCollection.Cleanup();
                    QuotesOrderCollection = null;
                }
                QuotesOrderCollection = new SalesQuotesAndOrderResponseCollection();
                QuotesOrderCollection.CollectionChanged += QuotesOrderCollection_CollectionChanged;

                if (QuotesOrderCollection != null)
                {
                    if (!IsAdvancedFilterApplied)
                    {
                        QuotesOrderCollection.Input = new SearchSalesQuotesAndOrderRequest
                        {
                            CoyId = CoyId,
                            OrderNo = OrderNumber,
                            CmpIdCustomer = CustCmpId
                        };
                    }
                    else
                    {
                        QuotesOrderCollection.Input = new SearchSalesQuotesAndOrderRequest
                        {
                            CoyId = CoyId,
                            OrderNo = OrderNumber,
                            CmpIdCustomer = CustCmpId,
                            QuotationName = QuotationName,
                            ProjectCodeId = ProjectCodeId,
                            StageId = SelectedStageId,
                            StatusId = SelectedStatusId,
                            FromDate = FromDate == null ? default(DateTime?) : FromDate.Value.Date,
                            ToDate = ToDate == null ? default(DateTime?) : ToDate.Value.Date.AddDays(1).AddSeconds(-1),
                            OrderFromDate = OrderFromDate == null ? default(DateTime?) : OrderFromDate.Value.Date,
                            OrderToDate = OrderToDate == null ? default(DateTime?) : OrderToDate.Value.Date.AddDays(1).AddSeconds(-1),
                        };
                    }
                    // Loads results using the Input just assigned, so Input must be set before
                    // this call.
                    QuotesOrderCollection.Refresh();
                }
            }
        }

        private bool CanSearchSalesQuotesAndOrders()
        {
            return !string.IsNullOrWhiteSpace(CoyId);
        }

        /// <summary>
        /// Keeps export enablement in step with whether the grid has rows.
        /// </summary>
        private void QuotesOrderCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public void CreateActions()
        {
            // This local list shadows the Actions property, so the final append uses this.Actions
            // to reach the property.
            List<MenuItem> Actions = new List<MenuItem>();

            // Adds a single half-size menu item whose command opens the sales quote and order
            // view.
            var orderActions = new MenuItem("Sales Quote & Order", "Sales Quote & Order", new ResourceIcon("SalesInvoicingGeometry"), new RelayCommand(SalesOrderCommand))
            {
                DisplaySize = DisplaySize.Half,
            };
            Actions.Add(orderActions);

            this.Actions.AddRange(Actions);
        }

        private void SalesOrderCommand()
        {
            // Passes null as the navigation argument, unlike NavigateOrder, which supplies a
            // company and order number.
            base.VMService.ModuleNavigationService.SalesInvoicing.NavigateToSalesQuotesAndOrder(null);
        }

        /// <summary>
        /// Navigates only when the row has both a company id and an order number. The dictionary
        /// keys are the names the target view receives.
        /// </summary>
        private void NavigateOrder(BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel> orderItem)
        {
            if (orderItem != null && orderItem.Entity != null &&
                !string.IsNullOrWhiteSpace(orderItem.Entity.CoyId) && !string.IsNullOrWhiteSpace(orderItem.Entity.OrderNo))
            {
                var param = new Dictionary<string, object>();
                param.Add("AccountingCompanyId", orderItem.Entity.CoyId);
                param.Add("OrderNumber", orderItem.Entity.OrderNo);

                base.VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(param);
            }
        }

        /// <summary>
        /// Notifications are suspended while each column's filters are cleared and then resumed, so
        /// the grid is told of the change once rather than once per column.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Statuses is cleared on every stage change and refilled only for the Quotation or Order
        /// stage. It then holds the status attribute rows whose PatId appears in the map for that
        /// stage; for example, a stage mapped to two status ids yields at most those two entries.
        /// Any other stage, or null, leaves it empty.
        /// </summary>
        private void OnSelectedStageIdChange(string stageId)
        {
            //clear the statuses
            Statuses.Clear();

            if (stageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.Quotation)
                || stageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.Order))
            {
                // Collects the status ids mapped to the chosen stage. The list may contain
                // repeats, but Contains below makes each attribute row appear at most once.
                var stausIds = _orderStageStatusMapDetails.Where(m => m.StageId == stageId).Select(m => m.StatusId).ToList();

                var statusesList = _purchAttributeLookupDetails.Where(d => stausIds.Contains(d.PatId)).ToList();
                foreach (var status in statusesList)
                {
                    Statuses.Add(new Lookup { Identifier = status.PatId, Description = status.PatDescription });
                }
            }
        }

        /// <summary>
        /// Loads the stage-to-status map used by OnSelectedStageIdChange. Cancellation is
        /// swallowed, and the busy indicator is lowered in every case.
        /// </summary>
        private async Task GetStageStatusMapDetails()
        {
            AddIsBusy();
            try
            {
                _orderStageStatusMapDetails = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderStageStausMapDetails(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Drops the cached commands so they would be rebuilt on next access. It clears and
        /// releases each owned lookup and collection, checking for null because some may never have
        /// been created, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            _exportExcelCommand = null;
            _resetSearchFiltersCommand = null;
            _searchSalesQuotesAndOrdersCommand = null;
            _navigateOrderCommand = null;
            _clearFilterCommand = null;

            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Clear();
                _accountingCompanyLookup = null;
            }

            if (_customerLookup != null)
            {
                _customerLookup.Clear();
                _customerLookup = null;
            }

            if (_projectLookupControl != null)
            {
                _projectLookupControl.Clear();
                _projectLookupControl = null;
            }

            if (_stages != null)
            {
                _stages.Clear();
                _stages = null;
            }

            if (_statuses != null)
            {
                _statuses.Clear();
                _statuses = null;
            }

            if (_quotesOrderCollection != null)
            {
                _quotesOrderCollection.Cleanup();
                _quotesOrderCollection = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            base.Cleanup();
        }
    }
}
