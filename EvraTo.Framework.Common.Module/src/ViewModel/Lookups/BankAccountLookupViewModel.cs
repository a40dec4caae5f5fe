/*
 * Drives a dialog for picking one bank account from a list the caller supplies. Each search
 * field's setter stores the trimmed text in the BankLookupPreviewModel, and Search reloads that
 * preview with it. The preview model is created before the first Search, so the dialog opens
 * already filled. Save hands SelectedBank to the OnBankSelection callback and closes the dialog,
 * but only once a bank has been chosen.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class BankAccountLookupViewModel : BaseDialogViewModel
    {
        private RelayCommand _searchCommand;
        #region Fields 
        private string _searchAccountName;
        private string _searchAccountCode;
        private BankLookupWrapper _selectedBank;
        private BankLookupPreviewModel _searchedBank;
        private string _coyFunctionalCurrency;

        /// <summary>
        /// Callback the opener attaches to receive the chosen bank; BankLookupControlViewModel
        /// hooks its OnChartSelection here. Cleanup clears it.
        /// </summary>
        public Action<BankLookupWrapper> OnBankSelection;

        #endregion

        #region Commands
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }
        #endregion

        #region Properties

        public string SearchAccountName
        {
            get { return _searchAccountName; }
            set
            {
                // The trimmed copy reaches the preview only when the value has changed and the
                // preview exists; the field itself keeps the text untrimmed.
                if (Set(() => SearchAccountName, ref _searchAccountName, value))
                {
                    if (SearchedBank != null)
                    {
                        SearchedBank.SearchAccountName = value.Trim();
                        SearchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        public string SearchAccountCode
        {
            get { return _searchAccountCode; }
            set
            {
                // Same rule as the name field: only a changed value is trimmed and handed to the
                // preview.
                if (Set(() => SearchAccountCode, ref _searchAccountCode, value))
                {
                    if (SearchedBank != null)
                    {
                        SearchedBank.SearchAccountCode = value.Trim();
                        SearchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        public BankLookupWrapper SelectedBank
        {
            get { return _selectedBank; }
            set
            {
                // Command states are refreshed on every assignment, so Save's CanSave sees the new
                // selection at once.
                Set(() => SelectedBank, ref _selectedBank, value);
                RaiseCommandChanges();
            }
        }

        public BankLookupPreviewModel SearchedBank
        {
            get { return _searchedBank; }
            set { Set(ref _searchedBank, value); }
        }

        public string CoyFunctionalCurrency
        {
            get
            {
                return _coyFunctionalCurrency;
            }

            set
            {
                Set(() => CoyFunctionalCurrency, ref _coyFunctionalCurrency, value);
            }
        }

        #endregion

        #region Constructor
        public BankAccountLookupViewModel(INavigationContext navigationContext, List<AccountingCompanyBankDetail> searchedItems, string coyFunctionalCurrency)
            : base(navigationContext, "Bank Lookup")
        {
            // The preview must exist before the Search call below, or that first Search would only
            // refresh command states.
            SearchedBank = new BankLookupPreviewModel(NavigationContext, searchedItems);
            // Created here rather than on first use, so the getter always returns this instance.
            _searchCommand = new RelayCommand(Search, CanSearch);
            CoyFunctionalCurrency = coyFunctionalCurrency;
            Search();
        }

        /// <summary>
        /// Design-time constructor with an empty preview model and no supplied list.
        /// </summary>
        public BankAccountLookupViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                SearchedBank = new BankLookupPreviewModel();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reloads the preview list with the search terms already copied into it by the setters.
        /// </summary>
        private void Search()
        {
            if (SearchedBank != null)
            {
                SearchedBank.Refresh();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// With no terms the preview shows the whole list, so a search only needs the preview model.
        /// </summary>
        private bool CanSearch()
        {
            return SearchedBank != null;
        }
        #endregion

        protected override bool CanSave()
        {
            // Saving needs both the list and a chosen bank; with no selection the Save command
            // stays disabled.
            return (SearchedBank != null && SelectedBank != null);
        }

        protected override void Save()
        {
            if (CanSave())
            {
                // With no callback attached, Save still closes the dialog.
                if (OnBankSelection != null)
                {
                    OnBankSelection(SelectedBank);
                }
                this.Close();
            }
        }

        public override void Cleanup()
        {
            // The selected wrapper is cleaned up before the reference is dropped.
            if (SelectedBank != null)
            {
                SelectedBank.Cleanup();
                SelectedBank = null;
            }

            if (SearchedBank != null)
            {
                // The preview's items are cleaned up before the preview itself.
                SearchedBank.CleanupItems();
                SearchedBank.Cleanup();
            }

            // Dropping the callback releases the reference to the subscriber that opened the
            // dialog.
            OnBankSelection = null;
            base.Cleanup();
        }
    }
}
