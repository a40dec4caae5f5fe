/*
 * Shows the detail pane for one selected crew pool: each refresh loads the full pool detail from
 * the crewing data service, rebuilds the vessel and users tabs, and exposes add, edit, save and
 * cancel commands. The navigation context's dirty flag drives the commands: add and edit are
 * enabled only when it is clear, save and cancel only when it is set, and every change of the flag
 * re-queries all four. Save runs a chain of checks over the rows of both tabs, sends one combined
 * CrewPoolDetail and broadcasts an update message on success. Cancel clears the dirty flags and
 * reloads through Refresh. Initialise must run to subscribe to dirty changes, and Cleanup removes
 * that subscription.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration
{
    public class CrewPoolVesselConfigurationStartItemViewModel : DetailViewModel<CrewPoolSummaryViewModel>
    {
        #region Fields

        /// <summary>
        /// The tab view models are rebuilt on every Refresh and stay null when no pool detail has
        /// been loaded, so every use checks them for null.
        /// </summary>
        private CrewPoolVesselConfigurationVesselTabViewModel _vesselTab;
        private CrewPoolVesselConfigurationUsersTabViewModel _usersTab;
        /// <summary>
        /// Summary taken from the Refresh parameter; its CrewPoolId drives the load and its Entity
        /// drives the edit navigation.
        /// </summary>
        private CrewPoolSummaryViewModel _crewPoolDetailSummary;
        private CrewPoolDetailViewModel _crewPoolDetails;
        /// <summary>
        /// Menu and commands are created on first read; RaiseCommandChanges skips any command that
        /// has not been created yet.
        /// </summary>
        private MenuItem _crewPoolVesselConfigMenuActions;
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion Fields

        #region Properties
        public CrewPoolDetailViewModel CrewPoolDetails
        {
            get => _crewPoolDetails;
            set => Set(() => CrewPoolDetails, ref _crewPoolDetails, value);
        }

        public MenuItem CrewPoolVesselConfigMenuActions
        {
            // The menu is built once, so the security permissions are checked only on the first
            // read and not re-evaluated later.
            get { return _crewPoolVesselConfigMenuActions ?? (_crewPoolVesselConfigMenuActions = CreateCrewPoolVesselConfigutarionGroupMenu()); }
        }

        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddCrewPool, CanAdd)); }
        }

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(EditCrewPool, CanEdit)); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }
        #endregion

        #region Constructor

        public CrewPoolVesselConfigurationStartItemViewModel(INavigationContext context) : base(context)
        {
        }

        public CrewPoolVesselConfigurationStartItemViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Initialise();
            }
        }
        #endregion

        #region Methods

        private async Task GetCrewPoolDetails()
        {
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            CrewPoolDetail result = null;

            if (_crewPoolDetailSummary != null)
            {
                try
                {
                    // A cancelled request is swallowed and leaves result null, so CrewPoolDetails
                    // keeps whatever value it had before.
                    result = await VMService.DataService.CrewingDataserviceAPI.GetCrewPoolDetail
                        (_crewPoolDetailSummary.CrewPoolId, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (result != null)
                {
                    // Each successful load wraps the data in a new view model, which replaces the
                    // previous one and raises a property change for bindings.
                    CrewPoolDetails = new CrewPoolDetailViewModel(result, NavigationContext);
                }

                RemoveIsBusy();
            }
        }

        private void TabItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks each created command to re-run its can-execute check, so buttons follow the current
        /// dirty state.
        /// </summary>
        private void RaiseCommandChanges()
        {
            //If a child entity has been updated
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
        }

        private MenuItem CreateCrewPoolVesselConfigutarionGroupMenu()
        {
            var rootMenu = new MenuItem();

            // Each menu entry is added only when its security key grants permission, so the
            // returned root menu may be empty.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "E8F8FAAB-AF0B-4F0E-BB7E-449E324AC21C").Permission)
            {
                var add = new MenuItem(EnumsHelper.GetDescription(CrewPoolVesselConfigurationFuntions.Add), EnumsHelper.GetDescription(CrewPoolVesselConfigurationFuntions.Add), "PlusGeometry", AddCommand)
                {
                    DisplaySize = DisplaySize.Large
                };

                rootMenu.Items.Add(add);
            }


            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "AD9A0061-596D-41C1-9D6E-AC2A27AF92D8").Permission)
            {
                var edit = new MenuItem(EnumsHelper.GetDescription(CrewPoolVesselConfigurationFuntions.Edit), EnumsHelper.GetDescription(CrewPoolVesselConfigurationFuntions.Edit), "EditGeometry", EditCommand)
                {
                    DisplaySize = DisplaySize.Large
                };

                rootMenu.Items.Add(edit);
            }
            

            return rootMenu;
        }

        /// <summary>
        /// Returns false when there is no navigation context; otherwise it returns true only when
        /// nothing is unsaved, which blocks leaving pending edits for the add screen.
        /// </summary>
        private bool CanAdd()
        {
            bool result = false;

            if (NavigationContext != null)
            {
                result = !NavigationContext.IsDirty;
            }

            return result;
        }

        private void AddCrewPool()
        {
            // Passing null opens the detail screen for a new pool rather than an existing one.
            VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddCrewPoolDetail(NavigationContext, null);
        }

        private bool CanEdit()
        {
            bool result = false;

            if (NavigationContext != null)
            {
                result = !NavigationContext.IsDirty;
            }

            return result;
        }

        private void EditCrewPool()
        {
            // Edit does nothing when no summary or entity has been loaded.
            if (_crewPoolDetailSummary != null && _crewPoolDetailSummary.Entity != null)
            {
                VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddCrewPoolDetail(NavigationContext, _crewPoolDetailSummary.Entity);
            }
        }

        /// <summary>
        /// The reverse of CanAdd: saving is only offered while the context holds unsaved changes.
        /// </summary>
        private bool CanSave()
        {
            bool result = false;

            if (NavigationContext != null)
            {
                result = NavigationContext.IsDirty;
            }

            return result;
        }

        /// <summary>
        /// Checks run in a fixed order and each failure stops the save: vessel rows, then per-user
        /// validation, then duplicate users, then more than one manager. Only after all of them
        /// pass is the request sent.
        /// </summary>
        private async void Save()
        {
            bool isUserValid = true;
            var isvalidUserData = true;

            // Vessel checks run only when both tabs exist and at least one of them is not showing
            // planning cell details.
            if (_vesselTab != null && _usersTab != null && (!_vesselTab.IsShowPlanningCellDetails
                || !_usersTab.IsShowPlanningCellDetails))
            {
                // Any vessel row without a coordinator blocks the save, even if every other row is
                // valid.
                if (_vesselTab.UserCrewPoolVessel != null && _vesselTab.UserCrewPoolVessel.Any(x => x.SelectedCrewPoolUser == null))
                {
                    VMService.DialogService.Alert("Please assign a crew coordinator in the vessel tab.");
                    isvalidUserData = false;
                }

                // This result is combined with the coordinator flag set above, so both decide
                // whether saving continues.
                if (_vesselTab.UserCrewPoolVessel != null && _vesselTab.UserCrewPoolVessel.Any())
                    isvalidUserData &= _vesselTab.UserCrewPoolVessel.All(x => x.Validate());
            }

            // A failed vessel check ends the save here; when only row validation failed, no
            // further alert is shown by this method.
            if (isvalidUserData)
            {
                if (_usersTab?.CrewPoolUserList != null)
                {
                    // Validate is called on every row rather than stopping at the first failure,
                    // so every invalid row gets its own validation state.
                    foreach (var validationRule in _usersTab.CrewPoolUserList)
                    {
                        var isValidRecord = validationRule.Validate();
                        isUserValid &= isValidRecord;
                    }
                }

                if (isUserValid)
                {
                    // Rows with a null UserId are ignored; for ids 3, null, 3 the group for 3 has
                    // two rows and the save is rejected.
                    var isUserDuplicateExists = _usersTab?.CrewPoolUserList != null &&
                                                (_usersTab.CrewPoolUserList.Where(x => x.UserId != null)
                                                    .GroupBy(x => x.UserId).Any(y => y.Count() > 1));
                    if (isUserDuplicateExists)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error,
                            "User already exists.");
                    }
                    else
                    {
                        var validManager = true;

                        if (_usersTab?.CrewPoolUserList != null)
                        {
                            //Check if more than one cell manager is being added
                            var count = _usersTab.CrewPoolUserList.Where(x => x.IsPotManager == true).Count();

                            if (count > 1)
                            {
                                validManager = false;
                            }
                        }

                        if (validManager)
                        {
                            // The previous token is released and a fresh one is created, so the
                            // save request gets its own cancellation token.
                            ReleaseCurrentCancelationToken();
                            var token = CreateCurrentCancelationToken();
                            // If the request is skipped or cancelled, this empty response is the
                            // one that decides which alert is shown below.
                            UpdateResponse<CrewPoolDetail> response = new UpdateResponse<CrewPoolDetail>();

                            if (CrewPoolDetails != null && (_vesselTab?.UserCrewPoolVessel != null || _usersTab.CrewPoolUserList != null))
                            {

                                // Header fields come from the loaded CrewPoolDetails and the lists
                                // come from the entities behind each tab row, so the whole pool is
                                // sent in one call.
                                var result = new CrewPoolDetail
                                {
                                    CrewPoolId = CrewPoolDetails.CrewPoolId,
                                    CrewPoolDescription = CrewPoolDetails.CrewPoolDescription,
                                    CrewPoolType = CrewPoolDetails.CrewPoolType,
                                    SiteId = CrewPoolDetails.SiteId,
                                    SiteName = CrewPoolDetails.SiteName,
                                    ManagerName =CrewPoolDetails.ManagerName,
                                    CrewPoolVessels = _vesselTab?.UserCrewPoolVessel != null ? _vesselTab.UserCrewPoolVessel.Select(x => x.Entity).ToList() : null,
                                    CrewPoolUsers = _usersTab.CrewPoolUserList != null ? _usersTab.CrewPoolUserList.Select(x => x.Entity).ToList() : null,
                                    IsCrewPoolActive = CrewPoolDetails.IsCrewPoolActive,
                                    PoolEmailAddress = CrewPoolDetails.PoolEmailAddress,
                                    IsVesselAllocationRestriction =  CrewPoolDetails.IsVesselAllocationRestriction,
                                }
                                ;

                                AddIsBusy();
                                try
                                {
                                    response = await VMService.DataService.CrewingDataserviceAPI.SaveCrewPoolDetail(result, token);
                                }
                                catch (OperationCanceledException)
                                {
                                }
                                RemoveIsBusy();
                            }

                            if (response != null && response.OperationSuccess)
                            {
                                // Clearing the dirty flag makes CanAdd and CanEdit true again and
                                // CanSave and CanCancel false.
                                if (NavigationContext != null && NavigationContext.IsDirty)
                                {
                                    NavigationContext.ClearIsDirty();
                                }

                                VMService.DialogService.AlertOnUI(MessageType.Information,
                                    "Success! Crew cell details has been saved successfully!");

                                // The message carries the updated entity and this context's ID so
                                // that other views can react to the change.
                                Messenger.Default.Send(new EntityChangedMessage<CrewPoolDetail>(CrewPoolDetails.Entity,
                                    ChangeTypes.Update,
                                    NavigationContext.ID));
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning,
                                    "Sorry! Crew cell details has not been saved.");
                            }
                        }
                        else
                        {
                            VMService.DialogService.Alert(
                                "Cannot save these changes!! As a Cell can only have one Cell Manager.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as CanSave: there is only something to cancel while the context is dirty.
        /// </summary>
        private bool CanCancel()
        {
            bool result = false;

            if (NavigationContext != null)
            {
                result = NavigationContext.IsDirty;
            }

            return result;
        }

        /// <summary>
        /// Cancel clears the dirty flag on every vessel and user row and then on the context
        /// itself. It then reloads from the service, which replaces the edited rows with stored
        /// data.
        /// </summary>
        private void Cancel()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                if (_vesselTab != null && _vesselTab.UserCrewPoolVessel != null && _vesselTab.UserCrewPoolVessel.Any())
                {
                    // The ForEach runs over a copied list rather than the tab's own collection.
                    var vesselList = _vesselTab.UserCrewPoolVessel.ToList();
                    vesselList.ForEach(x => x.ClearIsDirty());
                }

                if (_vesselTab != null && _vesselTab.VesselList != null && _vesselTab.VesselList.Any())
                {
                    var vesselList = _vesselTab.VesselList.ToList();
                    vesselList.ForEach(x => x.ClearIsDirty());
                }

                if (_usersTab != null && _usersTab.CrewPoolUserList != null && _usersTab.CrewPoolUserList.Any())
                {
                    var xxUserList = _usersTab.CrewPoolUserList.ToList();
                    xxUserList.ForEach(x => x.ClearIsDirty());
                }

                NavigationContext.ClearIsDirty();
                // Reuses the last navigation parameter, so the same pool is fetched again and its
                // tabs are rebuilt.
                Refresh(Parameter);
            }
        }

        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Removes each tab from Items, cleans it up and nulls its field, so Refresh can add fresh
        /// tabs without leaving old ones behind; it does nothing for a tab that is already null.
        /// </summary>
        private void CleanupTabs()
        {
            //Remove the tab items and cleanup
            if (_usersTab != null && Items != null)
            {
                Items.Remove(_usersTab);
            }

            if (_usersTab != null)
            {
                _usersTab.Cleanup();
                _usersTab = null;
            }

            if (_vesselTab != null && Items != null)
            {
                Items.Remove(_vesselTab);
            }

            if (_vesselTab != null)
            {
                _vesselTab.Cleanup();
                _vesselTab = null;
            }
        }

        #endregion Methods

        #region Overrides

        public override void Initialise()
        {
            if (NavigationContext != null)
            {
                // Subscribing here is what keeps command states in step with the dirty flag;
                // Cleanup removes the same handler.
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            }
            base.Initialise();
        }

        protected override INavigationChildCollection InitialiseItems()
        {
            // The tab collection returned here becomes Items, which Refresh fills with the vessel
            // and users tabs.
            return new TabCollectionViewModel(NavigationContext, true);
        }

        /// <summary>
        /// With a non-null parameter, Refresh reloads the pool first. It then rebuilds the tabs
        /// from whatever CrewPoolDetails holds, even when the load returned nothing.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter of any other type leaves the summary null, so GetCrewPoolDetails
                // fetches nothing.
                _crewPoolDetailSummary = parameter as CrewPoolSummaryViewModel;
                await GetCrewPoolDetails();

                if (_crewPoolDetailSummary != null && CrewPoolDetails != null)
                {
                    // Copies the loaded entity back onto the summary so the summary also holds the
                    // full detail.
                    _crewPoolDetailSummary.CrewPoolDetail = CrewPoolDetails.Entity;
                }
            }

            bool isCrewPoolDetailsNotNull = CrewPoolDetails != null &&
                                            CrewPoolDetails.Entity != null;

            // The vessel tab is only for pool types other than crew queue and recruitment pool;
            // for example, a crew queue pool gets just the users tab. The type is compared in its
            // string form against each key value.
            var isCellTypeNotQueueOrRecruitment
                = isCrewPoolDetailsNotNull
                  && CrewPoolDetails.CrewPoolType.ToString() != EnumsHelper.GetKeyValue(CrewPoolType.CrewQueue)
                  && CrewPoolDetails.CrewPoolType.ToString() != EnumsHelper.GetKeyValue(CrewPoolType.RecruitmentPool);
            // Old tabs are removed before new ones are created, so a pool that now has no detail
            // ends up with no tabs.
            CleanupTabs();

            if (Items != null && isCellTypeNotQueueOrRecruitment)
            {
                _vesselTab = new CrewPoolVesselConfigurationVesselTabViewModel(NavigationContext);
                Items.Add(_vesselTab);
            }

            if (isCrewPoolDetailsNotNull && Items != null)
            {
                //Users Tab
                _usersTab = new CrewPoolVesselConfigurationUsersTabViewModel(NavigationContext);
                Items.Add(_usersTab);
            }

            //Select the first item
            if (Items != null && Items.Cast<TabItemViewModel>().ToList().Any())
            {
                // Selects the vessel tab when it exists, otherwise the users tab.
                Items.Cast<TabItemViewModel>().ToList().First().IsSelected = true;
            }
            // The base refresh runs after the tabs are built, so it sees the final tab set.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // The summary, the detail view model and the menu are each cleaned up before their
            // references are dropped.
            if (_crewPoolDetailSummary != null)
            {
                _crewPoolDetailSummary.Cleanup();
                _crewPoolDetailSummary = null;
            }

            if (CrewPoolDetails != null)
            {
                CrewPoolDetails.Cleanup();
                CrewPoolDetails = null;
            }

            if (CrewPoolVesselConfigMenuActions != null)
            {
                CrewPoolVesselConfigMenuActions.Cleanup();
            }

            // The commands are nulled, so any later read of a command property creates a new one.
            _addCommand = null;
            _editCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _vesselTab = null;
            _usersTab = null;
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }
            base.Cleanup();
        }

        #endregion
    }
}
