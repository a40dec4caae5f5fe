/*
 * Drives a paged side list of the accounting companies available to the current user, with toolbar
 * actions that depend on which modules the user is assigned. Refresh loads the user's modules and
 * builds the actions. It then turns the navigation parameter into a company to preselect plus some
 * context values, and refreshes the filter and the base list. The base list obtains pages through
 * GetItems, which queries the accounts service, wraps each company and selects a row. The two
 * halves share state through private fields: a pending company id and AP parameter are set by
 * Refresh and cleared by the next load that returns data.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.SharedAPI;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased
{
    public partial class EntityAccountingCompanyStartItemsViewModel : SideListViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        /// <summary>
        /// Toolbar items rebuilt on each Refresh from the loaded modules; it holds between zero and
        /// three entries.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _actions;
        private EntityAccountingCompanyStartItemsFilterViewModel _sideListFilter;
        /// <summary>
        /// Voucher number and sign flag taken from a dictionary parameter and passed unchanged to
        /// every wrapper GetItems builds; they stay in effect until another dictionary parameter
        /// sets them again.
        /// </summary>
        private string _voucherNumber;
        private bool _isNegativeAmount;
        private string _listHeader;
        private string _geometry;
        /// <summary>
        /// Holds the whole dictionary when navigation came from AP; it is copied onto the matched
        /// row and then cleared.
        /// </summary>
        private object _parameterFromAP;
        /// <summary>
        /// Stays null until the first await in Refresh completes. While it is null every module
        /// check returns false, so the ledger commands cannot execute and no actions are built.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;
        private bool _isFromInvOp;
        private bool _isFromElectronicPaymentBatchProcess;
        private bool _isFromElectronicPaymentBatchStatus;
        private string _payrunNumber;
        private bool _isFromBank;
        /// <summary>
        /// Company id to preselect on the next load. GetItems compares it without regard to case
        /// and clears it after one use.
        /// </summary>
        private string _selectedCoy = null;

        #region Properties

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get { return _actions; }
            private set { _actions = value; OnPropertyChanged(() => Actions); }
        }

        public EntityAccountingCompanyStartItemsFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            private set { _sideListFilter = value; OnPropertyChanged(() => SideListFilter); }
        }

        public string ListHeader
        {
            get { return _listHeader; }
            set { _listHeader = value; OnPropertyChanged(() => ListHeader); }
        }

        public string Geometry
        {
            get { return _geometry; }
            set { _geometry = value; OnPropertyChanged(() => Geometry); }
        }

        public bool IsFromBank
        {
            get { return _isFromBank; }
            set { _isFromBank = value; OnPropertyChanged(() => IsFromBank); }
        }

        #endregion

        #region Commands

        private RelayCommand _viewPurchaseLedgerCommand;
        public RelayCommand ViewPurchaseLedgerCommand
        {
            get
            {
                // Created on first read and reused afterwards; whether it can execute depends on
                // the Ledger module check.
                return _viewPurchaseLedgerCommand ?? (_viewPurchaseLedgerCommand = new RelayCommand(GetPurchaseLedger, CanGetPurchaseLedger));
            }
        }

        private RelayCommand _viewSalesLedgerCommand;
        public RelayCommand ViewSalesLedgerCommand
        {
            get
            {
                return _viewSalesLedgerCommand ?? (_viewSalesLedgerCommand = new RelayCommand(GetSalesLedger, CanGetSalesLedger));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and loads with an empty
        /// start parameter only when running inside a designer.
        /// </summary>
        public EntityAccountingCompanyStartItemsViewModel() : base(Services.Default.NavigationContext.DesignContext(), "Entity Accounting Companies")
        {
            if (IsInDesignMode)
            {
                Refresh(new EntityAccountingCompanyStartParameter());
            }
        }

        /// <summary>
        /// Runtime constructor: the header and geometry are kept for the view to bind to.
        /// </summary>
        public EntityAccountingCompanyStartItemsViewModel(INavigationContext context, string header, string geometry) : base(context, header)
        {
            ListHeader = header;
            Geometry = geometry;
            AutoPage = true;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Async void, so callers cannot await it. Items may already be loading while the module
        /// list is still being fetched.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            try
            {
                AddIsBusy();
                // The module list must arrive before GetAllActions runs, because the actions are
                // chosen from it.
                _moduleList = await VMService.ModuleService.GetModules();
                Actions = GetAllActions();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, on cancellation and on failure, so it always balances the
                // AddIsBusy above.
                RemoveIsBusy();
            }

            // Strings, dictionaries and detail objects are not start parameters, so they get a
            // fresh default here. The original parameter still drives the preselection branches
            // below.
            EntityAccountingCompanyStartParameter data = (parameter as EntityAccountingCompanyStartParameter) ?? new EntityAccountingCompanyStartParameter();

            if (SideListFilter == null)
            {
                // Created once with the first data. Later filter changes come back through
                // RefreshMiddleList rather than this method.
                SideListFilter = new EntityAccountingCompanyStartItemsFilterViewModel(NavigationContext, data, param => RefreshMiddleList(param));
            }

            if (parameter is string)
            {
                // A plain string is treated as the id of the company to preselect.
                _selectedCoy = (string)parameter;
            }
            else if (parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null)
                {
                    // Branches are tried in order: invoice-operation, electronic payment batch
                    // process, batch status, non-AP voucher, and otherwise AP.
                    bool isFromAP = false;
                    if (inputParameter.ContainsKey("IsFromAP"))
                    {
                        isFromAP = (bool)inputParameter["IsFromAP"];
                    }
                    // Reset on every dictionary call so that a flag left by an earlier navigation
                    // cannot steer this one.
                    _isFromInvOp = false;
                    if (inputParameter.ContainsKey("IsFromInvOp"))
                    {
                        _isFromInvOp = (bool)inputParameter["IsFromInvOp"];
                    }
                    if (!isFromAP && _isFromInvOp)
                    {
                        _selectedCoy = (string)inputParameter["AccountingCompanyId"];
                    }
                    else if (inputParameter.ContainsKey("CoyId") && inputParameter.ContainsKey("IsFromElectronicPaymentBatchProcess"))
                    {
                        // Selecting from a batch process clears the batch-status context, so a row
                        // carries only one of the two flags.
                        _isFromElectronicPaymentBatchProcess = (bool)inputParameter["IsFromElectronicPaymentBatchProcess"];
                        _selectedCoy = (string)inputParameter["CoyId"];
                        _isFromElectronicPaymentBatchStatus = false;
                        _payrunNumber = null;
                    }
                    else if (inputParameter.ContainsKey("CoyId") && inputParameter.ContainsKey("PayrunNumber") && inputParameter.ContainsKey("IsFromElectronicPaymentBatchStatus"))
                    {
                        _isFromElectronicPaymentBatchStatus = (bool)inputParameter["IsFromElectronicPaymentBatchStatus"];
                        _selectedCoy = (string)inputParameter["CoyId"];
                        _payrunNumber = (string)inputParameter["PayrunNumber"];
                        _isFromElectronicPaymentBatchProcess = false;
                    }
                    else if (!isFromAP)
                    {
                        // The indexer throws KeyNotFoundException if Invoice, IsNegativeAmount or
                        // Parameter is missing, and a null or non-bool IsNegativeAmount fails the
                        // cast.
                        _voucherNumber = (string)inputParameter["Invoice"];
                        _isNegativeAmount = (bool)inputParameter["IsNegativeAmount"];

                        // A company is preselected only when the payload is a vessel detail;
                        // otherwise _selectedCoy keeps its earlier value.
                        if (inputParameter["Parameter"] is ManagementVesselDetail)
                        {
                            ManagementVesselDetail vesselDetails = (ManagementVesselDetail)inputParameter["Parameter"];
                            _selectedCoy = vesselDetails.AccountingCompanyId;
                        }
                    }
                    else
                    {
                        // AP navigation keeps the entire dictionary so the matched row can receive
                        // it.
                        _parameterFromAP = parameter;
                        _selectedCoy = (string)inputParameter["CoyId"];
                    }
                }
            }
            else if (parameter is PendingActivitiesOverviewDetails)
            {
                PendingActivitiesOverviewDetails pendingActivity = (PendingActivitiesOverviewDetails)parameter;
                _selectedCoy = pendingActivity.CoyId;

                // Data is always the fresh default here, so the search string is seeded with the
                // company id only if that default carries a filter.
                if (data != null && data.Filter != null)
                {
                    data.Filter.SearchString = pendingActivity.CoyId;
                }
            }
            else if (parameter is BankStatementTransactionDetails)
            {
                // IsFromBank later makes GetItems search by this id, and the side filter shows the
                // id with text search turned off.
                BankStatementTransactionDetails bankTransaction = (BankStatementTransactionDetails)parameter;
                _selectedCoy = bankTransaction.SelectedCoyId;
                IsFromBank = bankTransaction.IsFromBank;
                SideListFilter.SearchText = _selectedCoy;
                SideListFilter.IsTextSearch = false;
            }
            else if (parameter == null)
            {
                // With no parameter and a loaded list, any pending preselection is dropped and the
                // first row is selected.
                if (Items != null && Items.Any())
                {
                    if (!string.IsNullOrEmpty(_selectedCoy))
                    {
                        _selectedCoy = string.Empty;
                    }

                    SelectedItem = Items.FirstOrDefault();

                    SideListFilter.Refresh(data);
                    base.Refresh(data);
                }
            }

            // All paths finish here, so the side filter and the base list are always refreshed
            // with data.
            SideListFilter.Refresh(data);
            base.Refresh(data);
        }

        protected async override Task<ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // A null parameter means there is nothing to search yet, so an empty page is returned.
            if (parameter == null)
            {
                return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
            }

            EntityAccountingCompanyStartParameter param = parameter as EntityAccountingCompanyStartParameter;
            if (param == null || param.Filter == null)
            {
                return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
            }

            // Bank navigation searches by the stored company id; every other search sends the
            // filter text as both id and name. Inactive companies are included.
            AccountingCompanySearchRequest searchequest = new AccountingCompanySearchRequest()
            {
                AccountingCompanyId = IsFromBank ? _selectedCoy : param.Filter.SearchString,
                AccountingCompanyName = param.Filter.SearchString,
                IsCalledForLookup = false,
                FetchInactiveCoy = true,
            };
            try
            {
                PagedResponse<List<AccountingCompanyPreview>> accounts = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUserPaged(new CorePagedRequest<AccountingCompanySearchRequest>(request, searchequest), token);

                // With no data, the selection is cleared and the change is raised so that
                // dependent views reset.
                if (accounts == null || accounts.Result == null)
                {
                    SelectedItem = null;
                    OnSelectedItemChanged();
                    return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
                }

                // Every wrapper receives the same voucher number and sign flag.
                var items = accounts.Result.Select(x => new AccountingCompanyPreviewWrapperViewModel(x, NavigationContext, _voucherNumber, _isNegativeAmount)).ToList();
                if (!string.IsNullOrEmpty(_selectedCoy))
                {
                    // Ids are lower-cased before comparing, so a pending "abc1" matches a row
                    // "ABC1". A row with an empty id maps to null and never matches.
                    if (items.Any(x => (!string.IsNullOrEmpty(x.AccountingCompanyId) ? x.AccountingCompanyId.ToLower() : null) == _selectedCoy.ToLower()))
                    {
                        SelectedItem = items.Where(x => (!string.IsNullOrEmpty(x.AccountingCompanyId) ? x.AccountingCompanyId.ToLower() : null) == _selectedCoy.ToLower()).FirstOrDefault();
                        if (SelectedItem != null)
                        {
                            SelectedItem.ParameterFromAP = _parameterFromAP;
                            SelectedItem.IsFromElectronicPaymentBatchProcess = _isFromElectronicPaymentBatchProcess;
                            SelectedItem.IsFromElectronicPaymentBatchStatus = _isFromElectronicPaymentBatchStatus;
                            SelectedItem.PayrunNumber = _payrunNumber;
                        }                        
                    }
                    // Cleared whether or not a row matched, so the preselection applies to a
                    // single load only.
                    _selectedCoy = null;
                    _parameterFromAP = null;
                }
                else
                {
                    // With nothing pending, the current selection is kept, or the first row is
                    // used if there is none.
                    if (SelectedItem == null)
                    {
                        SelectedItem = items.FirstOrDefault();
                    }
                    if (SelectedItem != null)
                    {
                        SelectedItem.ParameterFromAP = null;
                    }
                }

                // Paging totals are passed through from the service unchanged.
                return new ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>(items, accounts.TotalPages, accounts.TotalRecords, accounts.PageSize, accounts.PageNumber);
            }
            catch (OperationCanceledException)
            {
                // A cancelled load yields an empty page rather than an error.
                return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
            }
        }

        #endregion

        #region Private Method

        private SpecialisedObservableCollection<MenuItem> GetAllActions()
        {

            // Ledger adds two items and AccountsPayable adds one, so the result holds zero to
            // three items.
            SpecialisedObservableCollection<MenuItem> action = new SpecialisedObservableCollection<MenuItem>();

            if (CheckIfModuleIsAssigned("Ledger"))
            {
                action.Add(new MenuItem()
                {
                    Command = ViewPurchaseLedgerCommand,
                    Label = "Purchase Ledger",
                    Icon = "LedgerGeometry",
                    ToolTip = "Purchase Ledger",
                    DisplaySize = DisplaySize.IconOnly
                });



                action.Add(new MenuItem()
                {
                    Command = ViewSalesLedgerCommand,
                    Label = "Sales Ledger",
                    ToolTip = "Sales Ledger",
                    DisplaySize = DisplaySize.IconOnly,
                    Icon = "LedgerGeometry"
                });

            }
            if (CheckIfModuleIsAssigned("AccountsPayable"))
            {
                // Unlike the ledger commands, this command is new on every rebuild and has no
                // can-execute check.
                action.Add(new MenuItem()
                {
                    Command = new RelayCommand(EntityPaymentEnquiry),
                    Label = "Payment Enquiry",
                    ToolTip = "Payment Enquiry",
                    DisplaySize = DisplaySize.IconOnly,
                    Icon = "AccountsPayableGeometry"
                });
            }

            return action;
        }

        /// <summary>
        /// Exact, case-sensitive name match. Returns false for a null name or while modules are not
        /// loaded.
        /// </summary>
        private bool CheckIfModuleIsAssigned(string ModuleName)
        {
            bool Ischecked = false;

            if (ModuleName != null)
            {
                if (_moduleList != null)
                {
                    Ischecked = _moduleList.Any(x => x.ModuleName == ModuleName);
                }
            }
            return Ischecked;
        }

        /// <summary>
        /// The ledgers open only for a user who has the Ledger module.
        /// </summary>
        private bool CanGetPurchaseLedger()
        {
            return CheckIfModuleIsAssigned("Ledger");
        }

        private bool CanGetSalesLedger()
        {
            return CheckIfModuleIsAssigned("Ledger");
        }

        /// <summary>
        /// Filter callback: reloads the list with the filter's parameter.
        /// </summary>
        private void RefreshMiddleList(EntityAccountingCompanyStartParameter param)
        {
            // Calls the base refresh directly, skipping the module reload and parameter decoding
            // in the override.
            base.Refresh(param);
        }

        private void GetPurchaseLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenEntityPurchaseLedger();
        }
        private void GetSalesLedger()
        {
            // Opens the entity sales ledger with no argument, so no company is passed in.
            VMService.ModuleNavigationService.Ledger.NavigateEntitySalesLedger(null);
        }

        private void EntityPaymentEnquiry()
        {
            VMService.ModuleNavigationService.AccountsPayable.NavigateToEntityPaymentEnquiryMainView(null);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Each helper is cleaned up before its reference is dropped. After this runs, module
        /// checks return false.
        /// </summary>
        public override void Cleanup()
        {
            _viewPurchaseLedgerCommand = null;

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_moduleList != null)
            {
                _moduleList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
