/*
 * A tab that holds the site search filters, a vessel name text and an active status, and the site
 * list they drive. StatusList maps display keys to null, true or false, where null means no status
 * filter. Initialise creates the list and runs the first search. Each search resets the list,
 * pushes the current filters into it and refreshes it. Clear restores the defaults, status true
 * and no name, and searches again. The parameterless constructor sets nothing, so StatusList and
 * the navigation context stay unset in that case.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite.SubViewModel {
    using GalaSoft.MvvmLight.Command;
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class VesselTabViewModel : TabItemViewModel {
        private Dictionary<string, bool?> _statusList;

        public Dictionary<string, bool?> StatusList  {
            get {
                return _statusList;
            }
            set {
                Set(() => StatusList, ref _statusList, value);
            }
        }

        private bool? _selectedStatus;

        public bool? SelectedStatus {
            get {
                return _selectedStatus;
            }
            set {
                Set(() => SelectedStatus, ref _selectedStatus, value);
            }
        }

        private string _vesselName;

        public string VesselName {
            get {
                return _vesselName;
            }
            set {
                // CanExecute is re-raised only when the value actually changes, though
                // CanSearchManageSite currently always returns true.
                if (Set(() => VesselName, ref _vesselName, value)) {
                    RaiseCommandChanges();
                }
            }
        }


        private ManageHubSiteCollectionViewModel _manageHubSiteList;
        public ManageHubSiteCollectionViewModel ManageHubSiteList {
            get {
                return _manageHubSiteList;
            }
            set {
                Set(() => ManageHubSiteList, ref _manageHubSiteList, value);
            }
        }

        private RelayCommand _searchManageSiteCommand;
        public RelayCommand SearchManageSiteCommand {
            get {
                return _searchManageSiteCommand ?? (_searchManageSiteCommand = new RelayCommand(SearchManageSiteDetails, CanSearchManageSite));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand {
            get {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));
            }
        }

        #region Constructors

        public VesselTabViewModel(INavigationContext navigationContext) : base(navigationContext, "VESSEL", false) {
            StatusList = new Dictionary<string, bool?>();
            // Dictionary.Add throws if any two of these constant keys are equal, so the three keys
            // must differ.
            StatusList.Add(Constant.NullValue, null);
            StatusList.Add(Constant.TrueValue, true);
            StatusList.Add(Constant.FalseValue, false);
            SelectedStatus = true;
        }

        #endregion Constructors

        #region Default Constructors

        // For design purpose
        public VesselTabViewModel() { }

        #endregion Default Constructors

        #region Private

        private void ClearDetails() {
            SelectedStatus = true;
            VesselName = null;
            SearchManageSiteDetails();
        }

        private bool CanSearchManageSite() {
            return true;
        }

        /// <summary>
        /// Before Initialise or after Cleanup the list is null, so a search does nothing. The order
        /// matters: the filters must be set before Refresh, because GetItems reads them when it
        /// fetches.
        /// </summary>
        private void SearchManageSiteDetails() {
            if (ManageHubSiteList != null) {
                ManageHubSiteList.Reset();
                ManageHubSiteList.SetFilters(VesselName, SelectedStatus);
                ManageHubSiteList.Refresh();
            }
        }

        public void RaiseCommandChanges() {
            if (SearchManageSiteCommand != null) SearchManageSiteCommand.RaiseCanExecuteChanged();
        }

        #endregion Private

        #region Public

        public override void Initialise() {
            // A null ("all") status is kept, while any other value is forced back to true. For
            // example, false becomes true and null stays null.
            if (SelectedStatus != null) SelectedStatus = true;
            ManageHubSiteList = new ManageHubSiteCollectionViewModel(NavigationContext);
            SearchManageSiteDetails();
        }

        #endregion Public

        #region System

        public override void Cleanup() {
            if (ManageHubSiteList != null) {
                // The list's items are cleaned up first, then the list itself, and the reference
                // is nulled so later searches skip it.
                ManageHubSiteList.CleanupItems();
                ManageHubSiteList.Cleanup();
                ManageHubSiteList = null;
            }

            if (StatusList != null) {
                StatusList.Clear();
                StatusList = null;
            }

            _searchManageSiteCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }

        #endregion System
    }
}
