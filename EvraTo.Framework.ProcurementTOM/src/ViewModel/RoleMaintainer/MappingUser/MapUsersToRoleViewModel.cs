/*
 * Backs a screen that assigns users to one role by moving them between a list of unmapped users
 * and a list of mapped users, then saves the mapped set. Refresh takes the role id from its
 * parameter, starts loading the role detail, gives the id to both lists, reloads them and wires
 * their events together. The add and remove commands hand the chosen users to the target list's
 * MapItems, and the wiring makes the other list drop them through UnMapselectedItems. Save sends
 * the identifiers of every user in the mapped list, and on success clears dirty state, broadcasts
 * the role entity through the messenger and closes. Refresh relies on both lists having been
 * created in Initialise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Authentication;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.MappingUser
{
    public class MapUsersToRoleViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Replaced whenever GetRoleById completes; on a successful save its Entity is broadcast to
        /// messenger recipients.
        /// </summary>
        private PTOMRoleDetailViewModel _selectedRole;
        public PTOMRoleDetailViewModel SelectedRole
        {
            get { return _selectedRole; }
            set { Set(() => SelectedRole, ref _selectedRole, value); }
        }

        private TOMUsersUnmappedCollectionViewModel _availableUserList;
        public TOMUsersUnmappedCollectionViewModel AvailableUserList
        {
            get { return _availableUserList; }
            set { Set(() => AvailableUserList, ref _availableUserList, value); }
        }

        private TOMUsersMappedCollectionViewModel _mappedUserList;
        public TOMUsersMappedCollectionViewModel MappedUserList
        {
            get { return _mappedUserList; }
            set { Set(() => MappedUserList, ref _mappedUserList, value); }
        }

        /// <summary>
        /// The design-mode branch wires the same list events that Refresh wires at run time.
        /// </summary>
        public MapUsersToRoleViewModel() : base("Map User", "Role Mapper")
        {
            if (IsInDesignMode)
            {
                SelectedRole.RoleName = "Test";

                GetMappedUsersList();
                GetAvailableUsersList();

                // Wire up drag drop feature
                if (MappedUserList != null && AvailableUserList != null)
                {
                    // Each list's transfer action removes the moved users from the other list, so
                    // a user sits in only one list at a time.
                    AvailableUserList.TransferItemsAction += MappedUserList.UnMapselectedItems;
                    MappedUserList.TransferItemsAction += AvailableUserList.UnMapselectedItems;
                    // Selection changes and collection changes both re-evaluate the add, remove
                    // and save commands.
                    MappedUserList.OnSelectedItemsChanged += RaiseCommandChanges;
                    AvailableUserList.OnSelectedItemsChanged += RaiseCommandChanges;
                    MappedUserList.CollectionChanged += UserListCollectionChanged;
                    AvailableUserList.CollectionChanged += UserListCollectionChanged;
                }
            }
        }
        /// <summary>
        /// Set from the Refresh parameter and sent as the role id of the save request.
        /// </summary>
        private string _roleId;


        /// <summary>
        /// Created on first read of the property; RaiseCommandChanges checks this backing field so
        /// it never creates a command just to notify it.
        /// </summary>
        private RelayCommand<IEnumerable> _addMappedUserCommand;
        public RelayCommand<IEnumerable> AddMappedUserCommand
        {
            get
            {
                return _addMappedUserCommand ??
                    (_addMappedUserCommand = new RelayCommand<IEnumerable>(AddMappedUser,
                    CanAddMappedUser));
            }
        }

        private RelayCommand<IEnumerable> _removeMappedUserCommand;
        public RelayCommand<IEnumerable> RemoveMappedUserCommand
        {
            get
            {
                return _removeMappedUserCommand ??
                    (_removeMappedUserCommand = new RelayCommand<IEnumerable>(RemoveMappedUser,
                    CanRemoveMappedUser));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save,
                    CanSave));
            }
        }

        /// <summary>
        /// The parameter must be a Dictionary&lt;string, object&gt; whose "RoleId" entry is a
        /// string, for example { "RoleId": "R1" }; a null parameter skips loading and only the base
        /// refresh runs.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                AddIsBusy();
                Dictionary<string, object> roleParameters = parameter as Dictionary<string, object>;
                _roleId = roleParameters["RoleId"] as string;
                // Not awaited: SelectedRole is filled in later, when the service call returns.
                _ = GetRoleById(_roleId);
                // Each list gets the role id before it reloads, so that its page requests carry
                // that id.
                AvailableUserList.SetParameter(_roleId);
                GetAvailableUsersList();

                MappedUserList.SetParameter(_roleId);
                GetMappedUsersList();

                if (MappedUserList != null && AvailableUserList != null)
                {
                    AvailableUserList.TransferItemsAction += MappedUserList.UnMapselectedItems;
                    MappedUserList.TransferItemsAction += AvailableUserList.UnMapselectedItems;
                    MappedUserList.OnSelectedItemsChanged += RaiseCommandChanges;
                    AvailableUserList.OnSelectedItemsChanged += RaiseCommandChanges;
                    MappedUserList.CollectionChanged += UserListCollectionChanged;
                    AvailableUserList.CollectionChanged += UserListCollectionChanged;
                }

                RemoveIsBusy();
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Both lists share this view model's navigation context.
        /// </summary>
        protected override void Initialise()
        {
            MappedUserList = new TOMUsersMappedCollectionViewModel(NavigationContext);
            AvailableUserList = new TOMUsersUnmappedCollectionViewModel(NavigationContext);
        }

        /// <summary>
        /// The null checks on the backing fields skip commands that the view has not yet read.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            { SaveCommand.RaiseCanExecuteChanged(); }
            if (_addMappedUserCommand != null)
            { AddMappedUserCommand.RaiseCanExecuteChanged(); }
            if (_removeMappedUserCommand != null)
            { RemoveMappedUserCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Cancels any earlier request before starting this one. A null reply still yields a role
        /// view model wrapping an empty PTOMRoleDetail. A cancelled call is swallowed and leaves
        /// SelectedRole unchanged.
        /// </summary>
        private async Task GetRoleById(string roleId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken(); try
            {
                var data = await VMService.DataService.PurchasingDataserviceAPI.GetTOMRoleDetailById(roleId, CreateCurrentCancelationToken());

                PTOMRoleDetailViewModel vmdata = null;
                if (data != null)
                {
                    vmdata = new PTOMRoleDetailViewModel(NavigationContext)
                    {
                        Entity = data
                    };
                    SelectedRole = vmdata;
                }
                else
                {
                    vmdata = new PTOMRoleDetailViewModel(NavigationContext)
                    {
                        Entity = new PTOMRoleDetail()
                    };
                    SelectedRole = vmdata;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void UserListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// The busy count is raised and lowered around the list reload.
        /// </summary>
        private void GetAvailableUsersList()
        {
            AddIsBusy();
            if (AvailableUserList != null)
            {
                AvailableUserList.Refresh();
            }
            RemoveIsBusy();
        }
        private void GetMappedUsersList()
        {
            AddIsBusy();
            if (MappedUserList != null)
            {
                MappedUserList.Refresh();
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// The mapped list's MapItems adds the users it does not yet hold, marks itself dirty and
        /// fires its transfer action, which removes them from the available list.
        /// </summary>
        private void AddMappedUser(IEnumerable selectedUsers)
        {
            if (MappedUserList != null)
            {
                MappedUserList.MapItems(selectedUsers);
                AddIsDirty();
            }
        }
        /// <summary>
        /// Enabled only while the available list is idle and the parameter holds at least one
        /// UserDetailsViewModel; items of any other type are ignored.
        /// </summary>
        private bool CanAddMappedUser(IEnumerable selectedUsers)
        {
            return AvailableUserList != null &&
                   !AvailableUserList.IsBusy &&
                   AvailableUserList.SelectedItems != null &&
                   selectedUsers != null &&
                   selectedUsers.OfType<UserDetailsViewModel>().Any();
        }
        /// <summary>
        /// The reverse of AddMappedUser: the available list takes the selection, and its transfer
        /// action is wired to the mapped list's UnMapselectedItems.
        /// </summary>
        private void RemoveMappedUser(IEnumerable selectedUsers)
        {
            if (AvailableUserList != null)
            {
                AvailableUserList.MapItems(selectedUsers);
                AddIsDirty();
            }
        }
        private bool CanRemoveMappedUser(IEnumerable selectedUsers)
        {
            return MappedUserList != null &&
                   !MappedUserList.IsBusy &&
                   MappedUserList.SelectedItems != null &&
                   selectedUsers != null &&
                   selectedUsers.OfType<UserDetailsViewModel>().Any();
        }
        /// <summary>
        /// Runs without being awaited; the outcome is reported through dialogs and by closing the
        /// view.
        /// </summary>
        private void Save()
        {
            _ = MapUserListToTOMRole();
        }
        /// <summary>
        /// If the mapped list is empty, a warning is shown and no request is sent. Otherwise the
        /// full current set of mapped identifiers is sent, not only the changes.
        /// </summary>
        private async Task MapUserListToTOMRole()
        {
            if (MappedUserList.Any())
            {
                List<string> userIds = new List<string>();
                bool response = false;

                foreach (var item in MappedUserList)
                {
                    userIds.Add(item.Identifier);
                }

                AddIsBusy();
                try
                {
                    MapUserListToTOMRoleRequest request = new MapUserListToTOMRoleRequest
                    {
                        UserIds = userIds,
                        RoleId = _roleId
                    };

                    // If the call is cancelled, response stays false and the success branch is
                    // skipped.
                    response = await VMService.DataService.PurchasingDataserviceAPI.MapUserListToTOMRole(request, CreateCurrentCancelationToken());

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // On a false reply the dirty flags stay set and the view stays open, so the user
                // can try again.
                if (response == true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "User(s) mapping updated successfully.");
                    AvailableUserList.ClearIsDirty();
                    MappedUserList.ClearIsDirty();
                    userIds.Clear();
                    userIds = null;
                    ClearIsDirty();
                    if (SelectedRole != null)
                    {
                        // Sends the PTOMRoleDetail entity to messenger recipients registered for
                        // that type.
                        Messenger.Default.Send(SelectedRole.Entity);
                    }
                    CloseAfterSave();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one user should be mapped.");
            }
        }
        /// <summary>
        /// Enabled when either list, any item in either list, or this view model is dirty.
        /// </summary>
        private bool CanSave()
        {
            return MappedUserList != null &&
                   AvailableUserList != null &&
                   (MappedUserList.IsDirty ||
                   MappedUserList.Any(x => x.IsDirty) ||
                   AvailableUserList.IsDirty ||
                   AvailableUserList.Any(x => x.IsDirty) ||
                   IsDirty);
        }

        /// <summary>
        /// Handlers are removed while both list references are still set, because each removal
        /// reads the other list. The fields are cleared only after that.
        /// </summary>
        public override void Cleanup()
        {
            if (AvailableUserList != null)
            {
                AvailableUserList.TransferItemsAction -= MappedUserList.UnMapselectedItems;
                AvailableUserList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableUserList.CollectionChanged -= UserListCollectionChanged;
                AvailableUserList.Cleanup();
            }
            if (MappedUserList != null)
            {
                MappedUserList.TransferItemsAction -= AvailableUserList.UnMapselectedItems;
                MappedUserList.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedUserList.CollectionChanged -= UserListCollectionChanged;
                MappedUserList.Cleanup();
            }
            if (SelectedRole != null)
            {
                SelectedRole = null;
            }
            _addMappedUserCommand = null;
            _removeMappedUserCommand = null;
            _saveCommand = null;
            _availableUserList = null;
            _mappedUserList = null;

            base.Cleanup();
        }
    }
}
