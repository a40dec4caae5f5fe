/*
 * Backs an account library lookup dialog. The user enters an account code and/or description, and
 * Search copies both into an AccountLibraryPreviewViewModel and calls its Refresh. Select passes
 * the preview's selected row to a callback and closes the dialog. The callback arrives through
 * Refresh(object) in a dictionary under the key "SelectedAccountCodeChange". Initialise must run
 * before Search or Select can work, because it creates the preview they use. Editing either field
 * and searching both re-evaluate the enabled state of the two commands.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class AccountLibraryLookupViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// The callback received through Refresh; OnSelected invokes it with the chosen account,
        /// and Cleanup clears it.
        /// </summary>
        public Action<AccountMasterSearchResponseViewModel> _onSelectedAccountCodeChange;
        private AccountLibraryPreviewViewModel _allPostingAccountCodes;
        private string _accountCode;
        private string _accountDesc;
        #endregion

        #region Properties
        public AccountLibraryPreviewViewModel AllPostingAccountCodes
        {
            get { return _allPostingAccountCodes; }
            set { Set(() => AllPostingAccountCodes, ref _allPostingAccountCodes, value); }
        }

        public string AccountCode
        {
            get
            {
                return _accountCode;
            }
            set
            {
                // MvvmLight's Set returns true only when the value actually changes, so command
                // states are re-evaluated only on real edits.
                if (Set(() => AccountCode, ref _accountCode, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string AccountDesc
        {
            get
            {
                return _accountDesc;
            }
            set
            {
                if (Set(() => AccountDesc, ref _accountDesc, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Created lazily on first access; CanSearch decides whether it can execute.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search,CanSearch));
            }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected,CanSelect));
            }
        }

        #endregion

        #region Methods

        private void Search()
        {
            // Both filters are copied on every search, so clearing a box also clears that filter
            // on the preview before its Refresh is called.
            AllPostingAccountCodes.AccountDesc = AccountDesc ?? null;
            AllPostingAccountCodes.AccountCode = AccountCode ?? null;
            AllPostingAccountCodes.Refresh();

            RaiseCommandChanges();
        }

        private bool CanSearch()
        {
            // Enabled when at least one field is non-empty; for example, an empty code with the
            // description "Cash" enables it, and whitespace also counts as text here.
            return !string.IsNullOrEmpty(AccountCode) || !string.IsNullOrEmpty(AccountDesc);
        }

        private bool CanSelect()
        {
            // Selecting needs both a preview instance and a selected row within it.
            return AllPostingAccountCodes != null && AllPostingAccountCodes.SelectedItem != null;
        }


        /// <summary>
        /// The callback fires only when a row is selected, but the dialog closes in every case, so
        /// Select with no row just dismisses it.
        /// </summary>
        void OnSelected()
        {
            if (CanSelect())
            {
                if (_onSelectedAccountCodeChange != null)
                {
                     _onSelectedAccountCodeChange(AllPostingAccountCodes.SelectedItem);
                }
            }
            RaiseCommandChanges();
            Close();
        }


        #endregion

        #region Override
        protected override void Initialise()
        {
            AllPostingAccountCodes = new AccountLibraryPreviewViewModel();
            // Subscribes OnSelectedItemChanged to the preview's selection event; this happens once
            // per Initialise call.
            AllPostingAccountCodes.OnSelectedItemChange += OnSelectedItemChanged;

        }

        protected override void Refresh(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                // A dictionary without this key throws KeyNotFoundException, and a value of
                // another type throws InvalidCastException; a non-dictionary parameter leaves the
                // current callback as it is.
                _onSelectedAccountCodeChange = (Action<AccountMasterSearchResponseViewModel>)parameters["SelectedAccountCodeChange"];
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                // Both commands are re-queried before the base runs, so bound buttons pick up the
                // current CanSelect and CanSearch results.
                SelectCommand.RaiseCanExecuteChanged();
            }

            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (_onSelectedAccountCodeChange != null)
            {
                _onSelectedAccountCodeChange = null;
            }

            if (AllPostingAccountCodes != null)
            {
                // The preview is cleaned up before the reference is dropped, and Search would
                // throw on the null reference if called after Cleanup.
                AllPostingAccountCodes.Cleanup();
                AllPostingAccountCodes = null;
            }

            // Clearing the backing fields makes the next getter access build new commands.
            _searchCommand = null;
            _selectCommand = null;
        }

        #endregion

    }
}
