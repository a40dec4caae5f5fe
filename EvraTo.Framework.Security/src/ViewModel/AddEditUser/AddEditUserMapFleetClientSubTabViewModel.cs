/*
 * Manages the client-fleet part of a user's fleet mapping as two linked lists: fleets available to
 * assign and fleets mapped to the user. InitialiseData creates both lists and routes each list's
 * TransferMapping event to the other list's UnMapSelectedItems. It also hooks selection and
 * collection changes so that command enablement is re-evaluated. The runtime constructor seeds the
 * mapped list from the shared user entity's ClientFleet and keeps a second copy as a snapshot of
 * the original mapping. The add and delete commands move selected fleets between the lists, and
 * SetSave compares the mapped list with the snapshot to write back ClientFleet, marking removed
 * originals as deleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetClientSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// To track event for command changed event
        /// </summary>
        public Action _raise;
        /// <summary>
        /// Empty string when no id is supplied; it is handed to the available-fleet list in
        /// InitialiseData.
        /// </summary>
        private string _userId;
        /// <summary>
        /// Snapshot of the fleets mapped when the tab opened, built from view model instances
        /// separate from the displayed mapped list, so removing items from MappedFleetList leaves
        /// it intact; SetSave uses it to detect removals.
        /// </summary>
        private AddEditUserMapFleetCollectionViewModel _alreadyMappedClientFleets;

        private AddEditUserMapFleetCollectionViewModel _availableFleetList;

        public AddEditUserMapFleetCollectionViewModel AvailableFleetList
        {
            get { return _availableFleetList; }
            set { Set(() => this.AvailableFleetList, ref _availableFleetList, value); }
        }

        private AddEditUserMapFleetCollectionViewModel _mappedFleetList;

        public AddEditUserMapFleetCollectionViewModel MappedFleetList
        {
            get { return _mappedFleetList; }
            set { Set(() => this.MappedFleetList, ref _mappedFleetList, value); }
        }

        /// <summary>
        /// Shared user detail model whose Entity supplies the starting client fleets and receives
        /// the result of SetSave.
        /// </summary>
        private UserDetailMainViewModel _sharedObject;

        public UserDetailMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => this.SharedObject, ref _sharedObject, value); }
        }

        #region Commands

        private RelayCommand<IEnumerable> _addClientFleetCommand;

        public RelayCommand<IEnumerable> AddClientFleetCommand
        {
            get
            {
                // Commands are created lazily on first get, and RaiseCommandChanges relies on the
                // backing fields staying null until then.
                return _addClientFleetCommand ?? (_addClientFleetCommand =
                    new RelayCommand<IEnumerable>(AddClientFleet, CanAddClientFleet));
            }
        }

        private RelayCommand<IEnumerable> _deleteClientFleetCommand;

        public RelayCommand<IEnumerable> DeleteClientFleetCommand
        {
            get
            {
                return _deleteClientFleetCommand ?? (_deleteClientFleetCommand =
                    new RelayCommand<IEnumerable>(DeleteClientFleet, CanDeleteClientFleet));
            }
        }

        private RelayCommand _availableVesselViewCommand;

        public RelayCommand AvailableVesselViewCommand
        {
            get
            {
                return _availableVesselViewCommand ?? (_availableVesselViewCommand = new RelayCommand(AvailableVesselView, CanAvailableVesselView));
            }
        }

        private RelayCommand _mappedVesselViewCommand;

        public RelayCommand MappedVesselViewCommand
        {
            get
            {
                return _mappedVesselViewCommand ?? (_mappedVesselViewCommand = new RelayCommand(MappedVesselView, CanMappedVesselView));
            }
        }



        #endregion Commands

        #region Constructor

        /// <summary>
        /// Design time constructor
        /// </summary>
        public AddEditUserMapFleetClientSubTabViewModel()
            : base(NavigationContext.DesignContext(), "CLIENT")
        {
            // Sample lists are filled only in the designer; both use the ClientFleet type and show
            // the same two entries.
            if (this.IsInDesignMode)
            {
                var nc = NavigationContext.DesignContext();
                this.AvailableFleetList =
                    new AddEditUserMapFleetCollectionViewModel(nc, FleetType.ClientFleet);
                this.AvailableFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail
                {
                    FleetName = "NORTHWIND MARITIME CO",
                    OfficeName = "NORTHWIND MARITIME CO",
                    IsActive = true
                }, nc));

                this.AvailableFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail
                {
                    FleetName = "BLUEWATER CARRIERS INC",
                    OfficeName = "BLUEWATER CARRIERS INC",
                    IsActive = true
                }, nc));

                this.MappedFleetList = new AddEditUserMapFleetCollectionViewModel(nc, FleetType.ClientFleet);
                this.MappedFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail
                {
                    FleetName = "NORTHWIND MARITIME CO",
                    OfficeName = "NORTHWIND MARITIME CO",
                    IsActive = true
                }, nc));

                this.MappedFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail
                {
                    FleetName = "BLUEWATER CARRIERS INC",
                    OfficeName = "BLUEWATER CARRIERS INC",
                    IsActive = true
                }, nc));
            }
        }

        public AddEditUserMapFleetClientSubTabViewModel(
            INavigationContext navigationContext,
            UserDetailMainViewModel sharedObject,
            string userId)
            : base(navigationContext, "CLIENT", true)
        {
            this.SharedObject = sharedObject;

            // A null id is turned into an empty string before InitialiseData passes it on.
            this._userId = !string.IsNullOrEmpty(userId) ? userId : string.Empty;

            // Must run before the seeding below, which adds to MappedFleetList and
            // _alreadyMappedClientFleets, both created here.
            this.InitialiseData();

            // Seeding happens only for an existing user, meaning one whose shared object carries a
            // non-empty UserId.
            if (this.SharedObject != null && !string.IsNullOrEmpty(this.SharedObject.UserId)
                && this.MappedFleetList != null)
            {
                MappedFleetList.AddRange(this.SharedObject.Entity.ClientFleet.Select(x => new UserFleetDetailViewModel(x, this.NavigationContext)));
                this._alreadyMappedClientFleets.AddRange(this.SharedObject.Entity.ClientFleet.Select(x => new UserFleetDetailViewModel(x, this.NavigationContext)));

                // Only the displayed entries are flagged; SetSave treats flagged items as original
                // mappings and unflagged ones as new additions.
                foreach (var item in MappedFleetList)
                {
                    item.IsAlreadyMapped = true;
                }
            }


        }

        #endregion

        #region Delegate

        /// <summary>
        /// To check if selected mapped fleets can be moved back to the available list
        /// </summary>
        /// <param name="selectedFleets"></param>
        private bool CanDeleteClientFleet(IEnumerable selectedFleets)
        {
            // The selectedFleets argument is not consulted; the command is enabled when the mapped
            // list exists, is not busy and has at least one UserFleetDetailViewModel selected.
            return this.MappedFleetList != null
                && !this.MappedFleetList.IsBusy
                && this.MappedFleetList.SelectedItems != null
                && this.MappedFleetList.SelectedItems.OfType<UserFleetDetailViewModel>().Any();
        }

        /// <summary>
        /// To move selected fleets to the available list
        /// </summary>
        /// <param name="selectedFleets"></param>
        private void DeleteClientFleet(IEnumerable selectedFleets)
        {
            // Deleting a mapping means mapping the selection into the available list; the
            // TransferMapping wiring from InitialiseData links that list to the mapped list's
            // UnMapSelectedItems.
            if (this.AvailableFleetList != null)
            {
                this.AvailableFleetList.MapSelectedItems(selectedFleets);
            }
        }

        /// <summary>
        /// To check if selected available fleets can be moved to the mapped list
        /// </summary>
        /// <param name="selectedFleets"></param>
        private bool CanAddClientFleet(IEnumerable selectedFleets)
        {
            // Mirrors CanDeleteClientFleet for the available list: the argument is ignored, and
            // enablement depends on that list's own selection and busy state.
            return this.AvailableFleetList != null
                && !this.AvailableFleetList.IsBusy
                && this.AvailableFleetList.SelectedItems != null
                && this.AvailableFleetList.SelectedItems.OfType<UserFleetDetailViewModel>().Any();
        }

        /// <summary>
        /// To move selected fleets to the mapped list
        /// </summary>
        /// <param name="selectedFleets"></param>
        private void AddClientFleet(IEnumerable selectedFleets)
        {
            // The mapped list receives the selection; its TransferMapping event is wired to the
            // available list's UnMapSelectedItems.
            if (this.MappedFleetList != null)
            {
                this.MappedFleetList.MapSelectedItems(selectedFleets);
            }
        }

        #endregion Delegate

        /// <summary>
        /// To Intialize View
        /// </summary>
        public void InitialiseData()
        {
            // Only the available list gets the fleet type and user id; the mapped list and the
            // snapshot are created with the navigation context alone.
            this.AvailableFleetList = new AddEditUserMapFleetCollectionViewModel(this.NavigationContext, FleetType.ClientFleet, this._userId);
            this.AvailableFleetList.CollectionChanged += AvailableFleetList_CollectionChanged;

            this.MappedFleetList = new AddEditUserMapFleetCollectionViewModel(this.NavigationContext);
            this.MappedFleetList.CollectionChanged += MappedFleetList_CollectionChanged;

            // Each list's TransferMapping is routed to the other list's UnMapSelectedItems,
            // linking the pair in both directions.
            this.AvailableFleetList.TransferMapping += this.MappedFleetList.UnMapSelectedItems;
            this.MappedFleetList.TransferMapping += this.AvailableFleetList.UnMapSelectedItems;

            // A selection change in either list re-evaluates all four commands, since their
            // CanExecute checks read SelectedItems.
            this.AvailableFleetList.OnSelectedItemsChanged += this.RaiseCommandChanges;
            this.MappedFleetList.OnSelectedItemsChanged += this.RaiseCommandChanges;
            this._alreadyMappedClientFleets = new AddEditUserMapFleetCollectionViewModel(this.NavigationContext);
        }

        /// <summary>
        ///  Notify to raise command change available event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void AvailableFleetList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            // _raise is a public hook assigned from outside; when it is unset, collection changes
            // notify nobody here.
            if (this._raise != null)
            {
                this._raise();
            }
        }

        /// <summary>
        /// Notify to raise command change mapped event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void MappedFleetList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            // Same as the available-list handler: content changes in the mapped list are forwarded
            // to _raise when it is set.
            if (this._raise != null)
            {
                this._raise();
            }
        }

        /// <summary>
        /// To set mapped fleets
        /// </summary>
        public void SetSave()
        {
            // Nothing is written back when the mapped list was never created or has been cleaned
            // up.
            if (MappedFleetList != null)
            {
                // Splits the current mapped list into surviving original mappings and newly added
                // fleets, using the IsAlreadyMapped flag set in the constructor.
                var data = this.MappedFleetList.Where(x => x.IsAlreadyMapped).ToList();
                var newData = this.MappedFleetList.Where(x => !x.IsAlreadyMapped).ToList();

                // Each snapshot fleet is marked deleted when no surviving original shares its
                // FleetIdentifier. Example: with originals A and B, the user removes B and adds C;
                // data is [A] and newData is [C], so A gets IsDeleted false and B gets true.
                foreach (var fleet in this._alreadyMappedClientFleets)
                {
                    fleet.IsDeleted = data.FirstOrDefault(x => x.FleetIdentifier == fleet.FleetIdentifier) == null;
                }

                // The result keeps every original, deleted ones included, followed by the new
                // additions; for the example above it is A, B (deleted), C.
                var sqlData = new List<UserFleetDetail>();
                sqlData.AddRange(this._alreadyMappedClientFleets.Select(x => x.Entity));
                sqlData.AddRange(newData.Select(x => x.Entity));

                // The assembled list replaces the shared entity's ClientFleet only when both
                // SharedObject and its Entity exist.
                if (this.SharedObject != null && this.SharedObject.Entity != null)
                {
                    this.SharedObject.Entity.ClientFleet = sqlData;
                }
            }
        }

        #region View Command

        private bool CanAvailableVesselView()
        {
            // Enabled only when exactly one available fleet is selected, so that single item
            // supplies all the navigation arguments.
            return this.AvailableFleetList != null && this.AvailableFleetList.SelectedItems != null && this.AvailableFleetList.SelectedItems.Count == 1;
        }

        private void AvailableVesselView()
        {
            // Each value comes from the one selected item; FirstOrDefault just unwraps it.
            var fleetIdentifier = AvailableFleetList.SelectedItems.Select(x => x.FleetIdentifier).FirstOrDefault();
            var fleetName = AvailableFleetList.SelectedItems.Select(x => x.FleetName).FirstOrDefault();
            var officeName = AvailableFleetList.SelectedItems.Select(x => x.OfficeName).FirstOrDefault();
            var isFleetActive = AvailableFleetList.SelectedItems.Select(x => x.IsActive).FirstOrDefault();

            this.VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetClientVesselView(
                this.NavigationContext,
                fleetIdentifier,
                fleetName,
                officeName,
                isFleetActive
            );
        }

        private bool CanMappedVesselView()
        {
            // Same single-selection rule as for the available list, applied to the mapped list.
            return this.MappedFleetList != null && this.MappedFleetList.SelectedItems != null && this.MappedFleetList.SelectedItems.Count == 1;
        }

        private void MappedVesselView()
        {
            // Reads the same four values from the single selected mapped fleet and opens the same
            // vessel view as AvailableVesselView.
            var fleetIdentifier = MappedFleetList.SelectedItems.Select(x => x.FleetIdentifier).FirstOrDefault();
            var fleetName = MappedFleetList.SelectedItems.Select(x => x.FleetName).FirstOrDefault();
            var officeName = MappedFleetList.SelectedItems.Select(x => x.OfficeName).FirstOrDefault();
            var isFleetActive = MappedFleetList.SelectedItems.Select(x => x.IsActive).FirstOrDefault();

            this.VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetClientVesselView(
                this.NavigationContext,
                fleetIdentifier,
                fleetName,
                officeName,
                isFleetActive
            );
        }

        #endregion View Command

        /// <summary>
        /// To raise command
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The null checks skip commands not yet created by their lazy getters, instead of
            // building them just to notify.
            if (this._addClientFleetCommand != null)
            {
                this._addClientFleetCommand.RaiseCanExecuteChanged();
            }

            if (this._deleteClientFleetCommand != null)
            {
                this._deleteClientFleetCommand.RaiseCanExecuteChanged();
            }

            if (this._availableVesselViewCommand != null)
            {
                this._availableVesselViewCommand.RaiseCanExecuteChanged();
            }

            if (this._mappedVesselViewCommand != null)
            {
                this._mappedVesselViewCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// To clear if it unload from memory
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the external hook releases whatever the caller attached.
            if (this._raise != null)
            {
                this._raise = null;
            }

            if (this.AvailableFleetList != null)
            {
                // This view model's handlers are removed from each list before that list is
                // cleaned up and released.
                this.AvailableFleetList.OnSelectedItemsChanged -= this.RaiseCommandChanges;
                this.AvailableFleetList.CollectionChanged -= AvailableFleetList_CollectionChanged;
                this.AvailableFleetList.Cleanup();
                this.AvailableFleetList = null;
            }
            if (this.MappedFleetList != null)
            {
                this.MappedFleetList.OnSelectedItemsChanged -= this.RaiseCommandChanges;
                this.MappedFleetList.CollectionChanged -= MappedFleetList_CollectionChanged;
                this.MappedFleetList.Cleanup();
                this.MappedFleetList = null;
            }
            // The shared UserDetailMainViewModel passed to the constructor is cleaned up here as
            // well, not only released.
            if (this.SharedObject != null)
            {
                this.SharedObject.Cleanup();
                this.SharedObject = null;
            }
            if (this._alreadyMappedClientFleets != null)
            {
                this._alreadyMappedClientFleets.Cleanup();
                this._alreadyMappedClientFleets = null;
            }
            // The command fields are reset, so a later get would build fresh commands.
            this._addClientFleetCommand = null;
            this._deleteClientFleetCommand = null;
            this._availableVesselViewCommand = null;
            this._mappedVesselViewCommand = null;
            base.Cleanup();
        }
    }
}
