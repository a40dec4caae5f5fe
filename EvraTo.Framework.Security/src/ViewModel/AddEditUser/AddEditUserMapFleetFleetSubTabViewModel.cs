/*
 * Lets a user-editing screen move fleets between an available list and a mapped list, then writes
 * the result back to the shared user detail. The available list is loaded as management fleets for
 * the given user id. InitialiseData builds both collections and links them: each list's
 * TransferMapping is handled by the other list's UnMapSelectedItems, selection changes re-evaluate
 * the commands, and content changes invoke the _raise callback. The constructor then fills the
 * mapped list and a separate snapshot from SharedObject.Entity.Fleets, so that SetSave can compare
 * the current mapping against what the user started with. The vessel commands open a vessel view
 * for one selected fleet, and Cleanup detaches handlers and releases the collections.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Linq;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetFleetSubTabViewModel : TabItemViewModel
    {
        #region Members

        /// <summary>
        /// Callback invoked whenever the contents of either fleet list change; it stays null until
        /// a caller assigns it, and Cleanup clears it.
        /// </summary>
        public Action _raise;

        /// <summary>
        /// User id from the constructor, with null turned into an empty string; it is passed to the
        /// available-fleet collection when InitialiseData builds it.
        /// </summary>
        private string _userId;
        /// <summary>
        /// Snapshot of the fleets the user had when the tab was created; its items are separate
        /// view model instances from those in MappedFleetList, and SetSave flags each one as
        /// deleted or kept.
        /// </summary>
        private AddEditUserMapFleetCollectionViewModel _alreadyMappedFleets;

        #endregion

        #region Properties

        public AddEditUserMapFleetCollectionViewModel AvailableFleetList
        {
            get
            {
                return _availableFleetList;
            }
            set
            {
                Set(() => AvailableFleetList, ref _availableFleetList, value);
            }
        }

        public AddEditUserMapFleetCollectionViewModel MappedFleetList
        {
            get
            {
                return _mappedFleetList;
            }
            set
            {
                Set(() => MappedFleetList, ref _mappedFleetList, value);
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

        #endregion

        #region RelayCommand

        private AddEditUserMapFleetCollectionViewModel _availableFleetList;

        private AddEditUserMapFleetCollectionViewModel _mappedFleetList;

        private UserDetailMainViewModel _sharedObject;

        /// <summary>
        /// Add Fleet command to move fleets from available list to mapped fleet list
        /// </summary>
        public RelayCommand<IEnumerable> AddFleetFleetCommand
        {
            get
            {
                // Created on first read, so the backing field stays null until the view binds to
                // it, which is why RaiseCommandChanges checks each field.
                return _addFleetFleetCommand
                    ?? (_addFleetFleetCommand = new RelayCommand<IEnumerable>(AddFleetFleet, CanAddFleetFleet));
            }
        }

        private RelayCommand<IEnumerable> _addFleetFleetCommand;

        /// <summary>
        /// Delete Fleet command to remove fleets from mapped fleet list and move back to available list
        /// </summary>
        public RelayCommand<IEnumerable> DeleteFleetFleetCommand
        {
            get
            {
                return _deleteFleetFleetCommand
                    ?? (_deleteFleetFleetCommand = new RelayCommand<IEnumerable>(DeleteFleetFleet, CanDeleteFleetFleet));
            }
        }

        private RelayCommand<IEnumerable> _deleteFleetFleetCommand;

        public RelayCommand AvailableVesselViewCommand
        {
            get
            {
                return _availableVesselViewCommand
                    ?? (_availableVesselViewCommand = new RelayCommand(AvailableVesselView, CanAvailableVesselView));
            }
        }

        private RelayCommand _availableVesselViewCommand;

        public RelayCommand MappedVesselViewCommand
        {
            get
            {
                return _mappedVesselViewCommand
                    ?? (_mappedVesselViewCommand = new RelayCommand(MappedVesselView, CanMappedVesselView));
            }
        }

        private RelayCommand _mappedVesselViewCommand;

        #endregion

        #region Constructor

        public AddEditUserMapFleetFleetSubTabViewModel(INavigationContext navigationContext, UserDetailMainViewModel sharedObject, string userId)
            : base(navigationContext, "FLEET", true, false)
        {
            SharedObject = sharedObject;
            _userId = !string.IsNullOrEmpty(userId) ? userId : string.Empty;
            // InitialiseData must run before the seeding below because it creates MappedFleetList
            // and _alreadyMappedFleets; without it the AddRange calls would have no target.
            InitialiseData();
            // Seeding happens only for an existing user with a non-empty UserId, and it then
            // expects SharedObject.Entity and its Fleets to be non-null; for a new user both lists
            // start empty.
            if (SharedObject != null && !string.IsNullOrEmpty(SharedObject.UserId) && MappedFleetList != null)
            {
                MappedFleetList.AddRange(SharedObject.Entity.Fleets.Select(x => new UserFleetDetailViewModel(x, NavigationContext)));
                // A second projection builds distinct view model objects for the snapshot, so
                // removing an item from the mapped list leaves the snapshot intact.
                _alreadyMappedFleets.AddRange(SharedObject.Entity.Fleets.Select(x => new UserFleetDetailViewModel(x, NavigationContext)));
                foreach (UserFleetDetailViewModel fleet in MappedFleetList)
                {
                    // Only the mapped-list copies are marked, which lets SetSave tell fleets
                    // loaded with the user apart from ones added in this session.
                    fleet.IsAlreadyMapped = true;
                }
            }
        }

        #endregion

        #region Design Constructor

        /// <summary>
        /// Design-time constructor: sample rows are created only when IsInDesignMode, otherwise the
        /// lists stay null and every command's enable check returns false.
        /// </summary>
        public AddEditUserMapFleetFleetSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "FLEET", false)
        {
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                AvailableFleetList = new AddEditUserMapFleetCollectionViewModel(navigationContext, FleetType.Management, string.Empty);
                AvailableFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail() { FleetName = "HARBOUR SAMPLE MARINE", OfficeName = "HARBOUR SAMPLE MARINE", IsActive = true }, navigationContext));
                AvailableFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail() { FleetName = "DEMO OFFSHORE CARRIERS", OfficeName = "DEMO OFFSHORE CARRIERS", IsActive = true }, navigationContext));
                MappedFleetList = new AddEditUserMapFleetCollectionViewModel(navigationContext, FleetType.Owner, string.Empty);
                MappedFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail() { FleetName = "HARBOUR SAMPLE MARINE", OfficeName = "HARBOUR SAMPLE MARINE", IsActive = true }, navigationContext));
                MappedFleetList.Add(new UserFleetDetailViewModel(new UserFleetDetail() { FleetName = "DEMO OFFSHORE CARRIERS", OfficeName = "DEMO OFFSHORE CARRIERS", IsActive = true }, navigationContext));
            }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Enablement ignores the command parameter and looks only at the mapped list, which must
        /// exist, not be busy and have at least one selected UserFleetDetailViewModel.
        /// </summary>
        private bool CanDeleteFleetFleet(IEnumerable selectedFleets)
        {
            return MappedFleetList != null && !MappedFleetList.IsBusy && MappedFleetList.SelectedItems != null
                && MappedFleetList.SelectedItems.OfType<UserFleetDetailViewModel>().Any();
        }

        /// <summary>
        /// The selected items go to the receiving list, the available one, rather than the list
        /// they came from; that list's TransferMapping event is wired to
        /// MappedFleetList.UnMapSelectedItems.
        /// </summary>
        private void DeleteFleetFleet(IEnumerable selectedFleets)
        {
            if (AvailableFleetList != null)
            {
                AvailableFleetList.MapSelectedItems(selectedFleets);
            }
        }

        private bool CanAddFleetFleet(IEnumerable selectedFleets)
        {
            return AvailableFleetList != null && !AvailableFleetList.IsBusy && AvailableFleetList.SelectedItems != null
                && AvailableFleetList.SelectedItems.OfType<UserFleetDetailViewModel>().Any();
        }

        /// <summary>
        /// Mirror of DeleteFleetFleet: the mapped list receives the items, and its TransferMapping
        /// is wired to AvailableFleetList.UnMapSelectedItems.
        /// </summary>
        private void AddFleetFleet(IEnumerable selectedFleets)
        {
            if (MappedFleetList != null)
            {
                MappedFleetList.MapSelectedItems(selectedFleets);
            }
        }


        #endregion

        #region Public Methods

        public void SetSave()
        {
            if (MappedFleetList != null)
            {
                // Despite the name, these are the originally loaded fleets that are still mapped.
                var newMapFleetDetails = MappedFleetList.Where(x => x.IsAlreadyMapped).ToList();
                var mapFleetsAdded = MappedFleetList.Where(x => !x.IsAlreadyMapped).ToList();

                foreach (var fleet in _alreadyMappedFleets)
                {
                    // A snapshot fleet counts as deleted when no kept item shares its
                    // FleetIdentifier; for example, with snapshot A and B, B removed and C added,
                    // kept is [A], added is [C], B.IsDeleted becomes true and A.IsDeleted false.
                    fleet.IsDeleted = newMapFleetDetails.FirstOrDefault(x => x.FleetIdentifier == fleet.FleetIdentifier) == null;
                }

                var newData = new System.Collections.Generic.List<UserFleetDetail>();
                // Every snapshot fleet is written, kept or deleted, followed by the newly added
                // ones, so the example yields A, B, C.
                newData.AddRange(_alreadyMappedFleets.Select(x => x.Entity));
                newData.AddRange(mapFleetsAdded.Select(x => x.Entity));

                // If SharedObject or its Entity is null the computed list is dropped, though the
                // snapshot's IsDeleted flags have already been set.
                if (SharedObject != null && SharedObject.Entity != null)
                {
                    SharedObject.Entity.Fleets = newData;
                }
            }
        }

        /// <summary>
        /// Builds fresh collections each time it runs; the mapped list and the snapshot start
        /// empty.
        /// </summary>
        public void InitialiseData()
        {
            AvailableFleetList = new AddEditUserMapFleetCollectionViewModel(NavigationContext, FleetType.Management, _userId);
            AvailableFleetList.CollectionChanged += AvailableFleetList_CollectionChanged;

            MappedFleetList = new AddEditUserMapFleetCollectionViewModel(NavigationContext);
            MappedFleetList.CollectionChanged += MappedFleetList_CollectionChanged;


            // A transfer raised by either list is handled by the other list's UnMapSelectedItems.
            AvailableFleetList.TransferMapping += MappedFleetList.UnMapSelectedItems;
            MappedFleetList.TransferMapping += AvailableFleetList.UnMapSelectedItems;
            // Selection changes in either list re-evaluate all four commands through
            // RaiseCommandChanges.
            AvailableFleetList.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedFleetList.OnSelectedItemsChanged += RaiseCommandChanges;
            _alreadyMappedFleets = new AddEditUserMapFleetCollectionViewModel(NavigationContext);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Both collection handlers ignore their arguments and only forward to _raise when it is
        /// set.
        /// </summary>
        private void AvailableFleetList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            if (_raise != null)
            {
                _raise();
            }
        }

        private void MappedFleetList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            if (_raise != null)
            {
                _raise();
            }
        }

        /// <summary>
        /// Enabled only for exactly one selected fleet, so every FirstOrDefault in
        /// AvailableVesselView reads that same item.
        /// </summary>
        private bool CanAvailableVesselView()
        {
            return AvailableFleetList != null && AvailableFleetList.SelectedItems != null && AvailableFleetList.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Sends the single selected fleet's id, name, office and active flag to the vessel view
        /// navigation.
        /// </summary>
        private void AvailableVesselView()
        {
            string selectedFleetId = AvailableFleetList.SelectedItems.Select(x => x.FleetIdentifier).FirstOrDefault();
            string fleetName = AvailableFleetList.SelectedItems.Select(x => x.FleetName).FirstOrDefault();
            string officeName = AvailableFleetList.SelectedItems.Select(x => x.OfficeName).FirstOrDefault();
            bool isActive = AvailableFleetList.SelectedItems.Select(x => x.IsActive).FirstOrDefault();
            VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetFleetVesselView(NavigationContext, selectedFleetId, fleetName, officeName, isActive);
        }

        /// <summary>
        /// Same single-selection rule as CanAvailableVesselView, applied to the mapped list.
        /// </summary>
        private bool CanMappedVesselView()
        {
            return MappedFleetList != null && MappedFleetList.SelectedItems != null && MappedFleetList.SelectedItems.Count == 1;
        }

        private void MappedVesselView()
        {
            string selectedFleetId = MappedFleetList.SelectedItems.Select(x => x.FleetIdentifier).FirstOrDefault();
            string fleetName = MappedFleetList.SelectedItems.Select(x => x.FleetName).FirstOrDefault();
            string officeName = MappedFleetList.SelectedItems.Select(x => x.OfficeName).FirstOrDefault();
            bool isActive = MappedFleetList.SelectedItems.Select(x => x.IsActive).FirstOrDefault();
            VMService.ModuleNavigationService.Security.NavigateAddEditUserMapFleetFleetVesselView(NavigationContext, selectedFleetId, fleetName, officeName, isActive);
        }
        #endregion
        #region RelayCommand-Private Methods

        /// <summary>
        /// Runs on selection changes in either list; commands not yet created are skipped.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addFleetFleetCommand != null)
            {
                _addFleetFleetCommand.RaiseCanExecuteChanged();
            }
            if (_deleteFleetFleetCommand != null)
            {
                _deleteFleetFleetCommand.RaiseCanExecuteChanged();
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

        #endregion

        #region Cleanup

        /// <summary>
        /// Detaches each list's CollectionChanged and OnSelectedItemsChanged handlers before
        /// cleaning it up, and also cleans up the shared UserDetailMainViewModel received in the
        /// constructor, so it should not be used after this tab is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            if (_raise != null)
            {
                _raise = null;
            }
            if (AvailableFleetList != null)
            {
                AvailableFleetList.CollectionChanged -= AvailableFleetList_CollectionChanged;
                AvailableFleetList.OnSelectedItemsChanged -= RaiseCommandChanges;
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
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (_alreadyMappedFleets != null)
            {
                _alreadyMappedFleets.Cleanup();
                _alreadyMappedFleets = null;
            }
            // With the fields null, a later read of a command property would build a new command.
            _addFleetFleetCommand = null;
            _deleteFleetFleetCommand = null;
            _availableVesselViewCommand = null;
            _mappedVesselViewCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
