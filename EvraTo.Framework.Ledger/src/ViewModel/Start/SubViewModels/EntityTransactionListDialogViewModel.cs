/*
 * Shows a dialog that lists transactions for one auxiliary value of an account, with editable From
 * and To dates. Refresh unpacks a parameter dictionary into a GLTransactionFilter, builds
 * TransactionListControl with an EntityTransactionPreviewViewModel, then adds date validation and
 * checks for a "Purchasing" module. SearchCommand can execute only while the dates validate.
 * Search writes the chosen dates into the filter and swaps in a new preview list built from it.
 * The filter object is assigned to TransactionListControl.SearchFilters and passed to each preview
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EnumHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class EntityTransactionListDialogViewModel : BaseNavigationViewModel
    {
        private EntityTransactionListControlViewModel _transactionListControl;
        /// <summary>
        /// Assigned by reference to TransactionListControl.SearchFilters, so the date changes that
        /// Search writes here are seen through that property too.
        /// </summary>
        private GLTransactionFilter _searchFilters;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Set from the dialog parameters. Its CurrencyType, compared with
        /// ChartDetailCurrencyType.Forgien, decides the final boolean passed to each preview list.
        /// </summary>
        private AccountBalanceAuxDetailResponseViewModel _selectdAux;
        private AuxDetailRequest _auxRequest;
        #region Properties

        public EntityTransactionListControlViewModel TransactionListControl
        {
            get { return _transactionListControl; }
            set { Set(() => TransactionListControl, ref _transactionListControl, value); }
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
        #endregion
        #region Commands
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search,CanSearch));
            }
        }
        #endregion
        #region Constructor

        public EntityTransactionListDialogViewModel() : base(ConstantValues.TransactionListDialogTitle, ConstantValues.TransactionListDialogTitle)
        {
        }
        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; containing the SelectedAux, AuxDetailRequest,
        /// AccountDescription and AccountType keys, and the AuxDetailRequest value must be
        /// non-null. Indexing throws KeyNotFoundException if a key is missing. Any other parameter
        /// only builds an empty TransactionListControl before base.Refresh runs.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            TransactionListControl = new EntityTransactionListControlViewModel(NavigationContext);
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    var inputParameter = parameter as Dictionary<string, object>;
                    _selectdAux = inputParameter[Constants.SelectedAux] as AccountBalanceAuxDetailResponseViewModel;
                    _auxRequest = (inputParameter)[Constants.AuxDetailRequest] as AuxDetailRequest;
                    var accountDesc = inputParameter[Constants.AccountDescription] as string;
                    var accountType = inputParameter[Constants.AccountType] as string;
                    _searchFilters = new GLTransactionFilter();
                    _searchFilters.AccountCode = _auxRequest.AccountId;
                    _searchFilters.AccountingCompanyId = _auxRequest.CoyId;
                    // For an account type equal to the MemberOfGroup or Group key, the search uses
                    // a fixed FromDate instead of the request's DateFrom. Every other type,
                    // including null or empty, uses DateFrom.
                    if (!string.IsNullOrEmpty(accountType) &&
                        (accountType == EnumHelper.GetKeyValue(ChartDetailAccountType.MemberOfGroup) ||
                         accountType == EnumHelper.GetKeyValue(ChartDetailAccountType.Group)))
                    {
                        _searchFilters.FromDate = new DateTime(1997, 12, 31);
                    }
                    else
                    {
                        _searchFilters.FromDate = _auxRequest.DateFrom;
                    }
                    _searchFilters.ToDate = _auxRequest.DateTo;
                    _searchFilters.TransactionState = TransactionState.AllTransactions;
                    _searchFilters.AuxName = _auxRequest.AuxType;
                    _searchFilters.AuxValue = _selectdAux.ShortCode;
                    _searchFilters.IsCallForPopUp = true;
                    // FromDate copies the filter's chosen start, so the dialog shows the fixed
                    // date for group accounts. ToDate mirrors DateTo.
                    FromDate = _searchFilters.FromDate;
                    ToDate = _auxRequest.DateTo;
                    // Because Refresh is async void, it has already returned to its caller when
                    // this await starts. base.Refresh runs only after every step above it has
                    // finished.
                    await TransactionListControl.SetAccoutingCompanyDetails(_auxRequest.CoyId);
                    if (TransactionListControl != null)
                    {
                        TransactionListControl.SearchFilters = _searchFilters;
                        // The final argument is true only when the selected aux has a non-empty
                        // CurrencyType equal to the ChartDetailCurrencyType.Forgien key. For
                        // example, an empty CurrencyType gives false.
                        TransactionListControl.TransactionList = new EntityTransactionPreviewViewModel(NavigationContext, _searchFilters, null, DateTime.Now.Date, null, TransactionListControl.IsRunningBalanceOrigChecked, _selectdAux != null && !string.IsNullOrEmpty(_selectdAux.CurrencyType) ? _selectdAux.CurrencyType == EnumHelper.GetKeyValue(ChartDetailCurrencyType.Forgien) : false);
                        // The refresh-complete handler is attached before Refresh starts. Search
                        // detaches it from the old list before dropping that list.
                        TransactionListControl.TransactionList.OnRefreshComplete += TransactionListControl.TransactionListOnRefresh;
                        TransactionListControl.TransactionList.Refresh();
                        TransactionListControl.SelectedAccount = _auxRequest.AccountId + " - " + accountDesc;
                        TransactionListControl.SetParameters();

                    }
                    // Rules are added only after the dates are set. CheckIfprocurementIsAssigned
                    // is async void, so it starts without being awaited.
                    AddValidationRules();
                    CheckIfprocurementIsAssigned();
                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Uses the current base cancellation token. When modules load and the control still
        /// exists, IsProcurementAssigned becomes true if any module is named exactly "Purchasing".
        /// A cancelled load leaves the flag unchanged.
        /// </summary>
        private async void CheckIfprocurementIsAssigned()
        {
            CancellationToken token = GetCurrentCancellationToken();
            List<EvraTo.DataServices.Shared.Contracts.Common.Module> ModuleList = null;
            AddIsBusy();
            try
            {
                ModuleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (ModuleList != null && TransactionListControl != null)
            {
                TransactionListControl.IsProcurementAssigned = ModuleList.Any(x => x.ModuleName == "Purchasing");
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Each rule checks the order of the dates first, then whether its own date is present,
        /// comparing only the Date parts. For example, From at 23:00 and To at 08:00 on the same
        /// day pass. Both rules read the backing fields, so they always see the current pair.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                if (_fromDate.HasValue && _toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                {
                    return "From Date should be less than or equal to To Date.";
                }
                if (!_fromDate.HasValue)
                {
                    return "From date is missing.";
                }
                return null;
            });
            AddPropertyValidation(() => ToDate, () =>
            {
                if (_toDate.HasValue && _fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                {
                    return "To Date should be greater than or equal to From Date.";
                }
                if (!_toDate.HasValue)
                {
                    return "To date is missing.";
                }
                return null;
            });
        }
        /// <summary>
        /// Re-raises CanExecute on SearchCommand, which reruns Validate through CanSearch. This
        /// happens only if the command has been created, and before the base raises its own
        /// changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private bool CanSearch()
        {
            return Validate();
        }
        /// <summary>
        /// Checks Validate again even though CanSearch already does, so a direct call with invalid
        /// dates does nothing. The old list is cleaned up and its handler removed before the
        /// reference is cleared.
        /// </summary>
        private void Search()
        {
            if (TransactionListControl != null && 
                TransactionListControl.TransactionList != null && _searchFilters != null && Validate())
            {
                TransactionListControl.TransactionList.Cleanup();
                TransactionListControl.TransactionList.OnRefreshComplete -= TransactionListControl.TransactionListOnRefresh;
                TransactionListControl.TransactionList = null;
                // With the rules from Refresh in place, a passing Validate means both dates are
                // set, because a missing date returns an error. .Date drops any time part.
                _searchFilters.FromDate = FromDate.Value.Date;
                _searchFilters.ToDate = ToDate.Value.Date;
                TransactionListControl.TransactionList = new EntityTransactionPreviewViewModel(NavigationContext, _searchFilters, null, DateTime.Now.Date, null, TransactionListControl.IsRunningBalanceOrigChecked, _selectdAux != null && !string.IsNullOrEmpty(_selectdAux.CurrencyType) ? _selectdAux.CurrencyType == EnumHelper.GetKeyValue(ChartDetailCurrencyType.Forgien) : false);
                TransactionListControl.TransactionList.OnRefreshComplete += TransactionListControl.TransactionListOnRefresh;
                TransactionListControl.TransactionList.Refresh();
            }
        }

        /// <summary>
        /// Cleans up the transaction control and the selected aux view model, then drops the
        /// request and filter references before the base cleanup runs. Fields are cleared directly,
        /// so no property-change notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionListControl != null)
            {
                _transactionListControl.Cleanup();
                _transactionListControl = null;
            }
            if (_selectdAux != null)
            {
                _selectdAux.Cleanup();
                _selectdAux = null;
            }
            if (_auxRequest != null)
            {
                _auxRequest = null;
            }
            if (_searchFilters != null)
            {
                _searchFilters = null;
            }
            _searchFilters = null;
            base.Cleanup();
        }
        #endregion
    }
}
