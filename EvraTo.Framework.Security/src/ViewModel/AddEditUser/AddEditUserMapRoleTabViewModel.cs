/*
 * Tab view model that assigns roles to a user by moving role entries between an available list and
 * a mapped list. The constructor builds the available list and a holder for the user's existing
 * roles, then starts an unawaited load that fetches available roles and builds the mapped list
 * from the shared user entity, linking the two lists' TransferMapping events to each other. The
 * add and remove commands move selected entries between the lists, and their enabled state is
 * refreshed when either list's selection changes. Validate requires a primary mapped role, and
 * once it has run, later mapped-list changes revalidate. SetSave writes the merged role list back
 * to the shared entity.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

#endregion

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapRoleTabViewModel : TabItemViewModel
    {
        #region Event Handler

        /// <summary>
        /// Invoked when either list raises CollectionChanged or the mapped list calls its
        /// validation callback; Cleanup sets it to null so no notification goes out during
        /// teardown.
        /// </summary>
        public System.Action _raise;

        #endregion

        #region Private Variable

        /// <summary>
        /// Separate view models over the roles the user entity held at load time; SetSave compares
        /// them against the mapped list to flag removed roles as deleted.
        /// </summary>
        private AddEditUserMapRoleCollectionViewModel _alreadyMappedRoleRights;
        private UserDetailMainViewModel _sharedObject;
        private AddEditUserMapRoleCollectionViewModel _availableRoleRights;
        private AddEditUserMapRoleCollectionViewModel _mappedRoleRights;
        private RelayCommand<IEnumerable> _addRoleAccessCommand;
        private RelayCommand<IEnumerable> _removeRoleAccessCommand;

        #endregion

        #region Properties

        #region SharedObject

        public UserDetailMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        #endregion
        #region AvailableRoleRights

        public AddEditUserMapRoleCollectionViewModel AvailableRoleRights
        {
            get { return _availableRoleRights; }
            set { Set(() => AvailableRoleRights, ref _availableRoleRights, value); }
        }

        #endregion

        #region MappedRoleRights

        public AddEditUserMapRoleCollectionViewModel MappedRoleRights
        {
            get { return _mappedRoleRights; }
            set { Set(() => MappedRoleRights, ref _mappedRoleRights, value); }
        }

        #endregion

        #region AddRoleAccessCommand

        public RelayCommand<IEnumerable> AddRoleAccessCommand
        {
            // Created lazily on first access and cached; Cleanup clears the field, so a later
            // access would build a new command.
            get { return _addRoleAccessCommand ?? (_addRoleAccessCommand = new RelayCommand<IEnumerable>(AddRoleAccess, CanAddRoleAccess)); }
        }

        #endregion

        #region RemoveRoleAccessCommand

        public RelayCommand<IEnumerable> RemoveRoleAccessCommand
        {
            // Lazily built like the add command, with the mapped list's selection deciding
            // CanExecute.
            get { return _removeRoleAccessCommand ?? (_removeRoleAccessCommand = new RelayCommand<IEnumerable>(RemoveRoleAccess, CanRemoveRoleAccess)); }
        }

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Stays false until Validate first runs, so no error alert appears while the user is still
        /// editing; after that, each mapped-list change revalidates at once.
        /// </summary>
        private bool _isTabAlreadyValidate = false;
        public AddEditUserMapRoleTabViewModel(INavigationContext navigationContext, UserDetailMainViewModel sharedObject)
            : base(navigationContext, "MAP ROLE", true, false)
        {
            SharedObject = sharedObject;

            // Must run before the load below, because the load adds into AvailableRoleRights and
            // _alreadyMappedRoleRights.
            InitialiseData();
            // Not awaited, so the constructor returns before roles arrive; with no shared user id
            // the mapped list starts empty instead of being filled from the entity.
            _ = GetMapRoleList(SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.UserId) ? SharedObject.UserId : string.Empty);
        }

        /// <summary>
        /// Design-time constructor; it fills sample lists only when IsInDesignMode, and otherwise
        /// leaves both lists null.
        /// </summary>
        public AddEditUserMapRoleTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MAP ROLE", false)
        {
            if (IsInDesignMode)
            {
                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                AvailableRoleRights = new AddEditUserMapRoleCollectionViewModel(designContext, null);
                AvailableRoleRights.Add(new UserRoleDetailViewModel(new UserRoleDetail() { Name = "1st Engineer" }, designContext));
                AvailableRoleRights.Add(new UserRoleDetailViewModel(new UserRoleDetail() { Name = "2nd Engineer" }, designContext));
                MappedRoleRights = new AddEditUserMapRoleCollectionViewModel(designContext, null);
                MappedRoleRights.Add(new UserRoleDetailViewModel(new UserRoleDetail() { Name = "1st Engineer" }, designContext));
                MappedRoleRights.Add(new UserRoleDetailViewModel(new UserRoleDetail() { Name = "2nd Engineer" }, designContext));
            }
        }

        #endregion

        #region Overrrides
        public override bool Validate()
        {
            // Valid only if some mapped entry's entity is primary; for example, two mapped roles
            // that are both non-primary give false and show the alert below.
            IsTabValid = MappedRoleRights != null && MappedRoleRights.Any(x => x.Entity.IsPrimary);
            _isTabAlreadyValidate = true;
            if (!IsTabValid)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one primary role is required");
            }
           return IsTabValid;
        }
        #endregion

        #region Private Method

        private async Task GetMapRoleList(string userId)
        {
            List<UserRoleDetail> availableRoleList = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The token lets the request be cancelled; a cancellation is swallowed without any
                // message.
                availableRoleList = await VMService.DataService.SSSharedAPI.GetAvailableRoles(!string.IsNullOrWhiteSpace(userId) ? userId : string.Empty, IsVesselView, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // After a failure availableRoleList stays null, so no available roles are added,
                // but the mapped list is still built below.
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }
            if (availableRoleList != null && availableRoleList.Any())
            {
                if (AvailableRoleRights != null)
                {
                    AvailableRoleRights.AddRange(availableRoleList.Select(x => new UserRoleDetailViewModel(x, NavigationContext)));
                    // Subscribed only when roles were returned, so an empty result leaves the
                    // available list without this handler.
                    AvailableRoleRights.CollectionChanged += AvailableRoleRights_CollectionChanged;
                }
            }

            if (!string.IsNullOrWhiteSpace(userId) && SharedObject != null && SharedObject.Entity != null)
            {
                // The mapped list and _alreadyMappedRoleRights each get their own view models over
                // the same entity roles, so SetSave can tell original roles from newly added ones.
                MappedRoleRights = new AddEditUserMapRoleCollectionViewModel(NavigationContext, ValidateMappedRoleCollection, SharedObject.Entity.Roles);
                _alreadyMappedRoleRights.AddRange(SharedObject.Entity.Roles.Select(x => new UserRoleDetailViewModel(x, NavigationContext)));
            }
            else
            {
                MappedRoleRights = new AddEditUserMapRoleCollectionViewModel(NavigationContext, ValidateMappedRoleCollection);
            }

            // Each list's TransferMapping is routed to the other list's UnMapSelectedItems, tying
            // a move in one list to the other.
            AvailableRoleRights.TransferMapping += MappedRoleRights.UnMapSelectedItems;
            MappedRoleRights.CollectionChanged += MappedRoleRights_CollectionChanged;
            MappedRoleRights.TransferMapping += AvailableRoleRights.UnMapSelectedItems;
            // The available list's selection handler was attached in InitialiseData; this adds the
            // mapped list's.
            MappedRoleRights.OnSelectedItemsChanged += RaiseCommandChanges;
        }
        private void AvailableRoleRights_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            if (_raise != null)
                _raise();
        }

        private void InitialiseData()
        {
            AvailableRoleRights = new AddEditUserMapRoleCollectionViewModel(NavigationContext, null);
            AvailableRoleRights.OnSelectedItemsChanged += RaiseCommandChanges;
            _alreadyMappedRoleRights = new AddEditUserMapRoleCollectionViewModel(NavigationContext, null);
        }

        /// <summary>
        /// Passed to the mapped collection as its callback; it revalidates only after a first
        /// Validate, then notifies _raise.
        /// </summary>
        private void ValidateMappedRoleCollection()
        {
            if (_isTabAlreadyValidate)
                Validate();

            if (_raise != null)
                _raise();
        }

        private void MappedRoleRights_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            if (_raise != null)
                _raise();
            if (_isTabAlreadyValidate)
                Validate();
        }
        /// <summary>
        /// Does nothing unless the tab is valid and has mapped entries. Example: roles A and B
        /// loaded, B removed, C added gives alreadyMapped [A] and newRoleMapped [C]; the loop marks
        /// B deleted and A not, and Roles becomes A, B (deleted), C.
        /// </summary>
        public void SetSave()
        {
            if (MappedRoleRights != null && MappedRoleRights.Any() && IsTabValid)
            {
                var alreadyMapped = MappedRoleRights.Where(x => x.IsAlreadyMapped).ToList();
                var newRoleMapped = MappedRoleRights.Where(x => !x.IsAlreadyMapped).ToList();

                foreach (var role in _alreadyMappedRoleRights)
                {
                    // Matching is by Identifier, so a role counts as kept when any already-mapped
                    // entry in the mapped list has the same identifier.
                    role.IsDeleted = alreadyMapped.FirstOrDefault(x => x.Identifier == role.Identifier) == null;
                }

                var entity = new List<UserRoleDetail>();
                entity.AddRange(_alreadyMappedRoleRights.Select(x => x.Entity));
                entity.AddRange(newRoleMapped.Select(x => x.Entity));
                if (SharedObject != null && SharedObject.Entity != null)
                    SharedObject.Entity.Roles = entity;
            }
        }

        #endregion

        #region AddRoleAccess Command Methods

        /// <summary>
        /// Makes both commands re-query CanExecute, so buttons follow the current selections.
        /// </summary>
        public void RaiseCommandChanges()
        {
            AddRoleAccessCommand.RaiseCanExecuteChanged();
            RemoveRoleAccessCommand.RaiseCanExecuteChanged();
        }

        private bool CanAddRoleAccess(IEnumerable selectedParts)
        {
            // The command parameter is ignored; enabling depends only on the available list not
            // being busy and having at least one selected UserRoleDetailViewModel.
            return AvailableRoleRights != null && !AvailableRoleRights.IsBusy && AvailableRoleRights.SelectedItems != null &&
                   AvailableRoleRights.SelectedItems.OfType<UserRoleDetailViewModel>().Any();
        }

        private void AddRoleAccess(IEnumerable selectedRoles)
        {
            // The selected available roles are mapped into the mapped list.
            if (MappedRoleRights != null)
                MappedRoleRights.MapSelectedItems(selectedRoles);
        }

        #endregion

        #region RemoveRoleAccess Command Methods

        private bool CanRemoveRoleAccess(IEnumerable selectedParts)
        {
            // Mirrors CanAddRoleAccess but reads the mapped list's busy state and selection.
            return MappedRoleRights != null && !MappedRoleRights.IsBusy && MappedRoleRights.SelectedItems != null &&
                   MappedRoleRights.SelectedItems.OfType<UserRoleDetailViewModel>().Any();
        }

        private void RemoveRoleAccess(IEnumerable selectedRoles)
        {
            // Removal is done by mapping the selection into the available list, the reverse of
            // AddRoleAccess.
            if (AvailableRoleRights != null)
                AvailableRoleRights.MapSelectedItems(selectedRoles);
        }

        #endregion

        public override void Cleanup()
        {
            _raise = null;

            // The existing-role holder is cleaned up first; it has no event handlers attached
            // here.
            if (_alreadyMappedRoleRights != null)
            {
                _alreadyMappedRoleRights.Cleanup();
                _alreadyMappedRoleRights = null;
            }
            if (SharedObject != null)
            {
                // The tab also cleans up the shared user view model it was given, so that object
                // should not be used after this call.
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (AvailableRoleRights != null)
            {
                // Handlers are detached before each list is cleaned up and dropped, so the lists
                // hold no references back to this tab.
                AvailableRoleRights.CollectionChanged -= AvailableRoleRights_CollectionChanged;
                AvailableRoleRights.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableRoleRights.Cleanup();
                AvailableRoleRights = null;
            }
            if (MappedRoleRights != null)
            {
                MappedRoleRights.CollectionChanged -= MappedRoleRights_CollectionChanged;
                MappedRoleRights.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedRoleRights.Cleanup();
                MappedRoleRights = null;
            }
            // Clearing the cached commands lets them be garbage collected along with their
            // delegates into this instance.
            _addRoleAccessCommand = null;
            _removeRoleAccessCommand = null;

            base.Cleanup();
        }
    }
}
