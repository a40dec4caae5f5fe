/*
 * Drives a screen that moves roles between an available list and a mapped list for one user and
 * then saves the mapped set. Refresh reads the user id, login id and a parent callback from a
 * dictionary and starts an async load that fills the two MappingCollectionViewModel instances
 * built in Initialise, so Initialise must have run before that load. The add and remove commands
 * pass the selection to the destination collection, and the two collections are cross-wired
 * through TransferMapping. Save checks the mapped list and sends every mapped entity to the shared
 * API; on success it calls the parent callback, clears dirty state and closes the screen.
 */
using EvraTo.Framework.Common.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Data;

namespace EvraTo.Framework.Security.ViewModel.User
{
    public class MapRolesToUserViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by the caller through Refresh and invoked only after a successful save.
        /// </summary>
        private Action _refreshParentAfterSave;

        private string _userName;
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                Set(() => UserName, ref _userName, value);
            }
        }

        private MappingCollectionViewModel _availableRoleRights;
        public MappingCollectionViewModel AvailableRoleRights
        {
            get
            {
                return _availableRoleRights;
            }
            set
            {
                Set(() => AvailableRoleRights, ref _availableRoleRights, value);
            }
        }

        private MappingCollectionViewModel _mappedRoleRights;
        public MappingCollectionViewModel MappedRoleRights
        {
            get
            {
                return _mappedRoleRights;
            }
            set
            {
                Set(() => MappedRoleRights, ref _mappedRoleRights, value);
            }
        }

        /// <summary>
        /// _selectedUserId is the user whose roles are loaded and saved; _loginId is compared with
        /// the literal "VesselAdmin" in the vessel-view checks and is copied to MappedRoleRights.
        /// </summary>
        private string _selectedUserId;
        private string _loginId;

        private RelayCommand<IEnumerable> _addRoleAccessCommand;
        /// <summary>
        /// Built lazily on first read; Cleanup nulls the backing field, so a later read creates a
        /// fresh command.
        /// </summary>
        public RelayCommand<IEnumerable> AddRoleAccessCommand => _addRoleAccessCommand ?? (_addRoleAccessCommand = new RelayCommand<IEnumerable>(AddRoleAccess, CanAddRoleAccess));

        private RelayCommand<IEnumerable> _removeRoleAccessCommand;
        public RelayCommand<IEnumerable> RemoveRoleAccessCommand => _removeRoleAccessCommand ?? (_removeRoleAccessCommand = new RelayCommand<IEnumerable>(RemoveRoleAccess, CanRemoveRoleAccess));

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public MapRolesToUserViewModel()
            : base("Map Roles Rights", "Map Roles Rights")
        {
        }

        private bool CanAddRoleAccess(IEnumerable selectedParts)
        {
            // The command parameter is ignored here: the list must be idle and its own
            // SelectedItems must hold at least one MappingDetailsViewModel.
            return AvailableRoleRights != null && !AvailableRoleRights.IsBusy &&
                    AvailableRoleRights.SelectedItems != null && AvailableRoleRights.SelectedItems.OfType<MappingDetailsViewModel>().Any();
        }

        private void AddRoleAccess(IEnumerable selectedRoles)
        {
            var parts = selectedRoles.OfType<MappingDetailsViewModel>().ToList();
            // In vessel view, a login other than "VesselAdmin" cannot add a selection containing
            // this fixed identifier, and the whole add is cancelled, not just that role. A null
            // _loginId skips the check.
            if (IsVesselView && parts != null && _loginId != null && _loginId != "VesselAdmin" && parts.Any(x => x.Entity.Identifier == "GLAS00000096"))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Vessel Admin role cannot be assigned to any user other than vessel admin.");
                return;
            }

            // Only the destination collection is called; the source side is tied to it through the
            // TransferMapping handlers set up in Initialise.
            MappedRoleRights?.MapSelectedItems(selectedRoles);
        }

        private bool CanRemoveRoleAccess(IEnumerable selectedParts)
        {
            return MappedRoleRights != null && !MappedRoleRights.IsBusy &&
                    MappedRoleRights.SelectedItems != null && MappedRoleRights.SelectedItems.OfType<MappingDetailsViewModel>().Any();
        }

        private void RemoveRoleAccess(IEnumerable selectedRoles)
        {
            AvailableRoleRights?.MapSelectedItems(selectedRoles);
        }

        private bool CanSave()
        {
            // Enabled when either collection, any mapped role or this view model is dirty.
            // GetRolesDetils clears the dirty flag on each loaded role, so loading alone does not
            // enable Save.
            return MappedRoleRights != null && AvailableRoleRights != null &&
                    (MappedRoleRights.IsDirty || MappedRoleRights.Any(x => x.IsDirty) || AvailableRoleRights.IsDirty || IsDirty);
        }

        private void Save()
        {
            // An empty mapped list takes its own path: after confirmation it saves with no roles
            // and skips the checks below, because ValidateRoleList would reject an empty list.
            if (MappedRoleRights != null && !MappedRoleRights.Any())
            {
                VMService.DialogService.Confirm("Are you sure you want to remove all roles? \nUser will not be able to access the application", ConfirmRemoveAllRoles);
                return;
            }
            // Unlike AddRoleAccess, this checks the final mapped list, so the fixed role also
            // blocks saving when it was already mapped at load time.
            bool isVesselAdminRolePresent = MappedRoleRights != null && AvailableRoleRights != null && MappedRoleRights.Any(x => x.Identifier == "GLAS00000096");
            if (IsVesselView && _loginId != null && _loginId != "VesselAdmin" && isVesselAdminRolePresent)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Vessel Admin role cannot be assigned to any user other than vessel admin, please remove the vessel admin role to save.");
                return;
            }
            if (ValidateRoleList())
            {
                _ = SaveMapRoleRights();
            }
        }

        private void ConfirmRemoveAllRoles(bool? confirm)
        {
            // A dismissed dialog (null) or a refusal does nothing and leaves the screen open.
            if (confirm == true)
            {
                _ = SaveMapRoleRights();
            }
        }

        private bool ValidateRoleList()
        {
            // At least one mapped role must be primary. A null collection fails the same way and
            // shows the same alert.
            var validate = (MappedRoleRights != null && AvailableRoleRights != null && MappedRoleRights.Any(x => x.IsPrimary));
            if (!validate)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "At least one primary role is required");
            }
            return validate;
        }

        private async Task SaveMapRoleRights()
        {
            // Stays false when the call is cancelled, because the catch swallows the cancellation;
            // a cancelled save therefore reports "Could not map roles." and keeps the screen open.
            bool result = false;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                result = await VMService.DataService.SSSharedAPI.MapRolesToUser(new MapRolesToUserRequest()
                {
                    UserId = _selectedUserId,
                    RoleIds = MappedRoleRights.Select(x => x.Entity).ToList()
                }, token).WithCatchCancellation();
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Always removes the busy indicator. Exceptions other than cancellation still
                // leave this method and end up in the task that Save and ConfirmRemoveAllRoles
                // discard.
                RemoveIsBusy();
            }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Role mapped successfully.");
                _refreshParentAfterSave?.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Could not map roles.");
                return;
            }

            // Dirty state is cleared and the screen closes only after a successful save.
            ClearIsDirty();
            CloseAfterSave();
        }

        private async Task GetRolesDetils()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<MappingDetails> availableRoleList = null;
            List<MappingDetails> mappedRoleList = null;
            UserSearchResponse userDetails = null;
            try
            {
                // The three calls run one after another. If cancellation stops them partway, the
                // lists already fetched are still applied below and the rest stay null.
                availableRoleList = await VMService.DataService.SSSharedAPI.GetAvailableRolesForUser(_selectedUserId, IsVesselView, token);
                mappedRoleList = await VMService.DataService.SSSharedAPI.GetMappedRolesForUser(_selectedUserId, token);
                userDetails = await VMService.DataService.SSSharedAPI.GetUserSearchResponseById(_selectedUserId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (userDetails != null)
            {
                UserName = userDetails.UserName;
            }

            if (availableRoleList != null && availableRoleList.Any())
            {
                // Available roles get no primary callback; only mapped roles receive
                // ChangeIsPrimaryAction.
                AvailableRoleRights.AddRange(availableRoleList.Select(x => new MappingDetailsViewModel(x, NavigationContext)).ToList());
            }

            if (mappedRoleList != null && mappedRoleList.Any())
            {
                MappedRoleRights.AddRange(mappedRoleList.Select(x => new MappingDetailsViewModel(x, NavigationContext, ChangeIsPrimaryAction)).ToList());
                // Each loaded role also re-evaluates the commands on any property change, for
                // example a primary toggle, so Save can light up once an edit marks it dirty.
                foreach (var role in MappedRoleRights)
                {
                    role.RemoveIsDirty();
                    role.PropertyChanged += MappedRolePropertyChanged;
                }
            }

            RaiseCommandChanges();
        }

        private void ChangeIsPrimaryAction(MappingDetails mappingDetails)
        {
            // Keeps one primary role: with A primary, setting B primary sets A and every other
            // role to false. Clearing a role's primary flag does nothing here.
            if (mappingDetails != null && mappingDetails.IsPrimary)
            {
                foreach (var role in MappedRoleRights)
                {
                    if (mappingDetails.Identifier != role.Identifier)
                    {
                        role.IsPrimary = false;
                    }
                }
            }
        }

        private void MappedRolePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            AvailableRoleRights = new MappingCollectionViewModel(NavigationContext);
            MappedRoleRights = new MappingCollectionViewModel(NavigationContext);
            // A transfer raised by one side is handled by UnMapSelectedItems on the other, so each
            // add or remove stays in step across both lists.
            AvailableRoleRights.TransferMapping += MappedRoleRights.UnMapSelectedItems;
            MappedRoleRights.TransferMapping += AvailableRoleRights.UnMapSelectedItems;
            // Selection changes on either list re-evaluate the enabled state of all three
            // commands.
            AvailableRoleRights.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedRoleRights.OnSelectedItemsChanged += RaiseCommandChanges;
        }


        public override void RaiseCommandChanges()
        {
            // Reading these properties also creates any command that has not been built yet.
            AddRoleAccessCommand.RaiseCanExecuteChanged();
            RemoveRoleAccessCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> param)
            {
                // The dictionary must contain SelectedId, LoginId and Action keys, and the first
                // two need non-null values; otherwise the indexer or ToString throws. Action may
                // be missing its delegate, leaving the callback null.
                _selectedUserId = param["SelectedId"].ToString();
                _loginId = param["LoginId"].ToString();
                _refreshParentAfterSave = param["Action"] as Action;
                if (!String.IsNullOrWhiteSpace(_selectedUserId))
                {
                    // Starts the load without awaiting it, so the statements below run as soon as
                    // the first service call yields. A blank user id skips loading entirely.
                    _ = GetRolesDetils();
                }
                if (MappedRoleRights != null)
                {
                    MappedRoleRights.LoginId = _loginId;
                }
                base.Refresh(parameter);
            }
        }

        public override void Cleanup()
        {
            if (AvailableRoleRights != null)
            {
                AvailableRoleRights.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableRoleRights.Cleanup();
            }

            if (MappedRoleRights != null)
            {
                MappedRoleRights.OnSelectedItemsChanged -= RaiseCommandChanges;
                // ToList copies the roles before detaching the handler added in GetRolesDetils
                // from each one.
                MappedRoleRights.ToList().ForEach(x => x.PropertyChanged -= MappedRolePropertyChanged);
                MappedRoleRights.Cleanup();
            }

            // Nulling the command fields lets the lazy properties rebuild them if the view model
            // is used again.
            AvailableRoleRights = null;
            MappedRoleRights = null;
            _saveCommand = null;
            _addRoleAccessCommand = null;
            _removeRoleAccessCommand = null;
            _refreshParentAfterSave = null;
            base.Cleanup();
        }
    }
}
