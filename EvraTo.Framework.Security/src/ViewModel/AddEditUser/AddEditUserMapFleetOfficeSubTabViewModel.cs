/*
 * Drives the office tab for mapping fleets to a user, keeping two fleet collections: those
 * available to add and those already mapped. InitialiseData builds both collections and wires them
 * so that a TransferMapping raised by either calls UnMapSelectedItems on the other. Selection
 * changes re-evaluate the four commands, and collection changes invoke the optional _raise
 * callback. The add and delete commands hand the current selection to the opposite collection's
 * MapSelectedItems, and the two vessel-view commands navigate to the vessel list of one selected
 * fleet. SetSave merges the mapped list with a snapshot of the fleets the user started with and
 * writes the result to the shared user entity.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.Security;

#endregion

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetOfficeSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Optional callback, set from outside, run on every CollectionChanged of either fleet
        /// list; while it is null nothing is notified.
        /// </summary>
        public Action _raise;

        /// <summary>
        /// User detail whose Entity.OfficeFleet seeds the mapped list and receives the list built
        /// by SetSave.
        /// </summary>
        private UserDetailMainViewModel _sharedObject;

        public UserDetailMainViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        /// <summary>
        /// Never null: a null or empty argument is stored as an empty string, and the value is
        /// passed to the available-fleet collection.
        /// </summary>
        private readonly string _userId;

        /// <summary>
        /// Separate wrappers of the fleets mapped when the tab opened; SetSave compares against it
        /// to flag fleets the user removed.
        /// </summary>
        private AddEditUserMapFleetCollectionViewModel _alreadyMappedOfficeFleets;

        private AddEditUserMapFleetCollectionViewModel _availableFleetList;

        public AddEditUserMapFleetCollectionViewModel AvailableFleetList
        {
            get => _availableFleetList;
            set => Set(() => AvailableFleetList, ref _availableFleetList, value);
        }

        private AddEditUserMapFleetCollectionViewModel _mappedFleetList;

        public AddEditUserMapFleetCollectionViewModel MappedFleetList
        {
            get => _mappedFleetList;
            set => Set(() => MappedFleetList, ref _mappedFleetList, value);
        }

        private RelayCommand<IEnumerable> _addOfficeFleetCommand;

        public RelayCommand<IEnumerable> AddOfficeFleetCommand
        {
            get { return _addOfficeFleetCommand ?? (_addOfficeFleetCommand = new RelayCommand<IEnumerable>(AddOfficeFleet, CanAddOfficeFleet)); }
        }

        private RelayCommand<IEnumerable> _deleteOfficeFleetCommand;

        public RelayCommand<IEnumerable> DeleteOfficeFleetCommand
        {
            get { return _deleteOfficeFleetCommand ?? (_deleteOfficeFleetCommand = new RelayCommand<IEnumerable>(DeleteOfficeFleet, CanDeleteOfficeFleet)); }
        }

        private RelayCommand _availableVesselViewCommand;

        public RelayCommand AvailableVesselViewCommand
        {
            get { return _availableVesselViewCommand ?? (_availableVesselViewCommand = new RelayCommand(AvailableVesselView, CanAvailableVesselView)); }
        }

        private RelayCommand _mappedVesselViewCommand;

        public RelayCommand MappedVesselViewCommand
        {
            get { return _mappedVesselViewCommand ?? (_mappedVesselViewCommand = new RelayCommand(MappedVesselView, CanMappedVesselView)); }
        }

        #region - Constructor -

        public AddEditUserMapFleetOfficeSubTabViewModel(INavigationContext navigationContext, UserDetailMainViewModel sharedObject, string userId) : base(navigationContext, "OFFICE", true, false)
        {
            this.SharedObject = sharedObject;
            this._userId = !string.IsNullOrEmpty(userId) ? userId : string.Empty;

            // The collections must exist before the existing mappings are copied into them below.
            this.InitialiseData();

            // Only an existing user, one with a non-empty UserId, has mappings to load; a new user
            // starts with an empty mapped list and an empty snapshot.
            if (this.SharedObject != null && !String.IsNullOrEmpty(this.SharedObject.UserId) && this.MappedFleetList != null)
            {
                this.MappedFleetList.AddRange(this.SharedObject.Entity.OfficeFleet.Select(x => new UserFleetDetailViewModel(x, base.NavigationContext)));
                // The snapshot gets its own view models built from the same OfficeFleet entries,
                // so moving items in or out of MappedFleetList does not change its membership.
                this._alreadyMappedOfficeFleets.AddRange(this.SharedObject.Entity.OfficeFleet.Select(x => new UserFleetDetailViewModel(x, base.NavigationContext)));

                // Only the mapped list's items are flagged; SetSave uses the flag to tell original
                // fleets from ones added during this session.
                foreach (var fleet in this.MappedFleetList)
                {
                    fleet.IsAlreadyMapped = true;
                }
            }
        }

        #endregion

        #region - Design Constructor -

        /// <summary>
        /// Design-time constructor that shows one sample fleet in each list.
        /// </summary>
        public AddEditUserMapFleetOfficeSubTabViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "OFFICE", false)
        {
            if (IsInDesignMode)
            {
                var navigationContext = Framework.Common.Services.Default.NavigationContext.DesignContext();

                this.AvailableFleetList = new AddEditUserMapFleetCollectionViewModel(navigationContext, FleetType.NoValue, string.Empty);
                this.AvailableFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail() { FleetName = "Accounts Fleet - Glasgow", OfficeName = "Sample Office Glasgow", DepartmentName = "Accounts", IsActive = true, }, navigationContext));

                this.MappedFleetList = new AddEditUserMapFleetCollectionViewModel(navigationContext, FleetType.NoValue, string.Empty);
                this.MappedFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail() { FleetName = "Accounts Fleet - Glasgow", OfficeName = "Sample Office Glasgow", DepartmentName = "Accounts", IsActive = true, }, navigationContext));
            }
        }

        #endregion

        #region - Method -

        /// <summary>
        /// The parameter plays no part in the check; the command is enabled only while
        /// MappedFleetList is not busy and has at least one UserFleetDetailViewModel selected.
        /// </summary>
        private bool CanDeleteOfficeFleet(IEnumerable selectedFleets)
        {
            return MappedFleetList != null && !MappedFleetList.IsBusy && MappedFleetList.SelectedItems != null && MappedFleetList.SelectedItems.OfType<UserFleetDetailViewModel>().Any();
        }

        /// <summary>
        /// Removing a mapping passes the selection to AvailableFleetList.MapSelectedItems, the
        /// reverse direction of AddOfficeFleet.
        /// </summary>
        private void DeleteOfficeFleet(IEnumerable selectedFleets)
        {
            if (AvailableFleetList != null)
            {
                AvailableFleetList.MapSelectedItems(selectedFleets);
            }
        }

        /// <summary>
        /// Same rule as CanDeleteOfficeFleet, applied to the available list's busy state and
        /// selection.
        /// </summary>
        private bool CanAddOfficeFleet(IEnumerable selectedFleets)
        {
            return AvailableFleetList != null &&
                   !AvailableFleetList.IsBusy &&
                   AvailableFleetList.SelectedItems != null &&
                   AvailableFleetList.SelectedItems.OfType<UserFleetDetailViewModel>().Any();
        }

        private void AddOfficeFleet(IEnumerable selectedFleets)
        {
            if (MappedFleetList != null)
            {
                MappedFleetList.MapSelectedItems(selectedFleets);
            }
        }

        /// <summary>
        /// Enabled only for exactly one selected fleet, since the target view shows a single
        /// fleet's vessels; zero or two selected fleets disable it.
        /// </summary>
        private bool CanAvailableVesselView()
        {
            return AvailableFleetList != null && AvailableFleetList.SelectedItems != null && AvailableFleetList.SelectedItems.Count == 1;
        }

        private void AvailableVesselView()
        {
            // With exactly one selected item, each FirstOrDefault returns that fleet's value, and
            // the five values go to the navigation call as separate arguments.
            var selectedFleetId = AvailableFleetList.SelectedItems.Select(x => x.FleetIdentifier).FirstOrDefault();
            var fleetName = AvailableFleetList.SelectedItems.Select(x => x.FleetName).FirstOrDefault();
            var officeName = AvailableFleetList.SelectedItems.Select(x => x.OfficeName).FirstOrDefault();
            var departmentName = AvailableFleetList.SelectedItems.Select(x => x.DepartmentName).FirstOrDefault();
            var isActive = AvailableFleetList.SelectedItems.Select(x => x.IsActive).FirstOrDefault();

            VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetMappedVesselView(this.NavigationContext, selectedFleetId, fleetName, officeName, departmentName, isActive);
        }

        private bool CanMappedVesselView()
        {
            return MappedFleetList != null && MappedFleetList.SelectedItems != null && MappedFleetList.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Same as AvailableVesselView, reading the single selected fleet from the mapped list
        /// instead.
        /// </summary>
        private void MappedVesselView()
        {
            var selectedFleetId = MappedFleetList.SelectedItems.Select(x => x.FleetIdentifier).FirstOrDefault();
            var fleetName = MappedFleetList.SelectedItems.Select(x => x.FleetName).FirstOrDefault();
            var officeName = MappedFleetList.SelectedItems.Select(x => x.OfficeName).FirstOrDefault();
            var departmentName = MappedFleetList.SelectedItems.Select(x => x.DepartmentName).FirstOrDefault();
            var isActive = MappedFleetList.SelectedItems.Select(x => x.IsActive).FirstOrDefault();

            VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetMappedVesselView(this.NavigationContext, selectedFleetId, fleetName, officeName, departmentName, isActive);
        }

        #endregion

        #region - Event Handler Service -

        public void InitialiseData()
        {
            AvailableFleetList = new AddEditUserMapFleetCollectionViewModel(base.NavigationContext, FleetType.NoValue, this._userId);
            AvailableFleetList.CollectionChanged += AvailableFleetList_CollectionChanged;

            MappedFleetList = new AddEditUserMapFleetCollectionViewModel(base.NavigationContext);
            MappedFleetList.CollectionChanged += MappedFleetList_CollectionChanged;

            // Each list's transfer is routed to the other list's UnMapSelectedItems, so both lists
            // must exist before either subscription is made.
            AvailableFleetList.TransferMapping += MappedFleetList.UnMapSelectedItems;
            MappedFleetList.TransferMapping += AvailableFleetList.UnMapSelectedItems;

            // Both lists share one handler because every command's CanExecute reads the selection
            // of one list or the other.
            AvailableFleetList.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedFleetList.OnSelectedItemsChanged += RaiseCommandChanges;

            // The snapshot starts empty; the constructor fills it only for an existing user.
            this._alreadyMappedOfficeFleets = new AddEditUserMapFleetCollectionViewModel(NavigationContext);
        }

        private void AvailableFleetList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {

            if (_raise != null)
            {
                _raise();
            }
        }

        private void MappedFleetList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            if (_raise != null)
            {
                _raise();
            }
        }

        /// <summary>
        /// The null checks skip commands whose properties have not been read yet, since each field
        /// stays null until its property first creates the command.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addOfficeFleetCommand != null)
            {
                _addOfficeFleetCommand.RaiseCanExecuteChanged();
            }

            if (_deleteOfficeFleetCommand != null)
            {
                _deleteOfficeFleetCommand.RaiseCanExecuteChanged();
            }

            if (_availableVesselViewCommand != null)
            {
                _availableVesselViewCommand.RaiseCanExecuteChanged();
            }

            if (_mappedVesselViewCommand != null)
            {
                _mappedVesselViewCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion - Event Handler Service - 

        #region - Save Service -

        /// <summary>
        /// Builds the OfficeFleet list to save. Example: starting with fleets A and B, the user
        /// removes B and adds C, so MappedFleetList holds A (already mapped) and C; the loop sets
        /// IsDeleted false on snapshot A and true on snapshot B, and the saved list is A, B, then
        /// C.
        /// </summary>
        public void SetSave()
        {
            if (MappedFleetList != null)
            {
                var alreadyAddVessels = MappedFleetList.Where(x => x.IsAlreadyMapped).ToList();
                var notReturnedVessels = MappedFleetList.Where(x => !x.IsAlreadyMapped).ToList();

                foreach (var fleet in _alreadyMappedOfficeFleets)
                {
                    // A snapshot fleet counts as deleted when no still-mapped original has the
                    // same FleetIdentifier; the flag is recomputed on every call, so a repeated
                    // save reflects the current lists.
                    fleet.IsDeleted = alreadyAddVessels.FirstOrDefault(x => x.FleetIdentifier == fleet.FleetIdentifier) == null;
                }

                var fullFleetList = new List<UserFleetDetail>();
                // Snapshot entries come first, deleted ones included, followed by fleets newly
                // added in this session; nothing is written when SharedObject or its Entity is
                // null.
                fullFleetList.AddRange(_alreadyMappedOfficeFleets.Select(x => x.Entity));
                fullFleetList.AddRange(notReturnedVessels.Select(x => x.Entity));

                if (SharedObject != null && SharedObject.Entity != null )
                {
                    SharedObject.Entity.OfficeFleet = fullFleetList;
                }
            }
        }

        #endregion - Save Service

        /// <summary>
        /// Teardown order: the callback, the snapshot, the shared user detail, then each list after
        /// its handlers are removed, and finally the cached commands before the base cleanup; the
        /// shared object is cleaned up here as well.
        /// </summary>
        public override void Cleanup()
        {
            if (_raise != null)
            {
                _raise = null;
            }

            if (_alreadyMappedOfficeFleets != null)
            {
                _alreadyMappedOfficeFleets.Cleanup();
                _alreadyMappedOfficeFleets = null;
            }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (AvailableFleetList != null)
            {
                // Handlers are detached before Cleanup so this tab no longer reacts to the list
                // once it is torn down.
                AvailableFleetList.OnSelectedItemsChanged -= RaiseCommandChanges;
                AvailableFleetList.CollectionChanged -= AvailableFleetList_CollectionChanged;
                AvailableFleetList.Cleanup();
                AvailableFleetList = null;
            }

            if (MappedFleetList != null)
            {
                MappedFleetList.CollectionChanged -= MappedFleetList_CollectionChanged;
                MappedFleetList.OnSelectedItemsChanged -= RaiseCommandChanges;
                MappedFleetList.Cleanup();
                MappedFleetList = null;
            }

            this._addOfficeFleetCommand = null;
            this._deleteOfficeFleetCommand = null;
            this._availableVesselViewCommand = null;
            this._mappedVesselViewCommand = null;

            base.Cleanup();
        }
    }
}
