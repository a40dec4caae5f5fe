/*
 * Backs a dialog for looking up account codes. Navigation hands in the request, the callback for
 * the chosen account and a listener token through Refresh. The search text entered is copied into
 * the list's filter, Search refreshes the list, and Select passes the selected account to the
 * callback and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Fleet;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class ChartDetailAccountLookupViewModel : BaseNavigationViewModel
    {
        string _searchText;
        ChartDetailAccountLookupPreviewViewModel _accountList;

        /// <summary>
        /// Holds the "ListnerToken" value taken from the Refresh parameters.
        /// </summary>
        string _messageToken = null;
        Action<ChartAccountDetailResponseViewModel> _selectedItemChanged;
        RelayCommand _searchCommand, _selectCommand;

        #region Properties
        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                // Also writes the text into the list's filter, so the next Search uses it.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    if (AccountList != null && AccountList.Filter != null)
                    {
                        AccountList.Filter.SearchParameter = value;
                    }

                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public ChartDetailAccountLookupPreviewViewModel AccountList
        {
            get
            {
                return _accountList;
            }

            set
            {
                if (Set(() => AccountList, ref _accountList, value))
                {
                    RaisePropertyChanged("AccountList");
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Design mode gets sample data so the view shows a list and a filter.
        /// </summary>
        public ChartDetailAccountLookupViewModel() : base("Account Code Lookup", "Account Code Lookup")
        {
            if (IsInDesignMode)
            {
                SearchText = "a";
                AccountList = new ChartDetailAccountLookupPreviewViewModel(NavigationContext);
                if (AccountList != null)
                {
                    AccountList.Filter = new ChartAccountDetailRequest()
                    {
                        SearchParameter = SearchText
                    };
                }
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Only a dictionary is handled; any other parameter is ignored. The keys "Request",
        /// "SelectedAccountChangeAction" and "ListnerToken" are read with the indexer and cast, so
        /// a missing key throws KeyNotFoundException and a value of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> dict)
            {
                ChartAccountDetailRequest request = (ChartAccountDetailRequest)dict["Request"];
                _selectedItemChanged = (Action<ChartAccountDetailResponseViewModel>)dict["SelectedAccountChangeAction"];
                if (AccountList != null)
                {
                    AccountList.Filter = request;
                    AccountList.OnSelectedItemChange += OnSelectedItemChanged;
                }
                // Set after the filter is assigned, so the setter writes the same text into the
                // new filter.
                SearchText = request.SearchParameter;
                _messageToken = dict["ListnerToken"].ToString();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion
        #region Commands
        /// <summary>
        /// Only requires the list to exist; Search itself does nothing when the filter is null.
        /// </summary>
        private bool CanSearch()
        {
            return AccountList != null;
        }

        void Search()
        {
            if (AccountList.Filter != null)
            {
                AccountList.Refresh();
                RaiseCommandChanges();
            }
        }
        private bool CanSelect()
        {
            return AccountList != null && AccountList.SelectedItem != null;
        }

        /// <summary>
        /// The dialog closes even when no account is selected or no callback was supplied.
        /// </summary>
        void OnSelected()
        {
            if (CanSelect())
            {
                if (_selectedItemChanged != null)
                {
                    _selectedItemChanged(AccountList.SelectedItem);
                }
            }
            RaiseCommandChanges();
            Close();
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            if (AccountList != null)
            {
                AccountList.OnSelectedItemChange -= OnSelectedItemChanged;
                AccountList.Cleanup();
                AccountList = null;
            }

            // Dropping the commands means a later access to SearchCommand or SelectCommand builds
            // new ones.
            _searchCommand = null;
            _selectCommand = null;


            base.Cleanup();
        }

        #endregion
    }
}
