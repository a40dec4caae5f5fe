/*
 * Backs the fixed asset project lookup dialog. Refresh takes the search text and accounting
 * company from a navigation parameter dictionary and runs Search. Search replaces the results list
 * view model with a fresh one for that text, short code and company. Choosing a row enables
 * SelectCommand. OnSelected then sends the chosen project on the messenger under the parent
 * navigation context's ID, the token the lookup control registers with, and closes the dialog.
 * Cleanup releases the results list and the cached commands.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using GalaSoft.MvvmLight.Messaging;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class FixedAssetProjectLookupViewModel : BaseNavigationViewModel
    {
        #region Fields and properties
        /// <summary>
        /// Set only from the navigation parameters in Refresh; Search passes it to every new
        /// results list.
        /// </summary>
        private string _accountingCompanyId;
        private string _searchText;
        private string _shortCode;
        private FixedAssetProjectListLookupPreviewViewModel _fixedAssetProjectList;

        public string SearchText 
        {
            get { return _searchText; } 
            set { Set(() => SearchText, ref _searchText, value); } 

        }

        public string ShortCode 
        {
            get { return _shortCode; }
            set { Set(() => ShortCode, ref _shortCode, value); }
        }

        public FixedAssetProjectListLookupPreviewViewModel FixedAssetProjectList
        {
            get
            {
                return _fixedAssetProjectList;
            }
            set
            {
                if (Set(() => FixedAssetProjectList, ref _fixedAssetProjectList, value))
                {
                    this.RaisePropertyChanged("FixedAssetProjectList");
                }
            }
        }

        #endregion

        #region Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first access and cached; Cleanup nulls it so a later access builds a
                // new one.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        #endregion

        #region Methods

        private void Search()
        {
            // The previous list is cleaned up before it is replaced, so it is released before the
            // new search starts.
            if (FixedAssetProjectList != null)
            {
                FixedAssetProjectList.Cleanup();
            }
            // SearchText goes to the constructor and is assigned again, along with ShortCode,
            // before Refresh loads the rows.
            FixedAssetProjectList = new FixedAssetProjectListLookupPreviewViewModel(SearchText, _accountingCompanyId);
            // Subscribing lets selection changes in the new list reach this dialog's handler.
            FixedAssetProjectList.OnSelectedItemChange += OnSelectedItemChanged;
            FixedAssetProjectList.SearchText = SearchText;
            FixedAssetProjectList.ShortCode = ShortCode;
            FixedAssetProjectList.Refresh();
            RaisePropertyChanged("Search");
        }

        private bool CanSelect()
        {
             // Select is possible only once a results list exists and has a selected row.
             return FixedAssetProjectList != null && FixedAssetProjectList.SelectedItem != null;
        }

        private void OnSelected()
        {
            if (CanSelect())
            {
                FixedAssetProjectLookupWrapper selectedFixedAssetProject = FixedAssetProjectList.SelectedItem;

                // Without a parent context there is no token to send to, so nothing is delivered,
                // but the dialog still closes.
                if (selectedFixedAssetProject != null && NavigationContext!=null && NavigationContext.ParentNavigationContext !=null)
                {
                    Messenger.Default.Send(selectedFixedAssetProject, NavigationContext.ParentNavigationContext.ID);
                }
            }
            RaisePropertyChanged("OnSelected");
            // Runs whether or not anything was sent, so Select always ends by closing the dialog.
            CloseAfterSave();
        }


        public override void RaiseCommandChanges()
        {
            // Re-evaluates CanSelect so the Select command follows the list's current selection;
            // the field stays null until the command is first read.
            if (_selectCommand != null)
            {
                _selectCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            // A null parameter skips Search, so the dialog has no results list until the user
            // searches.
            if (parameter != null)
            {

                var parameters = parameter as Dictionary<string, object>;


                if (parameters.ContainsKey("CurrentTextSearch"))
                {
                    // A stored null becomes an empty string; a missing key leaves the previous
                    // value in place.
                    SearchText = (string)(parameters["CurrentTextSearch"] ?? "");
                }

                if (parameters.ContainsKey("AccountingCompanyId"))
                {
                    _accountingCompanyId = (string)(parameters["AccountingCompanyId"] ?? "");
                }
                Search();
            }

            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (_fixedAssetProjectList != null)
            {
                _fixedAssetProjectList.OnSelectedItemsChanged -= OnSelectedItemChanged;
                _fixedAssetProjectList.Cleanup();
                _fixedAssetProjectList = null;
            }

            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }

        #endregion
    }

}
