/*
 * Drives a screen that searches all posting account codes by code and description. Initialise
 * creates the code collection and subscribes to its selection changes, and Refresh takes from a
 * parameter dictionary the callback that receives the chosen code. Search pushes both filters into
 * the collection and reloads it, and Select hands the selected item to the callback and closes the
 * screen. Search needs Initialise to have run first, since it uses the collection without a null
 * check.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AllPostingAccountCodeLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by Refresh, invoked on selection and cleared by Cleanup.
        /// </summary>
        public Action<LookupViewModel> _onSelectedAccountCodeChange;
        private PostingAccountCodeCollectionViewModel _allPostingAccountCodes;
        private string _accountCode;
        private string _accountDesc;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        public PostingAccountCodeCollectionViewModel AllPostingAccountCodes
        {
            get => _allPostingAccountCodes;
            set => Set(() => AllPostingAccountCodes, ref _allPostingAccountCodes, value);
        }

        public string AccountCode
        {
            get => _accountCode;
            // Both commands are re-queried only when the value changed, so Search becomes enabled
            // once either filter has text.
            set { if (Set(() => AccountCode, ref _accountCode, value)) RaiseCommandChanges(); }
        }

        public string AccountDesc
        {
            get => _accountDesc;
            set { if (Set(() => AccountDesc, ref _accountDesc, value)) RaiseCommandChanges(); }
        }

        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));

        private void Search()
        {
            AllPostingAccountCodes.AccountDesc = AccountDesc ?? null;
            AllPostingAccountCodes.AccountCode = AccountCode ?? null;
            // Both filters are assigned before Refresh so that the reload uses the new values; a
            // null filter is passed through as null.
            AllPostingAccountCodes.Refresh();
            RaiseCommandChanges();
        }

        private bool CanSearch() => !string.IsNullOrEmpty(AccountCode) || !string.IsNullOrEmpty(AccountDesc);
        private bool CanSelect() => AllPostingAccountCodes != null && AllPostingAccountCodes.SelectedItem != null;

        private void OnSelected()
        {
            if (CanSelect())
            {
                // When nothing is selected no callback runs, yet the screen still closes.
                _onSelectedAccountCodeChange?.Invoke(AllPostingAccountCodes.SelectedItem);
            }
            RaiseCommandChanges();
            Close();
        }

        protected override void Initialise()
        {
            AllPostingAccountCodes = new PostingAccountCodeCollectionViewModel();
            AllPostingAccountCodes.OnSelectedItemChange += OnSelectedItemChanged;
        }

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> parameters)
            {
                // A missing key throws KeyNotFoundException and a value of another type throws
                // InvalidCastException. Parameters that are not a dictionary keep the current
                // callback.
                _onSelectedAccountCodeChange = (Action<LookupViewModel>)parameters["SelectedAccountCodeChange"];
            }
        }
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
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

            // The collection is cleaned and released, and the commands are dropped so the lazy
            // getters recreate them if they are accessed later.
            if (AllPostingAccountCodes != null)
            {
                AllPostingAccountCodes.Cleanup();
                AllPostingAccountCodes = null;
            }

            _searchCommand = null;
            _selectCommand = null;
        }
    }
}
