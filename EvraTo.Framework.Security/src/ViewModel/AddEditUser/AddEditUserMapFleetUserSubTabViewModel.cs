/*
 * Holds the list of fleets mapped to a user in the add/edit user screen, and turns that list into
 * the user entity's fleet data on save. The constructor loads the fleets from the shared user
 * object and subscribes to "RefreshMapFleet" messages. Those messages are sent with a fleet's
 * details from the fleet editor that the add and edit commands open. RefreshMapFleetList merges
 * each message into the list, and SetSave later diffs each changed fleet's vessels and writes the
 * result back to the shared entity. Cleanup must run to remove the message subscription and the
 * collection handler.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetUserSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Callback supplied by the owner, run on every change to FleetList and after each refresh
        /// message updates an existing fleet; Cleanup clears it.
        /// </summary>
        public Action _raise;

        private SpecialisedObservableCollection<UserFleetDetailViewModel> _fleetList;
        private UserDetailMainViewModel _sharedObject;
        private UserFleetDetailViewModel _selectedFleet;

        public SpecialisedObservableCollection<UserFleetDetailViewModel> FleetList
        {
            get
            {
                return _fleetList;
            }
            set
            {
                Set(() => FleetList, ref _fleetList, value);
            }
        }

        public UserDetailMainViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public UserFleetDetailViewModel SelectedFleet
        {
            get
            {
                return _selectedFleet;
            }
            set
            {
                // Set returns true only when the value changed, so the command states are
                // re-queried only on a real selection change.
                if (Set(() => SelectedFleet, ref _selectedFleet, value))
                    RaiseCommandChanges();
            }
        }

        #region AddUserFleetCommand

        private RelayCommand _addUserFleetCommand;
        public RelayCommand AddUserFleetCommand
        {
            get
            {
                return _addUserFleetCommand
                    ?? (_addUserFleetCommand = new RelayCommand(AddUserFleet));
            }
        }

        #endregion

        #region EditUserFleetCommand

        private RelayCommand _editUserFleetCommand;
        public RelayCommand EditUserFleetCommand
        {
            get
            {
                return _editUserFleetCommand
                    ?? (_editUserFleetCommand = new RelayCommand(EditUserFleet, CanEditUserFleet));
            }
        }

        #endregion

        #region DeleteUserFleetCommand

        private RelayCommand _deleteUserFleetCommand;
        public RelayCommand DeleteUserFleetCommand
        {
            get
            {
                return _deleteUserFleetCommand
                    ?? (_deleteUserFleetCommand = new RelayCommand(DeleteUserFleet, CanDeleteUserFleet));
            }
        }

        #endregion

        #region ViewMappedVesselCommand

        private RelayCommand _viewMappedVesselCommand;
        public RelayCommand ViewMappedVesselCommand
        {
            get
            {
                return _viewMappedVesselCommand
                    ?? (_viewMappedVesselCommand = new RelayCommand(ViewMappedVessel, CanViewMappedVessel));
            }
        }

        #endregion

        public AddEditUserMapFleetUserSubTabViewModel(INavigationContext navigationContext, UserDetailMainViewModel sharedObject, string userId)
            : base(navigationContext, "USER", true, false)
        {
            SharedObject = sharedObject;
            FleetList = new SpecialisedObservableCollection<UserFleetDetailViewModel>();
            FleetList.CollectionChanged += FleetList_CollectionChanged;
            // Fleets are only loaded for an existing user, meaning one with a non-empty UserId.
            // Each entry of the entity's UserFleet is wrapped in a view model, and the handler
            // attached just above reacts to this AddRange.
            if (SharedObject != null && !string.IsNullOrEmpty(SharedObject.UserId) && FleetList != null)
                FleetList.AddRange(SharedObject.Entity.UserFleet.Select(x => new UserFleetDetailViewModel(x, NavigationContext, true)));
            // The subscription uses the "RefreshMapFleet" token and this instance as recipient;
            // Cleanup removes it with the same token and handler.
            Messenger.Default.Register<UserFleetDetailViewModel>(this, "RefreshMapFleet", RefreshMapFleetList);
        }

        /// <summary>
        /// Parameterless constructor using a design context; it fills one sample fleet only in
        /// design mode, and it sets no shared object and no message subscription.
        /// </summary>
        public AddEditUserMapFleetUserSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "USER", false)
        {
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                FleetList = new SpecialisedObservableCollection<UserFleetDetailViewModel>()
                {
                    new UserFleetDetailViewModel(new UserFleetDetail()
                    {FleetName = "My Test Fleet", IsActive = true },navigationContext)
                };
            }
        }

        /// <summary>
        /// The commands are created lazily by their getters, so one that has never been read is
        /// null and is skipped.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editUserFleetCommand != null)
                _editUserFleetCommand.RaiseCanExecuteChanged();
            if (_deleteUserFleetCommand != null)
                _deleteUserFleetCommand.RaiseCanExecuteChanged();
            if (_viewMappedVesselCommand != null)
                _viewMappedVesselCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Delete is enabled only for a selected fleet whose FleetIdentifier is blank or
        /// whitespace. Fleets loaded with an identifier cannot be deleted here.
        /// </summary>
        private bool CanDeleteUserFleet()
        {
            if (SelectedFleet != null && string.IsNullOrWhiteSpace(SelectedFleet.FleetIdentifier))
                return true;
            else
                return false;
        }

        private void DeleteUserFleet()
        {
            // Removing from FleetList raises CollectionChanged, which runs the _raise callback.
            FleetList.Remove(SelectedFleet);
        }

        private void FleetList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            RaiseCommandChange();
        }

        private void RaiseCommandChange()
        {
            if (_raise != null)
                _raise();
        }

        /// <summary>
        /// Merges a fleet sent by the editor. A non-blank FleetIdentifier is matched on that
        /// identifier. Otherwise the NewUserFleetId is matched, and with no match there a new view
        /// model is appended. Matched entries get every field copied and are marked dirty so
        /// SetSave includes them.
        /// </summary>
        private void RefreshMapFleetList(UserFleetDetailViewModel myFleetDetails)
        {
            if (FleetList != null && myFleetDetails != null && !string.IsNullOrWhiteSpace(myFleetDetails.FleetIdentifier))
            {
                UserFleetDetailViewModel editFleetList = FleetList.FirstOrDefault(x => x.FleetIdentifier == myFleetDetails.FleetIdentifier);
                // With a non-blank identifier and no matching entry in the list, nothing is added,
                // but the callback is still raised.
                if (editFleetList != null)
                {
                    editFleetList.FleetName = myFleetDetails.FleetName;
                    editFleetList.FleetIdentifier = myFleetDetails.FleetIdentifier;
                    editFleetList.IsActive = myFleetDetails.IsActive;
                    editFleetList.IsAlreadyMapped = myFleetDetails.IsAlreadyMapped;
                    editFleetList.MappedVesselList = myFleetDetails.MappedVesselList;
                    editFleetList.VesselList = myFleetDetails.VesselList;
                    editFleetList.NewUserFleetId = myFleetDetails.NewUserFleetId;
                    editFleetList.AddIsDirty();
                }
                RaiseCommandChange();
            }
            else
            {
                if (FleetList.Any(x => x.NewUserFleetId == myFleetDetails.NewUserFleetId))
                {
                    UserFleetDetailViewModel editFleetList = FleetList.FirstOrDefault(x => x.NewUserFleetId == myFleetDetails.NewUserFleetId);
                    if (editFleetList != null)
                    {
                        editFleetList.FleetName = myFleetDetails.FleetName;
                        editFleetList.FleetIdentifier = myFleetDetails.FleetIdentifier;
                        editFleetList.IsActive = myFleetDetails.IsActive;
                        editFleetList.IsAlreadyMapped = myFleetDetails.IsAlreadyMapped;
                        editFleetList.MappedVesselList = myFleetDetails.MappedVesselList;
                        editFleetList.VesselList = myFleetDetails.VesselList;
                        editFleetList.NewUserFleetId = myFleetDetails.NewUserFleetId;
                        editFleetList.AddIsDirty();
                    }
                    RaiseCommandChange();
                }
                else
                {
                    // The appended fleet is built from copied fields rather than reusing the sent
                    // instance. Adding it fires CollectionChanged, which raises the callback.
                    UserFleetDetailViewModel fleetDetails = new UserFleetDetailViewModel(NavigationContext);
                    fleetDetails.FleetName = myFleetDetails.FleetName;
                    fleetDetails.FleetIdentifier = myFleetDetails.FleetIdentifier;
                    fleetDetails.IsActive = myFleetDetails.IsActive;
                    fleetDetails.IsAlreadyMapped = myFleetDetails.IsAlreadyMapped;
                    fleetDetails.MappedVesselList = myFleetDetails.MappedVesselList;
                    fleetDetails.VesselList = myFleetDetails.VesselList;
                    fleetDetails.NewUserFleetId = myFleetDetails.NewUserFleetId;
                    FleetList.Add(fleetDetails);
                }
            }
        }

        /// <summary>
        /// Builds the fleet payload from dirty fleets only and replaces the entity's UserFleet with
        /// it, so fleets that are not dirty do not appear in the new list.
        /// </summary>
        public void SetSave()
        {
            List<UserFleetDetail> userFleetDetail = new List<UserFleetDetail>();
            foreach (UserFleetDetailViewModel fl in FleetList)
            {
                if (fl.IsDirty)
                {
                    List<FleetVesselDetail> fleetVesselDetails = new List<FleetVesselDetail>();
                    // VesselList is used as the earlier vessel mapping and MappedVesselList as the
                    // current one. Vessels present in both are dropped as unchanged, those only in
                    // VesselList are sent with IsDeleted, and those only in MappedVesselList are
                    // sent as new. Example: VesselList {A, B} and MappedVesselList {B, C} give A
                    // as deleted and C as added.
                    SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel> deletedVessel = new SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel>();
                    if (fl.VesselList != null)
                        deletedVessel.AddRange(fl.VesselList);
                    SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel> newMappedVesselList = new SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel>();
                    newMappedVesselList.AddRange(fl.MappedVesselList);
                    foreach (VesselManagementDetailForUserFleetViewModel item in deletedVessel)
                    {
                        // Vessels are matched by VesselManagementId.
                        VesselManagementDetailForUserFleetViewModel newItem = newMappedVesselList.FirstOrDefault(x => x.VesselManagementId == item.VesselManagementId);
                        if (newItem != null)
                        {
                            newMappedVesselList.Remove(newItem);
                        }
                        else
                        {
                            newMappedVesselList.Where(x => x.VesselManagementId == item.VesselManagementId).Select(y => y.IsDeleted = true);
                            fleetVesselDetails.Add(new FleetVesselDetail()
                            {
                                FleetVesselId = item.FleetVesselId,
                                VesselManagementId = item.VesselManagementId,
                                IsDeleted = true
                            });
                        }
                    }
                    if (newMappedVesselList != null && newMappedVesselList.Any())
                    {
                        foreach (VesselManagementDetailForUserFleetViewModel item in newMappedVesselList)
                            fleetVesselDetails.Add(new FleetVesselDetail()
                            {
                                FleetVesselId = item.FleetVesselId,
                                VesselManagementId = item.VesselManagementId
                            });
                    }
                    userFleetDetail.Add(new UserFleetDetail()
                    {
                        FleetIdentifier = fl.FleetIdentifier,
                        FleetName = fl.FleetName.Trim(),
                        IsActive = fl.IsActive,
                        UserFleetIdentifier = fl.UserFleetIdentifier,
                        FleetVesselDetails = fleetVesselDetails.Any() ? fleetVesselDetails : null
                    });
                }
            }
            if (SharedObject != null && SharedObject.Entity != null)
            {
                // The old list is cleared before the reference is swapped, so any other holder of
                // that list instance also sees it emptied.
                if (SharedObject.Entity.UserFleet != null)
                    SharedObject.Entity.UserFleet.Clear();
                SharedObject.Entity.UserFleet = userFleetDetail;
            }
        }

        private bool CanViewMappedVessel()
        {
            return SelectedFleet != null;
        }

        private void ViewMappedVessel()
        {
            VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetUserVesselView(NavigationContext, SelectedFleet);
        }

        private void AddUserFleet()
        {
            // The temporary id for a new fleet is one above the largest NewUserFleetId in the
            // list, or 1 when the list is empty. Example: ids 0, 2 and 5 give 6.
            int newUserFleetId = FleetList != null && FleetList.Any() ? FleetList.Max(x => x.NewUserFleetId) + 1 : 1;
            string userDisplayName = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DisplayName) ? SharedObject.DisplayName.Trim() : string.Empty;
            List<Lookup> fleetList = new List<Lookup>();
            // Lookups list every current fleet, keyed by FleetIdentifier or, when that is blank,
            // by the NewUserFleetId as text. Unsaved fleets therefore still have a key.
            if (FleetList != null && FleetList.Any())
                foreach (UserFleetDetailViewModel fl in FleetList)
                    fleetList.Add(new Lookup() { Identifier = !string.IsNullOrWhiteSpace(fl.FleetIdentifier) ? fl.FleetIdentifier : fl.NewUserFleetId.ToString(), Description = fl.FleetName });
            // Add mode passes no fleet, false and the new temporary id. The editor's result comes
            // back through the "RefreshMapFleet" message.
            VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetUserFleetNavigationView(NavigationContext, userDisplayName, null, false, newUserFleetId.ToString(), fleetList);
        }

        private bool CanEditUserFleet()
        {
            return SelectedFleet != null;
        }

        private void EditUserFleet()
        {
            string userDisplayName = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DisplayName) ? SharedObject.DisplayName.Trim() : string.Empty;
            List<Lookup> fleetList = new List<Lookup>();
            if (FleetList != null && FleetList.Any())
                foreach (UserFleetDetailViewModel fl in FleetList)
                    fleetList.Add(new Lookup() { Identifier = !string.IsNullOrWhiteSpace(fl.FleetIdentifier) ? fl.FleetIdentifier : fl.NewUserFleetId.ToString(), Description = fl.FleetName });
            // Edit mode passes the selected fleet, true and an empty id, along with the same
            // lookup list built as in AddUserFleet.
            VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetUserFleetNavigationView(NavigationContext, userDisplayName, SelectedFleet, true, string.Empty, fleetList);
        }

        /// <summary>
        /// The subscription and collection handler are removed before the list is released, so
        /// neither a late message nor a late change event reaches this instance.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<UserFleetDetailViewModel>(this, "RefreshMapFleet", RefreshMapFleetList);
            if (_raise != null)
                _raise = null;
            if (FleetList != null)
            {
                FleetList.CollectionChanged -= FleetList_CollectionChanged;
                FleetList.Cleanup();
                FleetList = null;
            }
            if (SharedObject != null)
            {
                // Cleanup is also called on the shared object passed in at construction, not only
                // on this view model's own state.
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (SelectedFleet != null)
            {
                SelectedFleet.Cleanup();
                // Clearing the selection here goes through the setter, so the command states are
                // re-queried once more before the command fields are set to null.
                SelectedFleet = null;
            }
            _addUserFleetCommand = null;
            _editUserFleetCommand = null;
            _deleteUserFleetCommand = null;
            _viewMappedVesselCommand = null;
            base.Cleanup();
        }
    }
}
