/*
 * A user lookup dialog that is handed the departments, a preselected department, an initial search
 * text and the user roles, and that filters a user preview list before passing the chosen user to
 * OnSelectedUserChange. The search text and both department selectors, a UserDepartmentViewModel
 * and a Lookup, are pushed into the preview list as they change. Search refreshes that list, and
 * Save delivers the selected user's entity before closing the dialog. The private
 * RaisePropertyChanged refreshes command states rather than raising a property notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using Action = System.Action;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class UserLookupViewModel : BaseDialogViewModel
    {
        #region Constructor

        public UserLookupViewModel(INavigationContext navigationContext, List<UserDepartmentViewModel> departmentList,
                    UserDepartmentViewModel selectedDepartment, string searchText,
                    List<UserSecurityRole> userRoles)
                    : base(navigationContext, "User Lookup")
        {
            // The field is set directly because the setter calls OnSelectedDepartmentChanged,
            // which dereferences UserList, and UserList does not exist yet.
            this._selectedDepartment = selectedDepartment;
            this.DepartmentList = departmentList;
            // The list always receives its own non-null roles list, empty when userRoles is null
            // or empty.
            var roles = new List<UserSecurityRole>();
            if (userRoles != null && userRoles.Any())
                roles.AddRange(userRoles);
            // SearchText is still null at this point; the real text reaches the list when the
            // setter runs at the end of the constructor.
            this.UserList = new UserLookupPreviewViewModel(this.SearchText, this.SelectedDepartment, roles) { DepartmentList = departmentList };
            this.UserList.OnSelectedItemChange += OnSelectedItemChanged;
            this.CanSelectDepartment = this.SelectedDepartment != null;

            // The command has to exist before SearchText is assigned, because the setter calls
            // SearchCommand.RaiseCanExecuteChanged without a null check.
            this._searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch);
            this.SearchText = searchText;
        }

        /// <summary>
        /// Used only for design-time data; the navigation context comes from
        /// DefaultNavigationContext.DesignContext.
        /// </summary>
        public UserLookupViewModel() : base(DefaultNavigationContext.DesignContext(), "")
        {
            if (this.IsInDesignMode)
            {
                SearchText = "a";
                if (UserList == null)
                {
                    UserList = new UserLookupPreviewViewModel
                    {
                    };
                }
                DepartmentList = new List<UserDepartmentViewModel>() { new UserDepartmentViewModel(EvraTo.DataServices.Shared.Enumerations.Common.Departments.Accounts, base.NavigationContext) };
                _selectedDepartment = DepartmentList.FirstOrDefault();
                CanSelectDepartment = this.SelectedDepartment != null;

                UserList.Refresh();
            }
        }
        #endregion

        #region Private Properties

        private string _searchText;
        private List<UserDepartmentViewModel> _departmentList;
        private UserDepartmentViewModel _selectedDepartment;
        private UserLookupPreviewViewModel _userList;
        private bool _canSelectDepartment;
        private List<Lookup> _departmentLookup;
        private Lookup _selectedDepartmentLookup;
        private bool _isDepartmentLookupVisible;
        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        #endregion
        #region Public Properties

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // On a real change the text is forwarded to the list if it exists, and the Search
                // button is re-evaluated.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    if (UserList != null)
                        UserList.SearchText = value;
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public List<UserDepartmentViewModel> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        public UserDepartmentViewModel SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                // OnSelectedDepartmentChanged dereferences UserList, so this setter assumes the
                // list exists.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }

        public UserLookupPreviewViewModel UserList
        {
            get
            {
                return _userList;
            }
            set
            {
                if (Set(() => UserList, ref _userList, value))
                {
                    // This call resolves to the private parameterless method below, which
                    // refreshes SaveCommand and the other commands.
                    RaisePropertyChanged();
                }
            }
        }

        public bool CanSelectDepartment
        {
            get
            {
                return _canSelectDepartment;
            }
            set
            {
                Set(() => CanSelectDepartment, ref _canSelectDepartment, value);
            }
        }
        /// <summary>
        /// Supplied through SetDepartmentLookupProperties.
        /// </summary>
        public List<Lookup> DepartmentLookup
        {
            get
            {
                return _departmentLookup;
            }
            set
            {
                Set(() => DepartmentLookup, ref _departmentLookup, value);
            }
        }
        public Lookup SelectedDepartmentLookup
        {
            get
            {
                return _selectedDepartmentLookup;
            }
            set
            {
                if (Set(() => SelectedDepartmentLookup, ref _selectedDepartmentLookup, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }
        public bool IsDepartmentLookupVisible
        {
            get
            {
                return _isDepartmentLookupVisible;
            }
            set
            {
                Set(() => IsDepartmentLookupVisible, ref _isDepartmentLookupVisible, value);
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand;
            }
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Set by the opener and invoked by Save with the selected user's entity; Cleanup clears
        /// it.
        /// </summary>
        public Action<UserSearchResponse> OnSelectedUserChange;

        /// <summary>
        /// Takes over the department lookup of the control that opened the dialog: its choices and
        /// whether it is shown.
        /// </summary>
        public void SetDepartmentLookupProperties(List<Lookup> departmentLookup, bool isDepartmentLookupVisible)
        {
            DepartmentLookup = departmentLookup;
            IsDepartmentLookupVisible = isDepartmentLookupVisible;
        }

        /// <summary>
        /// Both selectors are pushed together, so a change to either one also resends the other's
        /// current value; clearing the list's selection makes CanSave false until a user from the
        /// new filter is picked.
        /// </summary>
        private void OnSelectedDepartmentChanged()
        {
            UserList.SelectedDepartment = this.SelectedDepartment;
            UserList.SelectedDepartmentLookup = this.SelectedDepartmentLookup;
            UserList.SelectedItem = null;
        }
        /// <summary>
        /// Only requires the list to exist, so an empty search text is allowed.
        /// </summary>
        private bool CanSearch()
        {
            return UserList != null;
        }

        private void Search()
        {
            UserList.SearchText = SearchText;
            UserList.Refresh();
            RaisePropertyChanged();
        }
        #region Save Command
        /// <summary>
        /// Unlike Save, this does not check Entity, so Save can be enabled for an item without one,
        /// and Save then delivers nothing.
        /// </summary>
        protected override bool CanSave()
        {
            bool canSave = false;

            if (this.UserList != null &&
                this.UserList.SelectedItem != null)
                canSave = true;

            return canSave;
        }

        /// <summary>
        /// The dialog closes whether or not a user was delivered.
        /// </summary>
        protected override void Save()
        {
            if (CanSave())
            {
                var items = UserList.SelectedItem?.Entity;

                if (items != null)
                    OnSelectedUserChange(items);
            }

            RaisePropertyChanged();
            this.Close();
        }
        #endregion

        /// <summary>
        /// Refreshes the inherited SaveCommand, then every other command through
        /// RaiseCommandChanges.
        /// </summary>
        private void RaisePropertyChanged()
        {
            base.SaveCommand?.RaiseCanExecuteChanged();
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (UserList != null)
            {
                // The handler is removed before the list is cleaned up; assigning null through the
                // setter then refreshes the commands once more.
                UserList.OnSelectedItemChange -= OnSelectedItemChanged;
                UserList.Cleanup();
                UserList = null;
            }

            if (this.OnSelectedUserChange != null)
            {
                OnSelectedUserChange = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
