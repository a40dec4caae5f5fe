/*
 * Drives an add/edit screen that binds one fleet to a user and the vessels it holds. RefreshAsync
 * reads the navigation dictionary and picks add or edit mode. In edit mode it loads the fleet, its
 * mapped vessels and its user; in both modes it then loads the available vessels. The two vessel
 * lists move selected items between each other through the add and remove commands, and any change
 * marks the view model dirty. Save validates the user, the fleet detail and the mapped vessels,
 * asks the service whether the fleet may be created, then sends the fleet with its mapped vessel
 * management ids and closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Fleet.UserFleetAddEdit
{
    public class AddEditUserFleetViewModel : BaseNavigationViewModel
    {
        #region Data Members

        /// <summary>
        /// Callback taken from the "Action" key of the navigation dictionary; it is invoked after a
        /// save attempt, whatever the result, so the calling screen can reload.
        /// </summary>
        private Action _refreshParent;

        /// <summary>
        /// Fleet being edited or created; a new one is built in add mode and a fetched one in edit
        /// mode, and its OnChangedCheckValidation event is hooked to OnPropertyChangedChecked.
        /// </summary>
        private FleetDetailViewModel _existingFleetDetail;

        /// <summary>
        /// Mirror of the lookup's selected user id, kept null rather than blank so the UserId
        /// validation rule can reject it.
        /// </summary>
        private string _userId;

        private AvailableUserVesselCollectionViewModel _availableVesselList;

        private UserLookupControlViewModel _userLookupControl;

        private MappedUserVesselCollectionViewModel _mappedVesselList;

        private bool _isEditMode;

        private RelayCommand<IEnumerable> _addMappingVesselCommand;

        private RelayCommand<IEnumerable> _removeMappingVesselCommand;

        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Get or Set ExistingUserFleetDetail
        /// </summary>
        public FleetDetailViewModel ExistingFleetDetail
        {
            get => _existingFleetDetail;
            set => Set(() => ExistingFleetDetail, ref _existingFleetDetail, value);
        }

        /// <summary>
        /// Get or Set UserId property
        /// </summary>
        public string UserId
        {
            get => _userId;
            set
            {
                Set(() => UserId, ref _userId, value);
            }
        }

        /// <summary>
        /// Get or Set AvailableVesselList
        /// </summary>
        public AvailableUserVesselCollectionViewModel AvailableVesselList
        {
            get => _availableVesselList;
            set => Set(() => AvailableVesselList, ref _availableVesselList, value);
        }

        /// <summary>
        /// Get or Set UserLookupControl
        /// </summary>
        public UserLookupControlViewModel UserLookupControl
        {
            get => _userLookupControl;
            set => Set(() => UserLookupControl, ref _userLookupControl, value);
        }

        /// <summary>
        /// Get or Set MappedVesselList
        /// </summary>
        public MappedUserVesselCollectionViewModel MappedVesselList
        {
            get => _mappedVesselList;
            set => Set(() => MappedVesselList, ref _mappedVesselList, value);
        }

        /// <summary>
        /// Get or Set IsEditMode property
        /// </summary>
        public bool IsEditMode
        {
            get => _isEditMode;
            set => Set(() => IsEditMode, ref _isEditMode, value);
        }

        /// <summary>
        /// Get or Set AddMappingVesselCommand property
        /// </summary>
        public RelayCommand<IEnumerable> AddMappingVesselCommand => _addMappingVesselCommand ?? (_addMappingVesselCommand = new RelayCommand<IEnumerable>(AddMappingVessel, CanAddMappingVessel));

        /// <summary>
        /// Get or set RemoveMappingVesselCommand property
        /// </summary>
        public RelayCommand<IEnumerable> RemoveMappingVesselCommand => _removeMappingVesselCommand ?? (_removeMappingVesselCommand = new RelayCommand<IEnumerable>(RemoveMappingVessel, CanRemoveMappingVessel));

        /// <summary>
        /// Get or Set SaveCommand property
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region Constructor

        /// <summary>
        /// Create object for the AddEditUserFleetViewModel 
        /// </summary>
        public AddEditUserFleetViewModel() : base(string.Empty, string.Empty, null)
        {
            // At design time a sample dictionary is pushed through RefreshAsync so the designer
            // has data; the returned task is not awaited.
            if (IsInDesignMode)
            {
                //Task for getting and setting designtime datacontext for view
                var task = RefreshAsync(new Dictionary<string, object>
                {
                    { "SelectedId", "GLASS0002" },
                    { "Action", null }
                });
            }

            //validation rules
            AddValidationRules();
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// Registers a rule under the UserId property name that returns an error message while no
        /// user is chosen, and null once one is.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => UserId), () =>
            {
                return string.IsNullOrWhiteSpace(UserId) ? "Select valid user." : null;
            });
        }

        /// <summary>
        /// The command parameter is ignored; enablement depends only on the available list being
        /// idle and having at least one selected vessel item.
        /// </summary>
        private bool CanAddMappingVessel(IEnumerable parameter)
        {
            return AvailableVesselList != null && !AvailableVesselList.IsBusy && AvailableVesselList.SelectedItems != null && AvailableVesselList.SelectedItems.OfType<ScrollableVesselDetailsViewModel>().Any();
        }

        /// <summary>
        /// Moves the passed vessels into the mapped list and marks the screen dirty so Save becomes
        /// possible.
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
        /// Mirror of CanAddMappingVessel for the mapped list: idle, with at least one selected
        /// vessel item; the parameter is not read.
        /// </summary>
        private bool CanRemoveMappingVessel(IEnumerable selectedVessels)
        {
            return MappedVesselList != null && !MappedVesselList.IsBusy && MappedVesselList.SelectedItems != null && MappedVesselList.SelectedItems.OfType<ScrollableVesselDetailsViewModel>().Any();
        }

        /// <summary>
        /// Moving vessels back means handing them to the available list's MapItems, the reverse of
        /// AddMappingVessel.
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
        /// Save is enabled when this view model or any of its three child view models reports
        /// unsaved changes.
        /// </summary>
        private bool CanSave()
        {

            return IsDirty || ExistingFleetDetail?.IsDirty == true || AvailableVesselList?.IsDirty == true || MappedVesselList?.IsDirty == true;
        }

        /// <summary>
        /// Validate runs first, so alerts for a missing user, fleet or mapped vessel appear before
        /// any service call; SaveFleet then runs without being awaited.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {

#pragma warning disable VSTHRD110
                SaveFleet();
#pragma warning restore VSTHRD110
            }
        }

        /// <summary>
        /// Wraps the server-side create check in a busy mark; the boolean it returns is discarded
        /// here.
        /// </summary>
        private async Task OnChangedDetails()
        {
            AddIsBusy();

            await CheckCanCreateUserFleet();

            RemoveIsBusy();
        }
        /// <summary>
        /// Calls the service only once data is loaded, a fleet exists with a non-empty name, and
        /// the lookup holds an entity with a non-empty UserId; otherwise, or when the call is
        /// cancelled, the result is false.
        /// </summary>
        private async Task<bool> CheckCanCreateUserFleet()
        {
            bool canSaveFleet = false;
            if (IsDataLoaded && ExistingFleetDetail != null && !(UserLookupControl?.SelectedItem == null || UserLookupControl?.SelectedItem?.Entity == null || string.IsNullOrEmpty(UserLookupControl?.SelectedItem?.Entity?.UserId)) && ExistingFleetDetail != null && !string.IsNullOrEmpty(ExistingFleetDetail?.FleetName))
            {
                CancellationToken cancelationToken = GetCurrentCancellationToken();
                try
                {
                    canSaveFleet = await VMService.DataService.VesselServiceCoreAPI.CheckCanCreateUserFleet(ExistingFleetDetail.Entity, cancelationToken);
                }
                catch (OperationCanceledException) { }
            }

            return canSaveFleet;
        }
        /// <summary>
        /// Save path: server check, request built from the mapped list, service call, user alert,
        /// parent refresh, dirty flags cleared, then close. When the check returns false the method
        /// only drops its busy mark and shows nothing.
        /// </summary>
        private async Task SaveFleet()
        {
            AddIsBusy();
            bool result = false;

            if (await CheckCanCreateUserFleet())
            {

                // A fresh cancellation token replaces the current one before the save request goes
                // out.
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();

                var requestList = new List<string>();

                // Each mapped item contributes its Entity.VesselManagementId, so two mapped
                // vessels yield a two-element id list in the request.
                requestList.AddRange(MappedVesselList.Select(x => x.Entity.VesselManagementId).ToList());

                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.SaveUserFleet(new Framework.Common.Model.VesselSharedService.SaveUserFleetRequest()
                    {
                        FleetDetail = ExistingFleetDetail.Entity,
                        VesselManagementIds = requestList,
                    }, cancelationToken);
                }
                catch (OperationCanceledException) { }

                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Fleet saved successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Fleet saved failed.");
                }

                if (_refreshParent != null)
                {
                    _refreshParent();
                }

                // Dirty state and the busy mark are cleared before CloseAfterSave; CanClose
                // reports false while busy.
                ClearIsDirty();

                RemoveIsBusy();

                CloseAfterSave();
            }
            else
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// On close, the dirty flags of the fleet, both lists and this view model are reset so no
        /// unsaved state lingers.
        /// </summary>
        private void AddEditClientViewModel_Closed(object sender, System.EventArgs e)
        {
            if (ExistingFleetDetail != null)
            {
                ExistingFleetDetail.ClearIsDirty();
            }
            if (AvailableVesselList != null)
            {
                AvailableVesselList.ClearIsDirty();
            }
            if (MappedVesselList != null)
            {
                MappedVesselList.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Invoked by the user lookup when its selection changes, including when RefreshAsync sets
        /// SelectedItem itself. A blank or missing UserId becomes null, and the value is copied
        /// onto the fleet detail.
        /// </summary>
        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (UserLookupControl != null && selectedItem != null)
            {
                UserId = selectedItem?.Entity == null || string.IsNullOrWhiteSpace(selectedItem.Entity.UserId) ? null : selectedItem.Entity.UserId;

                if (ExistingFleetDetail != null)
                {
                    ExistingFleetDetail.UserId = !string.IsNullOrWhiteSpace(UserId) ? UserId : null;
                }

                // Only once IsDataLoaded is set does a selection mark the screen dirty and rerun
                // the server check.
                if (IsDataLoaded)
                {
                    AddIsDirty();

#pragma warning disable VSTHRD110
                    OnChangedDetails();
#pragma warning restore VSTHRD110
                }
            }
            else
            {
                // A cleared selection resets UserId so the validation rule fails again.
                UserId = null;
            }
        }

        /// <summary>
        /// Handles OnRefreshComplete from either vessel list, releasing the busy mark added just
        /// before that list's Refresh call.
        /// </summary>
        private void OnVesselLoaded()
        {
            RemoveIsBusy();
        }
        /// <summary>
        /// Runs when the fleet detail signals a change; the server check is rerun each time, but
        /// dirty marking waits until data is loaded.
        /// </summary>
        private void OnPropertyChangedChecked()
        {
#pragma warning disable VSTHRD110
            OnChangedDetails();
#pragma warning restore VSTHRD110

            if (IsDataLoaded)
            {
                AddIsDirty();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Reevaluates every command so the Save button tracks dirty changes immediately.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Validating Vessel Details
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // vessel list validation
            bool isValidVessel = true;

            // The vessel check only applies when a user lookup exists; a null or empty mapped list
            // fails it and shows its own alert.
            if (UserLookupControl != null && (MappedVesselList == null || MappedVesselList != null && !MappedVesselList.Any()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one vessel should be mapped.");
                isValidVessel = false;
            }
            // The single & operators make base.Validate, the vessel check and the fleet detail
            // validation all run, so every failing part reports at once rather than stopping at
            // the first.
            return base.Validate() & isValidVessel & (ExistingFleetDetail != null && ExistingFleetDetail.Validate());
        }

        /// <summary>
        /// Expects a dictionary with "SelectedId", "SelectedUserId" and "Action"; a null parameter
        /// does nothing. A non-blank id selects edit mode, while an empty or whitespace id selects
        /// add mode with a fresh active fleet of type UserFleet.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var selectedData = parameter as Dictionary<string, object>;

                string id = selectedData["SelectedId"].ToString();
                string selectedUserId = (string)selectedData["SelectedUserId"];
                _refreshParent = (Action)selectedData["Action"];

                if (!string.IsNullOrWhiteSpace(id))
                {
                    Title = "Edit Fleet";
                    Description = "Edit Fleet";
                    IsEditMode = true;
                }
                else
                {
                    Title = "Add Fleet";
                    Description = "Add Fleet";

                    ExistingFleetDetail = new FleetDetailViewModel(new FleetDetail
                    {
                        IsActive = true,
                        FleetType = FleetType.UserFleet
                    }, NavigationContext);

                    ExistingFleetDetail.OnChangedCheckValidation += OnPropertyChangedChecked;
                }

                // This busy mark covers the fleet and user fetches and is released at the end of
                // the method; each list refresh adds its own mark that OnVesselLoaded removes.
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();

                // Edit mode fetches the fleet by id. If the fetch returns null or is cancelled,
                // ExistingFleetDetail stays unset, so neither vessel list is loaded.
                if (!string.IsNullOrWhiteSpace(id))
                {
                    FleetDetail result = null;

                    try
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetFleetDetailById(id, cancelationToken);
                    }
                    catch (OperationCanceledException) { }

                    if (result != null)
                    {
                        // The fleet's user comes from the caller's "SelectedUserId" value, not
                        // from the fetched record.
                        result.UserId = selectedUserId;
                        ExistingFleetDetail = new FleetDetailViewModel(result, NavigationContext);
                        ExistingFleetDetail.OnChangedCheckValidation += OnPropertyChangedChecked;
                        // The mapped list is scoped to this fleet before refreshing so it loads
                        // only the vessels already assigned to it.
                        MappedVesselList.SetFleetId(ExistingFleetDetail.FleetIdentifier);
                        AddIsBusy();
                        MappedVesselList.Refresh();
                        if (!string.IsNullOrWhiteSpace(ExistingFleetDetail?.UserId))
                        {
                            UserDetails result1 = null;
                            try
                            {
                                result1 = await VMService.DataService.SSSharedAPI.GetUserDetailsById(ExistingFleetDetail?.UserId, cancelationToken);
                            }
                            catch (OperationCanceledException) { }

                            if (result1 != null)
                            {
                                // The fetched user is shown by building a lookup item whose Entity
                                // takes the user's Identifier as UserId and DisplayName as
                                // UserName; this assignment triggers
                                // UserLookupControl_SelectedItemChanged.
                                UserLookupControl.SelectedItem = new BaseScrollItem<UserSearchResponse>() { Entity = new UserSearchResponse() { UserId = result1.Identifier, UserName = result1.DisplayName } };
                            }
                            result1 = null;
                        }
                    }
                }
                // In both modes the available list is scoped to the current fleet identifier and
                // refreshed, a new fleet included.
                if (ExistingFleetDetail != null)
                {
                    AvailableVesselList.SetFleetId(ExistingFleetDetail.FleetIdentifier);

                    AddIsBusy();
                    AvailableVesselList.Refresh();
                }

                RemoveIsBusy();

                // Subscribes the close handler; Cleanup removes it.
                Closed += AddEditClientViewModel_Closed;
            }
        }

        /// <summary>
        /// Builds both vessel lists and the user lookup that RefreshAsync later uses without null
        /// checks, so this setup has to have run first.
        /// </summary>
        protected override void Initialise()
        {
            AvailableVesselList = new AvailableUserVesselCollectionViewModel(NavigationContext);
            MappedVesselList = new MappedUserVesselCollectionViewModel(NavigationContext);

            if (AvailableVesselList != null && MappedVesselList != null)
            {
                // Each list's TransferItemsAction is routed to the other list's
                // UnMapselectedItems.
                AvailableVesselList.TransferItemsAction += MappedVesselList.UnMapselectedItems;
                MappedVesselList.TransferItemsAction += AvailableVesselList.UnMapselectedItems;

                // Selection changes in either list reevaluate the add and remove commands.
                MappedVesselList.OnSelectedItemsChange += RaiseCommandChanges;
                AvailableVesselList.OnSelectedItemsChange += RaiseCommandChanges;

                MappedVesselList.OnRefreshComplete += OnVesselLoaded;
                AvailableVesselList.OnRefreshComplete += OnVesselLoaded;
            }


            // The lookup is limited to these six departments when searching users.
            var departments = new List<UserDepartmentViewModel>() { new UserDepartmentViewModel(Departments.Procurement, NavigationContext), 
                                                                    new UserDepartmentViewModel(Departments.Technical, NavigationContext), 
                                                                    new UserDepartmentViewModel(Departments.Hse, NavigationContext), 
                                                                    new UserDepartmentViewModel(Departments.Fleet, NavigationContext), 
                                                                    new UserDepartmentViewModel(Departments.Tms, NavigationContext), 
                                                                    new UserDepartmentViewModel(Departments.Suez, NavigationContext) };

            UserLookupControl = new UserLookupControlViewModel(NavigationContext, departments, null, UserLookupControl_SelectedItemChanged);


        }

        /// <summary>
        /// Only commands already created are raised; reading the properties here would construct
        /// commands nobody has bound yet.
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

        /// <summary>
        /// Indicates whether or not navigation in this view model can occur
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Navigation away is blocked while any load or save still holds a busy mark.
            return !IsBusy;
        }

        /// <summary>
        /// Clear Reference for garbage collector
        /// </summary>
        public override void Cleanup()
        {
            // Each handler is detached before the child is cleaned up and released, so a released
            // child no longer calls back into this view model.
            if (ExistingFleetDetail != null)
            {
                ExistingFleetDetail.OnChangedCheckValidation -= OnPropertyChangedChecked;
                ExistingFleetDetail.Cleanup();
                ExistingFleetDetail = null;
            }

            if (AvailableVesselList != null)
            {
                // The lists are unhooked from each other while both still exist; they are set to
                // null only further down, because each unsubscribe reads the other list.
                AvailableVesselList.TransferItemsAction -= MappedVesselList.UnMapselectedItems;

                AvailableVesselList.OnSelectedItemsChange -= RaiseCommandChanges;

                AvailableVesselList.OnRefreshComplete -= OnVesselLoaded;

                AvailableVesselList.Cleanup();
            }

            if (MappedVesselList != null)
            {
                MappedVesselList.TransferItemsAction -= AvailableVesselList.UnMapselectedItems;

                MappedVesselList.OnSelectedItemsChange -= RaiseCommandChanges;

                MappedVesselList.OnRefreshComplete -= OnVesselLoaded;

                MappedVesselList.Cleanup();
            }

            if (UserLookupControl != null)
            {
                // The lookup is enumerable; each of its items is cleaned up before the lookup
                // itself.
                UserLookupControl.ToList().ForEach(x => x.Cleanup());
                UserLookupControl.Cleanup();
                UserLookupControl = null;
            }

            _refreshParent = null;

            MappedVesselList = null;
            AvailableVesselList = null;

            // Clearing the command fields makes RaiseCommandChanges skip them and lets the getters
            // rebuild them if the view model is used again.
            _saveCommand = null;
            _addMappingVesselCommand = null;
            _removeMappingVesselCommand = null;

            Closed -= AddEditClientViewModel_Closed;

            base.Cleanup();
        }

        #endregion
    }
}
