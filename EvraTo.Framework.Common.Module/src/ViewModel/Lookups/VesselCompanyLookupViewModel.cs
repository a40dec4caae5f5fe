/*
 * Drives a vessel-company search dialog. The user enters a company id, a vessel name or both, and
 * SearchCommand copies them into a new VesselCompanySearchRequest on the preview list and
 * refreshes it. SelectCommand hands the list's selected item to the callback received in Refresh,
 * then closes the dialog. Initialise creates the list and subscribes to its selection event, and
 * Cleanup removes that subscription and drops the callback and commands, so Cleanup is meant to
 * follow Initialise. Each real edit to either search field re-evaluates whether both commands can
 * run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class VesselCompanyLookupViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Set to true in Initialise and cleared by the first search; nothing in this class sets it
        /// back to true.
        /// </summary>
        private bool _isInitialLoad;
        private string _accountingCompanyId;
        private string _vesselName;
        private VesselCompanyLookupPreviewViewModel _vesselList;
        /// <summary>
        /// Callback of the caller that receives the selected row; it is set by Refresh and cleared
        /// by Cleanup.
        /// </summary>
        public Action<VesselCompanySearchResponseViewModel> OnSelectedVesselChange;

        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                // Set returns true only when the value really changed, so the commands are
                // re-queried only on real edits.
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public VesselCompanyLookupPreviewViewModel VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Created lazily on first access; Cleanup nulls the backing field, so a later access
            // builds a new command.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect)); }
        }
        #endregion

        #region Methods
        protected override void Initialise()
        {
            IsInitialLoad = true;
            VesselList = new VesselCompanyLookupPreviewViewModel();
            VesselList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        /// <summary>
        /// Event store parameter
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // A null parameter keeps any earlier callback; a non-null parameter that is not an
            // Action<object> sets the callback to null through the as cast.
            if (parameter != null)
            {
                OnSelectedVesselChange = parameter as Action<object>;
            }
        }

        private bool CanSearch()
        {
            // Search is enabled when at least one field has non-whitespace text; VesselName "  "
            // with a null AccountingCompanyId gives false.
            return !(string.IsNullOrWhiteSpace(VesselName) && string.IsNullOrWhiteSpace(AccountingCompanyId));
        }

        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // A new request object is built for every search, so no criteria from an earlier
            // search carry over.
            VesselList.SearchRequest = new VesselCompanySearchRequest();
            VesselList.SearchRequest.CompanyCoyId = AccountingCompanyId;
            VesselList.SearchRequest.VesselCompanyName = VesselName;

            VesselList.Refresh();
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return VesselList != null && VesselList.SelectedItem != null;
        }

        private void OnSelected()
        {
            // With no selection or no callback, only the callback call is skipped; the dialog
            // still closes.
            if (CanSelect())
            {
                if (OnSelectedVesselChange != null)
                {
                    OnSelectedVesselChange(VesselList.SelectedItem);
                }
            }
            RaiseCommandChanges();
            Close();
        }

        public override void RaiseCommandChanges()
        {
            // The getters create the commands when they are missing, so these checks always pass.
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
            // Unsubscribing first stops the list's event from keeping this view model's handler
            // after teardown.
            if (VesselList != null)
            {
                VesselList.OnSelectedItemChange -= OnSelectedItemChanged;
                VesselList.Cleanup();
                VesselList = null;
            }

            OnSelectedVesselChange = null;
            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
