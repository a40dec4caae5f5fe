using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// Popup screen for parent accounting companies; the chosen item goes back through
    /// OnSelectedVesselChange.
    /// </summary>
    public class ParentAccountingCompanyLookupViewModel : BaseNavigationViewModel
    {
        #region Field

        private string _searchText;
        private ParentAccountingCompanyLookupPreviewViewModel _parentVesselList;
        private bool _isInitialLoad;
        private string _accountingCompanyId;
        private string _vesselName;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets search box text
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets and sets parent vessel list
        /// </summary>
        public ParentAccountingCompanyLookupPreviewViewModel ParentVesselList
        {
            get
            {
                return _parentVesselList;
            }
            set
            {
                Set(() => ParentVesselList, ref _parentVesselList, value);
            }
        }

        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        /// <summary>
        /// Gets or sets accounting company id
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets vessel name
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Command to search
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        ///  Command to select
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        /// <summary>
        /// Action to trigger when there is change in selecting Vessels from lookup list
        /// </summary>
        public Action<BaseScrollItem<ParentAccountingCompanyLookupWrapper>> OnSelectedVesselChange;

        #endregion

        #region Methods 

        /// <summary>
        /// Method to initialize parent lookup view model
        /// </summary>
        protected override void Initialise()
        {
            IsInitialLoad = true;
            // The filter is captured from VesselName and AccountingCompanyId as they are now;
            // Search copies them again before each refresh.
            this.ParentVesselList = new ParentAccountingCompanyLookupPreviewViewModel(new ParentAccountingCompanyRequest
            {
                AccountingCompanyId = AccountingCompanyId,
                VesselName = VesselName
            });
            ParentVesselList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        /// <summary>
        /// Method to refresh data in  view model
        /// </summary>
        /// <param name="parameter">Parameter to be passed with action</param>
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> parameterDict)
            {
                // The indexer throws if the dictionary has no "SelectedItem" key; a value of
                // another type leaves the callback null.
                OnSelectedVesselChange = parameterDict["SelectedItem"] as Action<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>;
            }
        }

        /// <summary>
        /// Method to raise the changes in Ribbon commands and other commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }

            if (SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Method to validate the search button
        /// </summary>
        private bool CanSearch()
        {
            // Search is enabled when either field has text; whitespace alone counts as text here.
            return !string.IsNullOrEmpty(VesselName) || !string.IsNullOrEmpty(AccountingCompanyId);
        }

        /// <summary>
        /// Method to search parent vessels
        /// </summary>
        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }
            // The filter is updated in place before Refresh, so the preview list queries with the
            // latest values.
            ParentVesselList.VesselFilter.AccountingCompanyId = AccountingCompanyId;
            ParentVesselList.VesselFilter.VesselName = VesselName;
            this.ParentVesselList.Refresh();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to validate the select button
        /// </summary>
        private bool CanSelect()
        {
            return this.ParentVesselList is not null && this.ParentVesselList.SelectedItem is not null;
        }

        /// <summary>
        /// Method to select parent vessel
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                var selectedItem = this.ParentVesselList.SelectedItem;

                // Change the Selected Parent Vessel
                OnSelectedVesselChange?.Invoke(selectedItem);
            }
            RaiseCommandChanges();

            // Close
            this.Close();
        }
        #endregion

        /// <summary>
        /// Method to clean up the global values
        /// </summary>
        public override void Cleanup()
        {
            // Unhooking before Cleanup stops the preview list from calling back into this disposed
            // view model.
            if (this._parentVesselList is not null)
            {
                this._parentVesselList.OnSelectedItemChange -= OnSelectedItemChanged;
                this._parentVesselList.Cleanup();
                this._parentVesselList = null;
            }
            this.OnSelectedVesselChange = null;
            this._searchCommand = null;
            this._selectCommand = null;
            base.Cleanup();
        }
    }
}
