/*
 * Drives a full accounting company lookup screen. Initialise builds the results list from the
 * current ID and name filters and subscribes to its selection changes, and Refresh receives,
 * through a parameter dictionary, the callback that gets the chosen company. Search copies the
 * filters into the list's request and reloads it, and Select passes the selected company to that
 * callback and closes the screen. Each filter change re-evaluates both commands, so Search is
 * enabled only while at least one filter has text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AccountingCompanyLookupViewModel : BaseNavigationViewModel
    {
        private string _accountingCompanyId;
        private string _entityName;
        private bool _isInitialLoad;
        private AccountingCompanyDetailLookupPreviewViewModel _entityList;
        private Action<AccountingCompanyPreviewViewModel> _onSelectedAccountingCompanyChange;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        public string AccountingCompanyId
        {
            get => _accountingCompanyId;
            // Set returns true only when the value actually changed, so the commands are
            // re-queried only then.
            set { if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value)) RaiseCommandChanges(); }
        }

        public string EntityName
        {
            get => _entityName;
            set { if (Set(() => EntityName, ref _entityName, value)) RaiseCommandChanges(); }
        }

        public bool IsInitialLoad { get => _isInitialLoad; set => Set(() => IsInitialLoad, ref _isInitialLoad, value); }

        public AccountingCompanyDetailLookupPreviewViewModel EntityList { get => _entityList; set => Set(() => EntityList, ref _entityList, value); }

        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));

        public AccountingCompanyLookupViewModel() : base("Entity Accounting Company Lookup", "Entity Accounting Company Lookup")
        {
        }

        protected override void Initialise()
        {
            // IsInitialLoad stays true until Search first runs.
            IsInitialLoad = true;
            EntityList = new AccountingCompanyDetailLookupPreviewViewModel(new AccountingCompanySearchRequest
            {
                AccountingCompanyId = AccountingCompanyId,
                AccountingCompanyName = EntityName,
                IsCalledForLookup=true
            });

            EntityList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> parameters)
            {
                // The key must exist and hold an Action of AccountingCompanyPreviewViewModel; a
                // missing key throws KeyNotFoundException and a value of another type throws
                // InvalidCastException. Parameters that are not a dictionary leave the previous
                // callback in place.
                _onSelectedAccountingCompanyChange = (Action<AccountingCompanyPreviewViewModel>)parameters["SelectedAccountingCompanyChange"];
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

        private bool CanSearch() => !string.IsNullOrEmpty(EntityName) || !string.IsNullOrEmpty(AccountingCompanyId);

        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // The existing request object is updated in place rather than replaced, and then the
            // list reloads with the new filters.
            EntityList.SearchRequest.AccountingCompanyId = AccountingCompanyId;
            EntityList.SearchRequest.AccountingCompanyName = EntityName;
            EntityList.SearchRequest.IsCalledForLookup = true;

            EntityList.Refresh();
            RaiseCommandChanges();
        }

        private bool CanSelect() => EntityList != null && EntityList.SelectedItem != null;

        private void OnSelected()
        {
            if (CanSelect())
            {
                // Without a selection the callback is skipped, but the screen still closes.
                _onSelectedAccountingCompanyChange?.Invoke(EntityList.SelectedItem);
            }
            RaiseCommandChanges();
            Close();
        }

        public override void Cleanup()
        {
            if (EntityList != null)
            {
                // Unsubscribing before cleaning the list drops its reference to this view model's
                // handler. The commands are nulled so the lazy getters build new ones if they are
                // touched again.
                EntityList.OnSelectedItemChange -= OnSelectedItemChanged;
                EntityList.Cleanup();
                EntityList = null;
            }

            _onSelectedAccountingCompanyChange = null;
            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }
    }
}
