/*
 * Runs a search view for entity services, and Refresh reads the accounting company id and a
 * selection callback from the same dictionary keys that EntityServiceControlLookupViewModel.Lookup
 * sends. Search copies the company id and the typed text into the ServiceList preview model and
 * refreshes it. Select passes the preview model's selected item to the callback and closes the
 * view. Cleanup drops the callback and detaches from the preview model.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class EntityServiceLookupViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set from the "SelectedAction" entry in Refresh and called in OnSelected with the chosen
        /// item.
        /// </summary>
        private Action<EntityPartSearchResponseViewModel> _onSelectedServiceChange;
        /// <summary>
        /// Taken from Refresh and passed to the preview model at each search.
        /// </summary>
        private string _accountingCompanyId;
        private EntityServiceLookupPreviewViewModel _serviceList;
        private string _searchText;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        #endregion

        #region Properties
        public EntityServiceLookupPreviewViewModel ServiceList
        {
            get
            {
                return _serviceList;
            }
            set
            {
                Set(() => ServiceList, ref _serviceList, value);
            }
        }
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }

            }
        }
        public RelayCommand SearchCommand
        {
            get
            {
                // No CanExecute is given, so searching is always enabled, even with blank text.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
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
        public EntityServiceLookupViewModel() : base("Search Entity Service", "Search Entity Service")
        {
            // These are design-time values only, and ServiceList is built with a design context.
            if (IsInDesignMode)
            {
                SearchText = "Service Line";
                ServiceList = new EntityServiceLookupPreviewViewModel(Services.Default.NavigationContext.DesignContext());
            }
        }
        #endregion

        protected override void Initialise()
        {
            ServiceList = new EntityServiceLookupPreviewViewModel(NavigationContext);
            // Routes list selection changes to the base handler. Cleanup removes this
            // subscription.
            ServiceList.OnSelectedItemChange += OnSelectedItemChanged;
            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            var filterData = parameter as Dictionary<string, object>;
            if (filterData != null)
            {
                // Each entry is optional, so a missing key keeps the earlier value. A parameter
                // that is not a dictionary changes nothing.
                if (filterData.ContainsKey("AccountingCompanyId"))
                {
                    // Convert.ToString turns a null entry into an empty string.
                    _accountingCompanyId = Convert.ToString(filterData["AccountingCompanyId"]);
                }
                if (filterData.ContainsKey("SelectedAction"))
                {
                    _onSelectedServiceChange = (Action<EntityPartSearchResponseViewModel>)filterData["SelectedAction"];
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            // Re-queries CanSelect so that Select follows the list's current selection.
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void OnSelected()
        {
            if (CanSelect())
            {
                _onSelectedServiceChange(ServiceList.SelectedItem);
            }
            RaiseCommandChanges();
            // The view closes whether or not an item was passed to the callback.
            Close();
        }

        private bool CanSelect()
        {
            return ServiceList != null && ServiceList.SelectedItem != null;
        }
        private void Search()
        {
            // The first search ends the preview model's initial-load state, and later searches
            // skip this step.
            if (ServiceList.IsInitialLoad)
            {
                ServiceList.IsInitialLoad = false;
            }
            // The company id from Refresh and the current text are copied in just before Refresh,
            // which runs the query with them.
            ServiceList.AccountingCompanyId = _accountingCompanyId;
            ServiceList.SearchText = SearchText;
            ServiceList.Refresh();
            RaiseCommandChanges();
        }

        #region Dispose
        public override void Cleanup()
        {
            if (_onSelectedServiceChange != null)
            {
                _onSelectedServiceChange = null;
            }
            if (_serviceList != null)
            {
                // Unsubscribing first stops the preview model from keeping a reference to this
                // view model after cleanup.
                _serviceList.OnSelectedItemChange -= OnSelectedItemChanged;
                _serviceList.Cleanup();
                _serviceList = null;
            }
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
