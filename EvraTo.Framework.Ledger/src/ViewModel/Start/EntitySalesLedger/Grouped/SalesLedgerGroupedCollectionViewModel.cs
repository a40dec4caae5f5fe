/*
 * Pages sales-ledger rows grouped by customer and currency into a scrolling list and opens dialogs
 * from the selected rows. GetItems turns SearchRequest.Entity into a paged service call and wraps
 * each returned group in a row view model. The context-menu commands check the current selection
 * before they run. RaiseCommandChanges re-checks them whenever the selection changes. Each command
 * copies filters from SearchRequest.Entity and fields from the chosen rows into a dictionary, then
 * hands that dictionary to a ledger navigation dialog. Cleanup releases the commands, the search
 * request and the menu, and stops auto paging.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped
{
    public class SalesLedgerGroupedCollectionViewModel : BaseScrollCollection<SalesLedgerGroupDetailViewModel>
    {
        #region FIELDS

        /// <summary>
        /// Set once from the constructor; when true, CanOpenStatementGroupMaintainer always returns
        /// false.
        /// </summary>
        private bool _isCoyInactive;
        private string _functionalCurrency;
        private bool _isAsAtDateAmount;
        /// <summary>
        /// Holds the filters for both GetItems and the dialog commands; it is expected to be set
        /// before the first page loads, since GetItems reads SearchRequest.Entity without a null
        /// check.
        /// </summary>
        private SalesLedgerInvoiceSearchRequestViewModel _searchRequest;
        private List<MenuItem> _contextMenu;
        private bool _isStatementGroupVisible;

        #endregion

        #region PROPERTIES

        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        public bool IsAsAtDateAmount
        {
            get { return _isAsAtDateAmount; }
            set { Set(() => IsAsAtDateAmount, ref _isAsAtDateAmount, value); }
        }

        public SalesLedgerInvoiceSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        public bool IsStatementGroupVisible
        {
            get { return _isStatementGroupVisible; }
            set { Set(() => IsStatementGroupVisible, ref _isStatementGroupVisible, value); }
        }
        #endregion

        #region COMMANDS
        /// <summary>
        /// The commands are created lazily; RaiseCommandChanges and Cleanup check these backing
        /// fields so that they do not force creation.
        /// </summary>
        private RelayCommand _displayInvoiceListCommand;
        public RelayCommand DisplayInvoiceListCommand
        {
            get { return _displayInvoiceListCommand ?? (_displayInvoiceListCommand = new RelayCommand(DisplayInvoiceList, CanDisplayInvoiceList)); }
        }

        private RelayCommand _statementGroupMaintainerCommand;
        public RelayCommand StatementGroupMaintainerCommand
        {
            get { return _statementGroupMaintainerCommand ?? (_statementGroupMaintainerCommand = new RelayCommand(OpenStatementGroupMaintainer, CanOpenStatementGroupMaintainer)); }
        }

        /// <summary>
        /// Takes the row as its command parameter and has no CanExecute, so it works without a
        /// current selection.
        /// </summary>
        private RelayCommand<SalesLedgerGroupDetailViewModel> _displayInvoicesListCommand;
        public RelayCommand<SalesLedgerGroupDetailViewModel> DisplayInvoicesListCommand
        {
            get { return _displayInvoicesListCommand ?? (_displayInvoicesListCommand = new RelayCommand<SalesLedgerGroupDetailViewModel>(DisplayInvoiceList)); }
        }

        private RelayCommand _exportCustomerStatementCommand;
        public RelayCommand ExportCustomerStatementCommand
        {
            get { return _exportCustomerStatementCommand ?? (_exportCustomerStatementCommand = new RelayCommand(ExportCustomerStatement, CanExportCustomerStatement)); }
        }
        #endregion

        #region CONSTRUCTOR

        public SalesLedgerGroupedCollectionViewModel(INavigationContext context, bool isCoyInactive)
            : base(context, false)
        {
            // Turned on here and back off in Cleanup.
            AutoPage = true;
            this._isCoyInactive = isCoyInactive;            
            // Reset to false first so the statement group UI stays hidden unless the permission
            // check below passes.
            IsStatementGroupVisible = false;
            ContextMenu = new List<MenuItem>();
            // Menu order is View, then Statement Group Maintenance when permitted, then
            // Customer(s) Statement.
            ContextMenu.Add(new MenuItem() { Label = "View", Command = DisplayInvoiceListCommand, Icon = "ViewGeometry" });
            // Permission is checked only once, at construction, so a change in rights shows up
            // only in a new instance of this view model.
            if (VMService.ModuleService.GetSecurityKey("Ledger", "9C9162EB-2252-45BE-A744-F9016038C149").Permission)
            {
                IsStatementGroupVisible = true;
                ContextMenu.Add(new MenuItem() { Label = "Statement Group Maintenance", Command = StatementGroupMaintainerCommand, Icon = "CustomizeGeometry" });
            }
            ContextMenu.Add(new MenuItem() { Label = "Customer(s) Statement", Command = ExportCustomerStatementCommand, Icon = "ExportGeometry" });
            
        }
       
        #endregion

        #region METHODS
        #region COMMAND METHODS
        
        protected override void OnSelectedItemChanged()
        {
            // Command states are refreshed before the base class handles the change.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        private void RaiseCommandChanges()
        {
            // Only parameterless commands with a CanExecute are raised; DisplayInvoicesListCommand
            // has nothing to re-evaluate.
            if (_displayInvoiceListCommand != null)
            {
                _displayInvoiceListCommand.RaiseCanExecuteChanged();
            }

            if (_statementGroupMaintainerCommand != null)
            {
                _statementGroupMaintainerCommand.RaiseCanExecuteChanged();
            }                     
            if (_exportCustomerStatementCommand != null)
            {
                _exportCustomerStatementCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        protected override async Task<ScrollResult<List<SalesLedgerGroupDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // In design mode, random rows are returned with fixed paging values and no service
            // call is made.
            if (IsInDesignMode)
            {                
                // Create random datas.
                var results = Randomizer.GetSalesLedgerGroupDetails();

                return new ScrollResult<List<SalesLedgerGroupDetailViewModel>>(results, 1, 1, 100, 1);
            }

            if (request != null)
            {
                // Overrides the caller's page size, so each fetch asks for up to 3000 groups.
                request.PageSize = 3000;
            }

            // The paging info and the current search entity travel together in a single request
            // object.
            SalesLedgerInvPagedRequest pagedReq = new SalesLedgerInvPagedRequest()
            {
                PagedRequest = request,
                SalesLedgerInvSearchRequest = SearchRequest.Entity
            };

            PagedResponse<List<SalesLedgerGroupDetail>> data = await VMService.DataService.SSFinanceAPI.GetEntSalesLedgerGroup(pagedReq, token);
            // A null response, a null result or an empty list all give EmptyResult.
            if (data != null && data.Result != null && data.Result.Any())
            {
                // Each service record is wrapped in a row view model that shares this view's
                // NavigationContext.
                var vms = data.Result.Select(x => new SalesLedgerGroupDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<SalesLedgerGroupDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<SalesLedgerGroupDetailViewModel>>.EmptyResult();            
        }

        /*invoke invoice details pop up*/
        private bool CanDisplayInvoiceList()
        {
            // Requires exactly one selected row, which OpenInvoiceListPopUp relies on when it
            // falls back to SelectedItem.
            return SelectedItem != null && SelectedItems != null && SelectedItems.Count == 1;
        }

        private void DisplayInvoiceList()
        {
            // Passing null makes OpenInvoiceListPopUp read the customer from SelectedItem.
            OpenInvoiceListPopUp(null);
        }
        private void DisplayInvoiceList(SalesLedgerGroupDetailViewModel seletedGroup)
        {            
            OpenInvoiceListPopUp(seletedGroup);
        }

        /// <summary>
        /// Builds a per-group invoice search from the current filters, narrowed to one customer,
        /// currency and customer type.
        /// </summary>
        private void OpenInvoiceListPopUp(SalesLedgerGroupDetailViewModel seletedGroup)
        {
            // Date filters are rebuilt from year, month and day only, so a value at 14:30 on some
            // day becomes midnight of that same day, and null stays null. FetchOnlyInvoices is
            // always true here.
            var groupInvoiceRequest = new SalesLedgerInvoiceSearchRequest
            {
                StatusCategory = SearchRequest.Entity.StatusCategory,
                AccountingCompanyId = SearchRequest.Entity.AccountingCompanyId,
                AccountCode=SearchRequest.Entity.AccountCode,
                AsAtDate = SearchRequest.Entity.AsAtDate == null? new DateTime?() : new DateTime(SearchRequest.Entity.AsAtDate.Value.Year, SearchRequest.Entity.AsAtDate.Value.Month, SearchRequest.Entity.AsAtDate.Value.Day),
                FromEffectiveDate = SearchRequest.Entity.FromEffectiveDate == null ? new DateTime?() : new DateTime(SearchRequest.Entity.FromEffectiveDate.Value.Year, SearchRequest.Entity.FromEffectiveDate.Value.Month, SearchRequest.Entity.FromEffectiveDate.Value.Day),
                ToEffectiveDate = SearchRequest.Entity.ToEffectiveDate == null? new DateTime?() : new DateTime(SearchRequest.Entity.ToEffectiveDate.Value.Year, SearchRequest.Entity.ToEffectiveDate.Value.Month, SearchRequest.Entity.ToEffectiveDate.Value.Day),
                ReceiptCurrencyId = SearchRequest.Entity.ReceiptCurrencyId,
                ReceiptBankAccount = SearchRequest.Entity.ReceiptBankAccount,
                GroupByManagementOffice = SearchRequest.Entity.GroupByManagementOffice,
                StatementGroupId = SearchRequest.Entity.StatementGroupId,
                InvoiceNumber = SearchRequest.Entity.InvoiceNumber,
                InvoiceCurrency = SearchRequest.Entity.InvoiceCurrency,
                InvTotalFrom = SearchRequest.Entity.InvTotalFrom,
                InvTotalTo = SearchRequest.Entity.InvTotalTo,
                FetchOnlyInvoices = true,
                CoyIsTravelType = SearchRequest.Entity.CoyIsTravelType
            };
                        
            // A row passed by DisplayInvoicesListCommand takes priority over the list selection.
            if (seletedGroup != null)
            {
                groupInvoiceRequest.CustomerId = seletedGroup.CustomerId;
                groupInvoiceRequest.CurrencyId = seletedGroup.CurrencyID;
                groupInvoiceRequest.InhApType = seletedGroup.CustomerType;
            }
            else
            {
                groupInvoiceRequest.CustomerId = SelectedItem.CustomerId;
                groupInvoiceRequest.CurrencyId = SelectedItem.CurrencyID;
                groupInvoiceRequest.InhApType = SelectedItem.CustomerType; 
            }

            // The dialog receives the functional currency and the as-at flag alongside the
            // request.
            var data = new Dictionary<string, object> { { "BaseCurrency", this.FunctionalCurrency }, { "IsAsAtDateAmount", IsAsAtDateAmount }, { "GroupInvoiceRequest", groupInvoiceRequest } };
            VMService.ModuleNavigationService.Ledger.SalesLedgerInvoicesListDailogView(base.NavigationContext, data);
        }

        private bool CanOpenStatementGroupMaintainer()
        { 
            // Needs an active company, exactly one selected row, a loaded search entity, and
            // grouping that is not by management office.
            return !_isCoyInactive && SelectedItem != null && SelectedItems != null && SelectedItems.Count == 1 && SearchRequest != null && SearchRequest.Entity != null && !SearchRequest.Entity.GroupByManagementOffice;
        }
        private void OpenStatementGroupMaintainer()
        {
            Lookup customerCompany = null; 
            Lookup statementGroup = null;
         
            // Each lookup stays null when the row has no selection or a blank id, so the dialog
            // opens without that value preselected.
            if (SelectedItem != null)
            {   
                if (!string.IsNullOrWhiteSpace(SelectedItem.CustomerId))
                {
                    customerCompany = new Lookup { Identifier = SelectedItem.CustomerId, Description = SelectedItem.Customer };
                }
                if (!string.IsNullOrWhiteSpace(SelectedItem.StatementGroupId))
                {
                    statementGroup = new Lookup { Identifier = SelectedItem.StatementGroupId, Description = SelectedItem.StatementGroupName };
                }
            } 

            // The company id comes from the search filters, not from the row;
            // CanOpenStatementGroupMaintainer guarantees that Entity is not null here.
            var parameter = new Dictionary<string, object>
            {
                {"CoyId", this._searchRequest.Entity.AccountingCompanyId},
                {"CustomerCompany", customerCompany ?? null},
                {"StatementGroup", statementGroup ?? null}
            };

            VMService.ModuleNavigationService.Ledger.StatementGroupMaintainerDailogView(base.NavigationContext, parameter);
        }  

        protected override void OnSelectedItemsChanged(IEnumerable<SalesLedgerGroupDetailViewModel> items)
        {
            // Multi-selection changes also affect CanExecute, because every command checks
            // SelectedItems.
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        private bool CanExportCustomerStatement()
        {
            // Any number of rows may be selected, but only when the search's status category is
            // All.
            return Items != null && SelectedItems != null && SelectedItems.Any() && this.SearchRequest.StatusCategory == SalesInvoiceStatusViewCategory.All;
        }
        private void ExportCustomerStatement()
        {
            var groupInvoiceRequest = new SalesLedgerInvoiceSearchRequest();
            // The request used is the current search entity itself, so the freshly created
            // instance on the line above is replaced.
            groupInvoiceRequest = SearchRequest.Entity;
            List<Lookup> customerCurList = null;

            if (Items != null && SelectedItems != null && SelectedItems.Any())
            {
                customerCurList = new List<Lookup>();
                // One lookup is added per selected row, pairing the customer id with the currency
                // id in LookupCode; two rows for the same customer in different currencies produce
                // two entries.
                SelectedItems.ToList().ForEach(x => customerCurList.Add(new Lookup { Identifier = x.CustomerId, LookupCode = x.CurrencyID }));
                groupInvoiceRequest.CustomerCurrList = customerCurList;
            }

            var data = new Dictionary<string, object> {  { "GroupInvoiceRequest", groupInvoiceRequest } };
            VMService.ModuleNavigationService.Ledger.CustomerStatementReportDialogView(base.NavigationContext, data);
        }
        #region CLEANUP

        public override void Cleanup()
        {

            // Dropping the command references means a later getter call would create new commands.
            if (_displayInvoiceListCommand != null)
            {
                _displayInvoiceListCommand = null;
            }

            if (_displayInvoicesListCommand != null)
            {
                _displayInvoicesListCommand = null;
            }

            if (_statementGroupMaintainerCommand != null)
            {
                _statementGroupMaintainerCommand = null;
            }
            if (_exportCustomerStatementCommand != null)
            {
                _exportCustomerStatementCommand = null;
            }
            if (_searchRequest != null)
            {
                // The search request gets its own Cleanup before the reference is cleared.
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            // Auto paging is switched off before base cleanup runs.
            AutoPage = false;
            base.Cleanup();
        }

        #endregion
        #endregion
    }
}
