/*
 * Drives the add/edit fleet screen for a user: the fleet's name and active flag, plus two vessel
 * lists (available and mapped) between which selected vessels are moved. Refresh reads a parameter
 * dictionary from navigation, builds a new fleet detail object and starts loading the lists that
 * Initialise created. The lists' refresh-complete callbacks then reconcile them with the vessels
 * the fleet already holds. Save rebuilds the fleet's mapped vessels from the on-screen mapped
 * list, broadcasts the fleet through the messenger and closes the screen. Command availability is
 * recomputed whenever selections, the mapped collection or fleet properties change.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.UserFleetAddEdit;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetUserFleetNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Properties

        /// <summary>
        /// Set from the "IsEditMode" entry on each Refresh. It decides whether a blank fleet is
        /// built or the passed fleet is copied, and whether the mapped list comes from that fleet
        /// or is loaded.
        /// </summary>
        private bool _isInEditMode;
        /// <summary>
        /// Id given to the fleet on save. It is taken from the "FleetIdentifier" parameter when
        /// that is non-blank, otherwise from the new fleet detail's NewUserFleetId, and is copied
        /// onto FleetDetails.NewUserFleetId in Save.
        /// </summary>
        private int _newUserFleetId;
        /// <summary>
        /// Lookups of existing fleets (Identifier, Description) from the "FleetNameList" parameter,
        /// used by CheckFleetNameAlreadyExist. It is null when the entry is not a
        /// List&lt;Lookup&gt;, and then no duplicate check happens.
        /// </summary>
        private List<Lookup> _fleetNameList;

        #endregion

        #region Public Properties

        #region User Name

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

        #endregion

        #region Fleet Details

        /// <summary>
        /// Replaced with a new instance on each Refresh, so any PropertyChanged subscription
        /// belongs to that instance; Cleanup detaches it.
        /// </summary>
        private UserFleetDetailViewModel _fleetDetails;
        public UserFleetDetailViewModel FleetDetails
        {
            get
            {
                return _fleetDetails;
            }
            set
            {
                Set(() => FleetDetails, ref _fleetDetails, value);
            }
        }

        #endregion

        #region Vessel Lists

        /// <summary>
        /// Vessels that can still be mapped. Its TransferItemsAction feeds
        /// MappedVesselList.UnMapselectedItems, as wired in Initialise.
        /// </summary>
        private AvailableUserVesselCollectionViewModel _availableVesselList;
        public AvailableUserVesselCollectionViewModel AvailableVesselList
        {
            get
            {
                return _availableVesselList;
            }
            set
            {
                Set(() => AvailableVesselList, ref _availableVesselList, value);
            }
        }

        /// <summary>
        /// Vessels mapped to the fleet on screen. Save copies from this list, not from
        /// FleetDetails.MappedVesselList.
        /// </summary>
        private MappedUserVesselCollectionViewModel _mappedVesselList;
        public MappedUserVesselCollectionViewModel MappedVesselList
        {
            get
            {
                return _mappedVesselList;
            }
            set
            {
                Set(() => MappedVesselList, ref _mappedVesselList, value);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created lazily. The field stays null until the property is first read, and
        /// RaiseCommandChanges relies on that.
        /// </summary>
        private RelayCommand<IEnumerable> _addMappingVesselCommand;
        public RelayCommand<IEnumerable> AddMappingVesselCommand
        {
            get
            {
                // The command parameter is the view's selected items. The can-execute check
                // ignores it and reads AvailableVesselList.SelectedItems instead.
                return _addMappingVesselCommand ?? (_addMappingVesselCommand = new RelayCommand<IEnumerable>(AddMappingVessel, CanAddMappingVessel));
            }
        }

        private RelayCommand<IEnumerable> _removeMappingVesselCommand;
        public RelayCommand<IEnumerable> RemoveMappingVesselCommand
        {
            get
            {
                // Mirror of the add command: moves selected mapped vessels back into the available
                // list.
                return _removeMappingVesselCommand ?? (_removeMappingVesselCommand = new RelayCommand<IEnumerable>(RemoveMappingVessel, CanRemoveMappingVessel));
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Enabled only while something on the screen is dirty, as decided by CanSave.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Title and description start as "Add Fleet"; Refresh switches them to "Edit Fleet" in
        /// edit mode.
        /// </summary>
        public AddEditUserMapFleetUserFleetNavigationViewModel()
            : base("Add Fleet", "Add Fleet")
        {
            // Sample data for the designer only. At run time the lists are created in Initialise
            // and filled by Refresh.
            if (IsInDesignMode)
            {
                var designNavigationContext = NavigationContext.DesignContext();

                UserName = "Jane Sample";
                FleetDetails = new UserFleetDetailViewModel(new UserFleetDetail() { FleetName = "My Fleets", IsActive = true }, designNavigationContext);

                AvailableVesselList = new AvailableUserVesselCollectionViewModel(designNavigationContext);
                AvailableVesselList.Add(new ScrollableVesselDetailsViewModel(
                    new VesselManagementDetailForUserFleetViewModel(
                    new DataServices.Shared.Contracts.Common.VesselManagementDetailForUserFleet()
                    {
                        AccountingCompanyId = "3486",
                        VesselName = "SAMPLE VESSEL"
                    }, designNavigationContext)
                    , designNavigationContext));

                MappedVesselList = new MappedUserVesselCollectionViewModel(designNavigationContext);
                MappedVesselList.Add(new ScrollableVesselDetailsViewModel(
                    new VesselManagementDetailForUserFleetViewModel(
                    new DataServices.Shared.Contracts.Common.VesselManagementDetailForUserFleet()
                    {
                        AccountingCompanyId = "3486",
                        VesselName = "SAMPLE VESSEL"
                    }, designNavigationContext)
                    , designNavigationContext));
            }
        }

        #endregion

        #region Refresh and Initialiser

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with the keys "UserName", "FleetDetails",
        /// "IsEditMode", "FleetIdentifier" and "FleetNameList". Each entry read by the indexer must
        /// be present, and "IsEditMode" must hold a bool. A null parameter leaves the screen
        /// unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameterDictionary = parameter as Dictionary<string, object>;

                UserName = parameterDictionary["UserName"].ToString();
                // May be null. In edit mode its values are copied field by field into a new
                // instance instead of the caller's object being used as the screen's fleet.
                var _editFleetDetails = parameterDictionary["FleetDetails"] as UserFleetDetailViewModel;
                _isInEditMode = (bool)parameterDictionary["IsEditMode"];

                if (_isInEditMode)
                {
                    // CheckFleetNameAlreadyExist is passed as the change-validation callback, so
                    // the duplicate-name check runs as the fleet is edited.
                    FleetDetails = new UserFleetDetailViewModel(NavigationContext, isAddMode: false) { OnChangedCheckValidation = CheckFleetNameAlreadyExist };
                    if (_editFleetDetails != null)
                    {
                        FleetDetails.FleetIdentifier = _editFleetDetails.FleetIdentifier;
                        FleetDetails.FleetName = _editFleetDetails.FleetName;
                        FleetDetails.IsActive = _editFleetDetails.IsActive;
                        FleetDetails.MappedVesselList = _editFleetDetails.MappedVesselList;
                        FleetDetails.VesselList = _editFleetDetails.VesselList;
                        FleetDetails.NewUserFleetId = _editFleetDetails.NewUserFleetId;
                        // Runs after all fields are copied, so it sees the copied values rather
                        // than the blank defaults.
                        FleetDetails.SetStartMarkDirty();
                    }
                }
                else
                {
                    // Add mode starts from a blank fleet. PropertyChanged is hooked here at once
                    // because there is no load to wait for.
                    FleetDetails = new UserFleetDetailViewModel(NavigationContext, true) { OnChangedCheckValidation = CheckFleetNameAlreadyExist };
                    FleetDetails.PropertyChanged += FleetDetails_PropertyChanged;
                }
                // The "FleetIdentifier" value must be non-null, since ToString is called on it.
                // When not blank it must parse as an int, or Convert.ToInt32 throws. Example: "12"
                // gives 12, while "" or "  " falls back to FleetDetails.NewUserFleetId.
                _newUserFleetId = (!string.IsNullOrWhiteSpace(parameterDictionary["FleetIdentifier"].ToString())) ? Convert.ToInt32(parameterDictionary["FleetIdentifier"].ToString()) : FleetDetails.NewUserFleetId;

                var FleetNameLists = parameterDictionary["FleetNameList"] as List<Lookup>;
                _fleetNameList = new List<Lookup>();
                _fleetNameList = FleetNameLists;
                
                // Edit mode only. In add mode the mapped list starts empty and only the available
                // list loads.
                if (FleetDetails != null && _isInEditMode)
                {
                    Title = "Edit Fleet";
                    Description = "Edit Fleet";

                    // When the passed fleet already carries mapped vessels, the screen list is
                    // built from them without a load; otherwise the mapped list is fetched by
                    // fleet id.
                    if (MappedVesselList != null
                        && FleetDetails != null
                        && FleetDetails.MappedVesselList != null
                        && FleetDetails.MappedVesselList.Any()
                        )
                    {
                        // Each mapped vessel is wrapped as a new scrollable item whose fields are
                        // copied from the passed entry.
                        MappedVesselList.AddRange(FleetDetails.MappedVesselList.Select(x => new ScrollableVesselDetailsViewModel(new VesselManagementDetailForUserFleetViewModel(NavigationContext, false)
                        {
                            AccountingCompanyId = x.Entity.AccountingCompanyId,
                            PurchasingOfficeId = x.PurchasingOfficeId,
                            PurchasingOfficeName = x.PurchasingOfficeName,
                            TechnicalOfficeId = x.TechnicalOfficeId,
                            TechnicalOfficeName = x.TechnicalOfficeName,
                            VesselId = x.VesselId,
                            VesselManagementId = x.VesselManagementId,
                            VesselName = x.VesselName,
                            FleetVesselId = x.Entity.FleetVesselId
                        }, NavigationContext)));
                        // Marks each rebuilt item's starting state; CanSave checks IsDirty on
                        // these items.
                        MappedVesselList.ToList().ForEach(x => x.Entity.SetStartMarkDirty());

                        // PropertyChanged is hooked only in this branch. The load branch hooks it
                        // in MappedVesselListOnComplete, after the data arrives.
                        FleetDetails.PropertyChanged += FleetDetails_PropertyChanged;
                    }
                    else
                    {
                        // Once this refresh finishes, MappedVesselListOnComplete copies the loaded
                        // vessels into FleetDetails.
                        MappedVesselList.SetFleetId(FleetDetails.FleetIdentifier);
                        MappedVesselList.OnRefreshComplete += MappedVesselListOnComplete;
                        MappedVesselList.Refresh();
                    }
                }

                
                if (AvailableVesselList != null)
                {
                    // Passes an empty string when there is no fleet identifier, as in add mode.
                    AvailableVesselList.SetFleetId((FleetDetails != null && !string.IsNullOrWhiteSpace(FleetDetails.FleetIdentifier)) ? FleetDetails.FleetIdentifier : string.Empty);
                    // After loading, RemoveMappedVesselsOnLoad drops the vessels the fleet already
                    // maps.
                    AvailableVesselList.OnRefreshComplete += RemoveMappedVesselsOnLoad;
                    AvailableVesselList.Refresh();
                }
            }
        }

        /// <summary>
        /// Builds both lists and links them: each list's transfer action hands items to the other's
        /// UnMapselectedItems. Selection changes on either list, plus any change to the mapped
        /// collection, re-evaluate the commands.
        /// </summary>
        protected override void Initialise()
        {
            AvailableVesselList = new AvailableUserVesselCollectionViewModel(NavigationContext);
            MappedVesselList = new MappedUserVesselCollectionViewModel(NavigationContext);
            MappedVesselList.CollectionChanged += MappedVesselList_CollectionChanged;

            if (AvailableVesselList != null && MappedVesselList != null)
            {
                (AvailableVesselList).TransferItemsAction += (MappedVesselList).UnMapselectedItems;
                (MappedVesselList).TransferItemsAction += (AvailableVesselList).UnMapselectedItems;
                (MappedVesselList).OnSelectedItemsChange += this.RaiseCommandChanges;
                (AvailableVesselList).OnSelectedItemsChange += this.RaiseCommandChanges;
            }
        }
        #endregion

        #region Raise Command Changes

        /// <summary>
        /// Raises only for commands whose fields are set, so it does not create commands through
        /// the lazy getters before the view asks for them.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_addMappingVesselCommand != null)
            {
                AddMappingVesselCommand.RaiseCanExecuteChanged();
            }

            if (_removeMappingVesselCommand != null)
            {
                RemoveMappingVesselCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Duplicate-name check, run as the fleet detail's change-validation callback. It matches a
        /// lookup whose Description equals the trimmed name exactly (case-sensitive) and whose
        /// Identifier differs from this fleet's id. Example: with lookups {("5","Alpha")}, renaming
        /// fleet 5 to "Alpha " is not a duplicate, but fleet 7 named "Alpha" is, and an error alert
        /// appears. With no lookups the flag keeps its last value.
        /// </summary>
        private void CheckFleetNameAlreadyExist()
        {
            if(_fleetNameList != null && _fleetNameList.Any() )
            {
                // Uses FleetIdentifier for an existing fleet and NewUserFleetId as a string
                // otherwise, so the fleet's own lookup entry is not counted as a clash.
                var fleetId = !string.IsNullOrWhiteSpace(FleetDetails.FleetIdentifier) ? FleetDetails.FleetIdentifier : FleetDetails.NewUserFleetId.ToString();
                _isFleetExist = FleetDetails != null && !string.IsNullOrWhiteSpace(FleetDetails.FleetName) && _fleetNameList.Any(x => x.Description == FleetDetails.FleetName.Trim() && x.Identifier != fleetId.ToString());
                if (_isFleetExist)
                {
                    _isFleetExist = true;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Fleet Name Already Exist");
                }
            }
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Save is enabled if any of the three is dirty. The mapped list is checked item by
            // item, while the available list reports one flag.
            var availableVesselDirty = AvailableVesselList != null ? (AvailableVesselList).IsDirty : false;
            var fleetDetailDirty = FleetDetails != null ? (FleetDetails).IsDirty : false;
            var mappedVesselDirty = MappedVesselList != null ? MappedVesselList.Any(x => x.IsDirty) : false;

            return availableVesselDirty || fleetDetailDirty || mappedVesselDirty;
        }

        /// <summary>
        /// Set by CheckFleetNameAlreadyExist. While it is true, Save does not save and shows the
        /// duplicate alert instead.
        /// </summary>
        private bool _isFleetExist = false;
        /// <summary>
        /// Saves the fleet details.
        /// </summary>
        private void Save()
        {
            // Both checks must pass. A duplicate name skips the save and reaches the alert below.
            if (FleetDetails.Validate() && !_isFleetExist)
            {
                if (FleetDetails != null)
                {
                    // At least one vessel must be mapped; otherwise an error alert is shown and
                    // nothing is saved.
                    if (MappedVesselList != null && MappedVesselList.Any())
                    {
                        // The trimmed name is written to the entity, matching the trimmed form the
                        // duplicate check compares.
                        FleetDetails.Entity.FleetName = FleetDetails.FleetName.Trim();
                        FleetDetails.Entity.IsActive = FleetDetails.IsActive;
                        FleetDetails.NewUserFleetId = _newUserFleetId;

                        if (FleetDetails != null && FleetDetails.MappedVesselList == null)
                            FleetDetails.MappedVesselList = new SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel>();

                        if (FleetDetails.MappedVesselList != null && FleetDetails.MappedVesselList.Any())
                        {
                            // Existing items are cleaned up before clearing, so the list can be
                            // rebuilt from the screen state.
                            FleetDetails.MappedVesselList.CleanupItems();
                            FleetDetails.MappedVesselList.Clear();
                        }

                        if (FleetDetails != null && FleetDetails.VesselList == null)
                            FleetDetails.VesselList = new SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel>();
                        
                        if (FleetDetails.MappedVesselList != null)
                        {
                            // Replaces the fleet's mapped vessels with new entity copies of the
                            // on-screen mapped list, each flagged as already mapped.
                            FleetDetails.MappedVesselList.AddRange(MappedVesselList.Select(x => new VesselManagementDetailForUserFleetViewModel(new VesselManagementDetailForUserFleet()
                            {
                                AccountingCompanyId = x.Entity.AccountingCompanyId,
                                PurchasingOfficeId = x.Entity.PurchasingOfficeId,
                                PurchasingOfficeName = x.Entity.PurchasingOfficeName,
                                TechnicalOfficeId = x.Entity.TechnicalOfficeId,
                                TechnicalOfficeName = x.Entity.TechnicalOfficeName,
                                VesselId = x.Entity.VesselId,
                                VesselManagementId = x.Entity.VesselManagementId,
                                VesselName = x.Entity.VesselName,
                                FleetVesselId = x.Entity.FleetVesselId
                            }, NavigationContext, isVesselAlreadyMapped: true)));
                        }

                        // Recipients registered for UserFleetDetailViewModel with the token
                        // "RefreshMapFleet" receive the fleet. The screen closes only after the
                        // send.
                        Messenger.Default.Send(FleetDetails, "RefreshMapFleet");
                        CloseAfterSave();
                    }
                    else
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Map atleast on vessel");
                }
            }
            // Reached whether or not the save ran, so the alert appears whenever Save is invoked
            // while the flag is set.
            if(_isFleetExist)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Fleet Name Already Exist");
            }
        }

        /// <summary>
        /// Ignores the command parameter. It needs the available list idle and at least one
        /// selected ScrollableVesselDetailsViewModel.
        /// </summary>
        private bool CanAddMappingVessel(IEnumerable parameter)
        {
            return AvailableVesselList != null &&
                   !AvailableVesselList.IsBusy &&
                   AvailableVesselList.SelectedItems != null &&
                   AvailableVesselList.SelectedItems.OfType<ScrollableVesselDetailsViewModel>().Any();
        }

        /// <summary>
        /// Moves the selected vessels into the mapped list and flags the screen as changed.
        /// </summary>
        private void AddMappingVessel(IEnumerable selectedVessels)
        {
            if (MappedVesselList != null)
            {
                MappedVesselList.MapItems(selectedVessels);
                AddIsDirty();
            }
        }

        /// <summary>
        /// Same rules as CanAddMappingVessel, applied to the mapped list.
        /// </summary>
        private bool CanRemoveMappingVessel(IEnumerable selectedVessels)
        {
            return MappedVesselList != null &&
                   !MappedVesselList.IsBusy &&
                   MappedVesselList.SelectedItems != null &&
                   MappedVesselList.SelectedItems.OfType<ScrollableVesselDetailsViewModel>().Any();
        }

        /// <summary>
        /// Removal is done by mapping the selected vessels into the available list.
        /// </summary>
        private void RemoveMappingVessel(IEnumerable selectedVessels)
        {
            if (AvailableVesselList != null)
            {
                AvailableVesselList.MapItems(selectedVessels);
                AddIsDirty();
            }
        }

        /// <summary>
        /// Runs when the available list finishes loading. It removes each available vessel whose
        /// VesselManagementId is among the fleet's mapped vessels, then restores vessels from the
        /// fleet's vessel list that are no longer mapped. Commands are re-evaluated either way.
        /// </summary>
        private void RemoveMappedVesselsOnLoad()
        {
            if (AvailableVesselList != null && FleetDetails != null && FleetDetails.MappedVesselList != null && FleetDetails.MappedVesselList.Any())
            {
                foreach (var item in FleetDetails.MappedVesselList)
                {
                    var availableItemToRemove = AvailableVesselList.FirstOrDefault(x => x.Entity.VesselManagementId == item.VesselManagementId);
                    if (availableItemToRemove != null)
                    {
                        AvailableVesselList.Remove(availableItemToRemove);
                    }
                }
                AddMappedVesselOnEdit();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Adds back to the available list each vessel in FleetDetails.VesselList whose
        /// VesselManagementId is neither in FleetDetails.MappedVesselList nor already available.
        /// Example: if VesselList holds A, B and C and the mapped vessels hold A, then B and C are
        /// added unless already present. It does nothing unless the on-screen mapped list is
        /// non-empty.
        /// </summary>
        private void AddMappedVesselOnEdit()
        {
            if (
                AvailableVesselList != null &&
                MappedVesselList != null &&
                MappedVesselList.Any() &&
                FleetDetails.VesselList != null &&
                FleetDetails.VesselList.Any()
                )
            {
                foreach (var item in FleetDetails.VesselList)
                {
                    var availableItemForAdd = FleetDetails.MappedVesselList.Any(x => x.VesselManagementId == item.Entity.VesselManagementId) ? null : item;
                    if (availableItemForAdd != null)
                    {
                        var selectedItem = new ScrollableVesselDetailsViewModel(availableItemForAdd, NavigationContext);
                        if (!AvailableVesselList.Any(x => x.Entity.VesselManagementId == selectedItem.Entity.VesselManagementId))
                        {
                            AvailableVesselList.Add(selectedItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the mapped list load finishes in edit mode. It rebuilds
        /// FleetDetails.MappedVesselList (items flagged IsAlreadyMap) and FleetDetails.VesselList
        /// as separate copies of the loaded vessels, then records the start state and hooks
        /// PropertyChanged.
        /// </summary>
        public void MappedVesselListOnComplete()
        {
            if (MappedVesselList != null)
            {
                FleetDetails.MappedVesselList = new SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel>(NavigationContext);
                FleetDetails.MappedVesselList.AddRange(MappedVesselList.Select(x =>
                    {
                        VesselManagementDetailForUserFleetViewModel data = new VesselManagementDetailForUserFleetViewModel(new VesselManagementDetailForUserFleet()
                        {
                            AccountingCompanyId = x.Entity.AccountingCompanyId,
                            PurchasingOfficeId = x.Entity.PurchasingOfficeId,
                            PurchasingOfficeName = x.Entity.PurchasingOfficeName,
                            TechnicalOfficeId = x.Entity.TechnicalOfficeId,
                            TechnicalOfficeName = x.Entity.TechnicalOfficeName,
                            VesselId = x.Entity.VesselId,
                            VesselManagementId = x.Entity.VesselManagementId,
                            VesselName = x.Entity.VesselName,
                            FleetVesselId = x.Entity.FleetVesselId
                        }, NavigationContext, false);
                        data.IsAlreadyMap = true;
                        return data;
                    }
                ));


                FleetDetails.VesselList = new SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel>(NavigationContext);
                FleetDetails.VesselList.AddRange(MappedVesselList.Select(x =>
                    new VesselManagementDetailForUserFleetViewModel(new VesselManagementDetailForUserFleet()
                    {
                        AccountingCompanyId = x.Entity.AccountingCompanyId,
                        PurchasingOfficeId = x.Entity.PurchasingOfficeId,
                        PurchasingOfficeName = x.Entity.PurchasingOfficeName,
                        TechnicalOfficeId = x.Entity.TechnicalOfficeId,
                        TechnicalOfficeName = x.Entity.TechnicalOfficeName,
                        VesselId = x.Entity.VesselId,
                        VesselManagementId = x.Entity.VesselManagementId,
                        VesselName = x.Entity.VesselName,
                        FleetVesselId = x.Entity.FleetVesselId
                    }, NavigationContext)));

                FleetDetails.SetStartMarkDirty();
                FleetDetails.PropertyChanged += FleetDetails_PropertyChanged;
            }
        }

        /// <summary>
        /// Adding or removing mapped vessels changes CanSave and the command states.
        /// </summary>
        private void MappedVesselList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void FleetDetails_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Detaches the handlers this class attached, cleans up and releases the child view models
        /// and the lookup list, and drops the cached commands so they are rebuilt if used again.
        /// </summary>
        public override void Cleanup()
        {
            if (FleetDetails != null)
            {
                FleetDetails.PropertyChanged -= FleetDetails_PropertyChanged;
                FleetDetails.Cleanup();
                FleetDetails = null;
            }

            if (AvailableVesselList != null)
            {
                (AvailableVesselList).OnSelectedItemsChange -= this.RaiseCommandChanges;
                AvailableVesselList.OnRefreshComplete -= RemoveMappedVesselsOnLoad;
                AvailableVesselList.Cleanup();
                AvailableVesselList = null;
            }

            if (MappedVesselList != null)
            {
                (MappedVesselList).OnSelectedItemsChange -= this.RaiseCommandChanges;
                MappedVesselList.CollectionChanged -= MappedVesselList_CollectionChanged;
                MappedVesselList.OnRefreshComplete -= MappedVesselListOnComplete;
                MappedVesselList.Cleanup();
                MappedVesselList = null;
            }

            if (_fleetNameList != null)
            {
                _fleetNameList.Clear();
                _fleetNameList = null;
            }

            _saveCommand = null;
            _addMappingVesselCommand = null;
            _removeMappingVesselCommand = null;

            base.Cleanup();
        }
    }
}
