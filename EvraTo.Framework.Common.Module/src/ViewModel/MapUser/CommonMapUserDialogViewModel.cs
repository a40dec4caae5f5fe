/*
 * Lets the user pick a set of users. Login, first name, last name and role build a
 * UserSearchRequest for a paged search list. MapUser and UnmapUser move users between that list
 * and a mapped list, and Save passes copies of the mapped users to the caller's callback and
 * closes. RefreshAsync runs in a fixed order: it creates both lists, reads the navigation
 * parameter (which preloads the caller's selected users as copies), sets the search request and
 * loads the roles. Mapping changes mark the context dirty only after the first load, and Save is
 * enabled only while the context is dirty.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.MapUser
{
    public partial class CommonMapUserDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the parameter's OnDataSaveAction. On save it receives a
        /// List&lt;UserDetails&gt; of copies of the mapped users.
        /// </summary>
        private Action<object> _onSaveAction = null;

        private Common.ModuleNavigation.Common.CommonViewNavigationParameter _parameter;

        public Common.ModuleNavigation.Common.CommonViewNavigationParameter Parameter { get { return _parameter; } set { Set(() => Parameter, ref _parameter, value); } }

        private CommonUserCollectionViewModel _userCollection;
        public CommonUserCollectionViewModel UserCollection
        {
            get { return _userCollection; }
            set { Set(() => UserCollection, ref _userCollection, value); }
        }

        private CommonUserCollectionViewModel _mappedUserCollection;
        public CommonUserCollectionViewModel MappedUserCollection
        {
            get { return _mappedUserCollection; }
            set { Set(() => MappedUserCollection, ref _mappedUserCollection, value); }
        }

        private List<RoleDetails> _roleList;
        public List<RoleDetails> RoleList
        {
            get { return _roleList; }
            set { Set(() => RoleList, ref _roleList, value); }
        }

        private RoleDetails _selectedRole;
        public RoleDetails SelectedRole
        {
            get { return _selectedRole; }
            // Commands are re-evaluated only when Set reports a real change. The three text fields
            // below work the same way, so Search becomes enabled as soon as one criterion is set.
            set { if (Set(() => SelectedRole, ref _selectedRole, value)) RaiseCommandChanges(); }
        }

        private string _loginId;
        public string LoginId
        {
            get { return _loginId; }
            set { if (Set(() => LoginId, ref _loginId, value)) RaiseCommandChanges(); }
        }

        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set { if (Set(() => FirstName, ref _firstName, value)) RaiseCommandChanges(); }
        }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set { if (Set(() => LastName, ref _lastName, value)) RaiseCommandChanges(); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave enables Save only while the NavigationContext is dirty.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                        Save,
                        CanSave));
            }
        }

        private RelayCommand _searchUserCommand;
        public RelayCommand SearchUserCommand
        {
            get
            {
                return _searchUserCommand
                    ?? (_searchUserCommand = new RelayCommand(
                        SearchUser,
                        CanSearchUser));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ??
                    (_clearCommand = new RelayCommand(ClearDetails));
            }
        }

        /// <summary>
        /// The parameter is the selection from the view. Items that are not UserDetailsViewModel
        /// are ignored.
        /// </summary>
        private RelayCommand<IEnumerable<object>> _mapUserCommand;
        public RelayCommand<IEnumerable<object>> MapUserCommand
        {
            get
            {
                return _mapUserCommand
                    ?? (_mapUserCommand = new RelayCommand<IEnumerable<object>>(MapUser));
            }
        }

        private RelayCommand<IEnumerable<object>> _unmapUserCommand;
        public RelayCommand<IEnumerable<object>> UnmapUserCommand
        {
            get { return _unmapUserCommand ?? (_unmapUserCommand = new RelayCommand<IEnumerable<object>>(UnmapUser)); }
        }

        public CommonMapUserDialogViewModel()
            : base("Map User", "Map User Dialog View", null)
        {
        }

        /// <summary>
        /// This stays true until the first RefreshAsync finishes. While it is true, MapUser and
        /// UnmapUser do not mark the context dirty.
        /// </summary>
        private bool _isInitialLoad = true;

        public override async Task RefreshAsync(object parameter)
        {
            // The lists must exist before ExtractParameters runs, because its null-conditional Add
            // would otherwise skip the preselected users without error.
            InitialiseUserCollection();
            ExtractParameters(parameter);
            // On the first load every search field is null, so the request holds only IsDeleted =
            // false.
            SetUserCollectionRequest();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The previous token is released before a new one is created, and the role load below
            // is tied to the new token.
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // A cancelled role load is swallowed, and the finally block always removes the
                // busy mark added above. GetRoleList adds and removes its own busy mark as well.
                await GetRoleList(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // This is cleared even when the role load was cancelled, so later mapping changes mark
            // the context dirty.
            _isInitialLoad = false;
        }

        public override void RaiseCommandChanges()
        {
            // Only commands that already exist are notified, because reading the property of an
            // uncreated command would create it.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_searchUserCommand != null)
            {
                SearchUserCommand.RaiseCanExecuteChanged();
            }

            if (_clearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is Common.ModuleNavigation.Common.CommonViewNavigationParameter)
            {
                Parameter = parameter as Common.ModuleNavigation.Common.CommonViewNavigationParameter;
                if (Parameter != null)
                {
                    _onSaveAction = Parameter.OnDataSaveAction;
                    // Each preselected user is copied, so the dialog's view models never wrap the
                    // caller's own UserDetails objects.
                    if (Parameter.SelectedUserList != null && Parameter.SelectedUserList.Any())
                    {
                        foreach (UserDetails item in Parameter.SelectedUserList)
                        {
                            UserDetailsViewModel mappedUser = new UserDetailsViewModel(CloneUserDetails(item), NavigationContext);
                            MappedUserCollection?.Add(mappedUser);
                        }
                    }
                }
            }
        }

        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            // With an empty mapped list the user gets an information alert and the dialog stays
            // open with nothing saved.
            if (MappedUserCollection == null || !MappedUserCollection.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Map at least one User to save.");
                return;
            }

            // Without a callback, Save neither clears the dirty flag nor closes the dialog.
            if (_onSaveAction != null)
            {
                // The callback gets fresh copies, so later changes to the dialog's view models do
                // not reach the caller's list.
                _onSaveAction(MappedUserCollection.Select((x) => CloneUserDetails(x.Entity)).ToList());
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        private bool CanSearchUser()
        {
            // Whitespace counts as blank. For example, LastName "  " with no other field and no
            // role gives false, while LoginId "ab" alone or a selected role alone gives true.
            return !(string.IsNullOrWhiteSpace(LoginId) && string.IsNullOrWhiteSpace(FirstName) &&
                  string.IsNullOrWhiteSpace(LastName)) || SelectedRole != null;
        }

        private void SearchUser()
        {
            // This repeats CanSearchUser's test, so a direct call with no criteria does nothing.
            if (!(string.IsNullOrWhiteSpace(LoginId) && string.IsNullOrWhiteSpace(FirstName) &&
                  string.IsNullOrWhiteSpace(LastName)) || SelectedRole != null)
            {
                // The search list pages with its stored request, so the request is rebuilt from
                // the current fields before the refresh.
                SetUserCollectionRequest();
                UserCollection?.Refresh();
            }
        }

        /// <summary>
        /// Creates the two lists once: the users found by the search (paged as the user scrolls)
        /// and the users mapped in this dialog (filled here only, so it does not page). Changes in
        /// either re-evaluate the commands.
        /// </summary>
        private void InitialiseUserCollection()
        {
            if (UserCollection == null)
            {
                UserCollection = new CommonUserCollectionViewModel(NavigationContext)
                {
                    RaiseExternalCommandChange = RaiseCommandChanges
                };
            }

            if (MappedUserCollection == null)
            {
                MappedUserCollection = new CommonUserCollectionViewModel(NavigationContext)
                {
                    AutoPage = false,
                    RaiseExternalCommandChange = RaiseCommandChanges
                };
            }
        }

        private void SetUserCollectionRequest()
        {
            if (UserCollection != null)
            {
                UserSearchRequest userSearchRequest = new UserSearchRequest()
                {
                    FirstName = FirstName,
                    LastName = LastName,
                    LoginId = LoginId,
                    RoleIdentifiers = GetSelectedRoles(),
                    IsDeleted = false
                };

                UserCollection.SetRequest(userSearchRequest);
            }
        }

        private List<string> GetSelectedRoles()
        {
            if (SelectedRole != null)
            {
                // The single selected role goes into a one-item list. With no role selected the
                // request gets null rather than an empty list.
                return new List<string>() { SelectedRole.RoleIdentifier };
            }
            return null;
        }

        private void ClearDetails()
        {
            // Each setter raises command changes, and once all four are cleared SearchUserCommand
            // is disabled.
            LoginId = null;
            FirstName = null;
            LastName = null;
            SelectedRole = null;
        }

        private async Task GetRoleList(CancellationToken token)
        {
            AddIsBusy();
            GetRoleListRequest request = new GetRoleListRequest();

            try
            {
                // RoleList is replaced only when the call completes. If it is cancelled, the
                // previous list stays.
                RoleList = await VMService.DataService.SSSharedAPI.GetAllRoleList(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void UnmapUser(IEnumerable<object> selectedUsers)
        {
            if (selectedUsers != null && selectedUsers.Any())
            {
                if (!_isInitialLoad)
                {
                    AddIsDirty();
                }
                // The selection is copied to a list first, because the loop changes the
                // collections the selection was taken from.
                List<UserDetailsViewModel> itemsToRemove = selectedUsers.OfType<UserDetailsViewModel>().ToList();
                foreach (UserDetailsViewModel item in itemsToRemove)
                {
                    // The mapped view model, which wraps a copy, moves back to the search list as
                    // it is and is not copied again.
                    MappedUserCollection.Remove(item);
                    UserCollection.Add(item);
                }
                RaiseCommandChanges();
            }
        }

        private void MapUser(IEnumerable<object> selectedUsers)
        {
            if (selectedUsers != null && selectedUsers.Any())
            {
                if (!_isInitialLoad)
                {
                    AddIsDirty();
                }
                List<UserDetailsViewModel> itemsToMove = selectedUsers.OfType<UserDetailsViewModel>().ToList();
                foreach (UserDetailsViewModel item in itemsToMove)
                {
                    // Mapping creates a new view model over a copy of the entity, and the original
                    // search item is then removed from the results.
                    UserDetailsViewModel MappedUser = new UserDetailsViewModel(CloneUserDetails(item.Entity), NavigationContext);
                    MappedUserCollection?.Add(MappedUser);
                    UserCollection?.Remove(item);
                }
                RaiseCommandChanges();
            }
        }

        private UserDetails CloneUserDetails(UserDetails item)
        {
            // A null input returns null. Only the fields listed below are copied into the new
            // UserDetails.
            if (item == null) return null;

            return new UserDetails()
            {
                Identifier = item.Identifier,
                CrewId = item.CrewId,
                FirstName = item.FirstName,
                LastName = item.LastName,
                Email = item.Email,
                Title = item.Title,
                DisplayName = item.DisplayName,
                LoginId = item.LoginId,
                OfficeName = item.OfficeName,
                OfficeId = item.OfficeId,
                DepartmentName = item.DepartmentName,
                DepartmentId = item.DepartmentId,
                IsUserDeleted = item.IsUserDeleted,
                PNCNumber = item.PNCNumber,
                CurrentSiteName = item.CurrentSiteName,
                CurrentSiteId = item.CurrentSiteId,
                PrimaryRole = item.PrimaryRole,
                LastLoggedInDate = item.LastLoggedInDate,
                UserProfileTypeDesc = item.UserProfileTypeDesc,
                ClientId = item.ClientId,
                ClientName = item.ClientName,
                IsEmailUseForLogin = item.IsEmailUseForLogin
            };
        }

        private void OnRefreshComplete()
        {
            //When Refresh Complete for User Collection we need to check which user present in MappedUser Collection and 
            //remove those perticular users from UserCollection which are not removed.
            //This step is because of the current approach of refresh service in base scrollview model which refreshes
            //whole collection.

            if (MappedUserCollection != null && UserCollection != null && UserCollection.Any((x) => MappedUserCollection.Any((y) => y.Identifier == x.Identifier)))
            {
                // Matching is by Identifier. For example, with A and B mapped and search results
                // A, C and D, only A is removed, which leaves C and D. The outer Any check skips
                // the loop entirely when nothing overlaps.
                foreach (var item in MappedUserCollection)
                {
                    var itemToRemove = UserCollection.FirstOrDefault((x) => x.Identifier == item.Identifier);
                    if (itemToRemove != null)
                    {
                        UserCollection.Remove(itemToRemove);
                    }
                }
            }

            // Commands are re-evaluated even when no user was removed.
            RaiseCommandChanges();
        }
    }
}
