/*
 * The full account-code search screen takes an account name and/or code, lists the matches in a
 * preview list, and passes the chosen row to a caller-supplied callback before closing. Initialise
 * creates the preview list with an empty request. Refresh(parameter) stores the vessel id,
 * accounting company id, purchasing-management flag and callback. Both must happen before Search,
 * which copies these values and the typed inputs into the list's request and refreshes it. Cleanup
 * detaches from the list and drops the callback and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class AccountCodeLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Name and code start empty, so SearchCommand is disabled until the user types into one of
        /// them.
        /// </summary>
        private string _accountName = string.Empty;
        private string _accountCode = string.Empty;
        private bool _isInitialLoad = true;
        private string _vesselId;
        private bool _isVesselIsInPurchasingManagement;
        private string _accountingCompanyId;
        private AccountCodeLookupPreviewViewModel _accountCodeList;

        #region Properties

        /// <summary>
        /// SearchCommand is re-evaluated only when the value actually changes, so the search button
        /// follows the input.
        /// </summary>
        public string AccountName
        {
            set
            {
                if (Set(() => AccountName, ref _accountName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
            get
            {
                return _accountName;
            }
        }

        public string AccountCode
        {
            set
            {
                if (Set(() => AccountCode, ref _accountCode, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
            get
            {
                return _accountCode;
            }
        }

        /// <summary>
        /// IsInitialLoad stays true until the first Search, and Search then sets it to false.
        /// </summary>
        public bool IsInitialLoad
        {
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
            get
            {
                return _isInitialLoad;
            }

        }
        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }

        public AccountCodeLookupPreviewViewModel AccountCodeList { get { return _accountCodeList; } set { this.Set(() => AccountCodeList, ref _accountCodeList, value); } }

        #endregion

        #region Commands 

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            // The command is created lazily on first access. Cleanup nulls the field, so a later
            // access would build a new one.
            get { return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch)); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _selectCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnSelected, CanSelect)); }
        }
        #endregion
        /// <summary>
        /// The callback is supplied through the Refresh parameter, and OnSelected invokes it with
        /// the selected row.
        /// </summary>
        public Action<BaseScrollItem<AccountLookupWrapper>> OnSelectedAccountCodeChange;
        public AccountCodeLookupViewModel() : base("Account Code Lookup", "Account Code Lookup", null) { }

        protected override void Initialise()
        {
            this.IsInitialLoad = true;
            // Search later fills in the fields of this request object rather than replacing it.
            this.AccountCodeList = new AccountCodeLookupPreviewViewModel(new SearchAccountCodeRequest());
            this.AccountCodeList.OnSelectedItemChange += OnSelectedItemChanged;
        }
        protected override void Refresh(object parameter)
        {
            // A parameter of any other type is ignored, and the previously stored values stay in
            // place.
            if (parameter is AccountCodeLookupParameter param)
            {
                _vesselId = param.VesselId;
                // The backing field is written directly, so no property-change notification is
                // raised for AccountingCompanyId here.
                _accountingCompanyId = param.AccountingCompanyId;
                _isVesselIsInPurchasingManagement = param.IsVesselsInPurchasingManagement;
                this.OnSelectedAccountCodeChange = param.SelectedItemChange;

            }
        }
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private bool CanSearch()
        {
            // IsNullOrEmpty is used here, so whitespace counts as input. For example, a code of "
            // " enables the search.
            return !string.IsNullOrEmpty(this.AccountName) || !string.IsNullOrEmpty(this.AccountCode);
        }

        private void Search()
        {
            if (IsInitialLoad)
                IsInitialLoad = false;
            // All request fields are overwritten on every search. An empty name or code is passed
            // as it is.
            this.AccountCodeList.AccountCodeRequest.AccountingCompanyId = AccountingCompanyId;
            this.AccountCodeList.AccountCodeRequest.VesselId = _vesselId;
            this.AccountCodeList.AccountCodeRequest.IsVesselInPurchasingManagement = _isVesselIsInPurchasingManagement;
            this.AccountCodeList.AccountCodeRequest.AccountName = AccountName;
            this.AccountCodeList.AccountCodeRequest.AccountCode = AccountCode;
            AccountCodeList.Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Selection needs the list to exist and to have a selected row.
        /// </summary>
        private bool CanSelect()
        {
            return this.AccountCodeList != null && this.AccountCodeList.SelectedItem != null;
        }

        /// <summary>
        /// The dialog closes even when nothing is selected or no callback was supplied. In those
        /// cases the caller just receives nothing.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                if (OnSelectedAccountCodeChange != null)
                {
                    this.OnSelectedAccountCodeChange(this.AccountCodeList.SelectedItem);
                }
            }
            this.RaiseCommandChanges();
            this.Close();
        }

        public override void Cleanup()
        {
            // The handler is detached before the list is cleaned up and released, so the list no
            // longer calls back into this instance.
            if (this.AccountCodeList != null)
            {
                this.AccountCodeList.OnSelectedItemChange -= OnSelectedItemChanged;
                this.AccountCodeList.Cleanup();
                this.AccountCodeList = null;
            }

            this.OnSelectedAccountCodeChange = null;
            this._searchCommand = null;
            this._selectCommand = null;
            base.Cleanup();
        }
    }
}
