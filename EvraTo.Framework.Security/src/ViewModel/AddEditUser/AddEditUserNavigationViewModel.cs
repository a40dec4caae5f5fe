/*
 * Runs the add/edit user screen as a set of tabs that all work on one shared
 * UserDetailMainViewModel. RefreshAsync reads a selected id and a parent-refresh callback from a
 * dictionary, loads the existing user when the id is non-blank, and then builds the tabs around
 * the shared object. The save command is enabled when the shared object, the role tab or the fleet
 * tab reports changes. Saving validates every tab, calls SetSave on the detail, role and fleet
 * tabs, and then starts the shared object's Save. When the shared object raises SaveExecuted with
 * true, observer-group creation is requested for changed fleets, the parent callback runs and the
 * screen closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VLink;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables        

        /// <summary>
        /// Callback supplied by the caller under the "Action" key, invoked only after a successful
        /// save and cleared in Cleanup.
        /// </summary>
        private Action _refreshParentAfterSave;
        /// <summary>
        /// A blank value means add mode. A non-blank value switches the title to edit mode, loads
        /// that user and adds a logs tab.
        /// </summary>
        private string _userId;
        private TabCollectionViewModel _tabItems;
        /// <summary>
        /// The one object handed to the detail, role and fleet tabs, created empty in Initialise
        /// and replaced when an existing user is loaded.
        /// </summary>
        private UserDetailMainViewModel _sharedObject;

        private readonly ISecurityService _securityService;
        private AccessToken _token;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the tab items.
        /// </summary>
        /// <value>The tab items.</value>
        public TabCollectionViewModel TabItems
        {
            get => _tabItems;
            set => Set(() => TabItems, ref _tabItems, value);
        }

        public UserDetailMainViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        public ISecurityService SecurityService => _securityService;

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>The save command.</value>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region Constructors

        /// <summary>
        /// Starts with "Add User" titles. In design mode it builds only a details tab with a null
        /// shared object, so the designer can render the screen.
        /// </summary>
        public AddEditUserNavigationViewModel() : base("Add User", "Add User")
        {
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                TabItems = new TabCollectionViewModel(navigationContext)
                {
                    new AddEditUserDetailsTabViewModel(navigationContext, null)
                };
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the data asynchronously.
        /// </summary>
        /// <returns>A task.</returns>
        /// 
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves the screen untouched. The dictionary must contain
            // both keys, because the indexer throws for a missing key, while a value under
            // "Action" that is not an Action gives null through the as cast.
            if (parameter is Dictionary<string, object> param)
            {
                _userId = param["SelectedId"].ToString();
                _refreshParentAfterSave = param["Action"] as Action;


                if (!string.IsNullOrWhiteSpace(_userId))
                {
                    Title = "Edit User";
                    Description = "Edit User";
                    // Awaited before InitialiseTabItems so that the tabs receive the loaded shared
                    // object rather than the empty one from Initialise.
                    await GetUserDetailsByIdAsync();
                }

                InitialiseTabItems();
            }
        }

        protected override void Initialise()
        {
            // PropertyChanged on the shared object re-evaluates the save command, and SaveExecuted
            // drives the close-after-save path, and Cleanup detaches both handlers.
            SharedObject = new UserDetailMainViewModel(NavigationContext);
            SharedObject.PropertyChanged += SharedObject_PropertyChanged;
            SharedObject.SaveExecuted += SharedObject_SaveExecuted;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Null-conditional because the command is created lazily on the first read of
            // SaveCommand.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void SharedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Initialises the tab items.
        /// </summary>
        private void InitialiseTabItems()
        {
            // The three editable tabs get the shared object and RaiseCommandChanges as _raise, so
            // edits inside a tab can re-check CanSave, and the fleet tab also receives the user
            // id.
            TabItems = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
            {
                new AddEditUserDetailsTabViewModel(NavigationContext, SharedObject){ _raise = RaiseCommandChanges },
                new AddEditUserMapRoleTabViewModel(NavigationContext, SharedObject){ _raise = RaiseCommandChanges },
                new AddEditUserMapFleetTabViewModel(NavigationContext, SharedObject, _userId){ _raise = RaiseCommandChanges },
            });

            if (!string.IsNullOrWhiteSpace(_userId))
            {
                // The logs tab gets neither the shared object nor _raise, so it takes no part in
                // enabling the save command.
                TabItems.Add(new AddEditUserLogsTabViewModel(NavigationContext, _userId));
            }            
        }

        private async Task GetUserDetailsByIdAsync()
        {
            Contracts.Custom.Security.UserDetailMain response = null;

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            // The current cancellation token is released and a new one created for this request.
            var token = CreateCurrentCancelationToken();
            try
            {
                // A cancelled request leaves response null, which keeps the empty shared object.
                // Other exceptions propagate after the finally block has removed the busy
                // indicator.
                response = await VMService.DataService.SSSharedAPI.GetUserDetailById(_userId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                SharedObject = new UserDetailMainViewModel(response, NavigationContext);
                SharedObject.SaveExecuted += SharedObject_SaveExecuted;
            }
        }


        /// <summary>
        /// Uses exact type matches. The role tab counts as dirty if any mapped right is dirty or
        /// any already-mapped available right is dirty. For example, an unchanged user with one
        /// dirty mapped role right gives true, while a null SharedObject gives false whatever the
        /// tabs report.
        /// </summary>
        private bool CanSave()
        {
            bool roleDitry = false;
            bool fleetDitrty = false;

            if (TabItems != null && TabItems.Any())
            {
                foreach (var tabItem in TabItems)
                {
                    if (tabItem.GetType() == typeof(AddEditUserMapRoleTabViewModel))
                    {
                        var roleTabItem = (AddEditUserMapRoleTabViewModel)tabItem;

                        roleDitry = (roleTabItem.MappedRoleRights != null && roleTabItem.MappedRoleRights.Any(x => x.IsDirty)) || roleTabItem.AvailableRoleRights.Any(y => y.IsAlreadyMapped && y.IsDirty);
                    }
                    if (tabItem.GetType() == typeof(AddEditUserMapFleetTabViewModel))
                    {
                        fleetDitrty = ((AddEditUserMapFleetTabViewModel)tabItem)._isAllMapFleetDitrty;
                    }
                }
            }

            return SharedObject != null && (SharedObject.IsDirty || roleDitry || fleetDitrty);
        }

        private void Save()
        {
            bool isValid = true;
            // Validate is called before && so it is not skipped. If the first tab fails, the
            // others are still validated and show their errors, and the result is false if any tab
            // fails.
            TabItems.ToList().ForEach(x => isValid = x.Validate() && isValid);
            if (isValid)
            {
                if (SharedObject != null && SharedObject.Entity != null && TabItems != null && TabItems.Any())
                {
                    foreach (var tabItem in TabItems)
                    {
                        // SetSave is called on each editable tab before the save starts, and the
                        // logs tab is skipped.
                        if (tabItem.GetType() == typeof(AddEditUserDetailsTabViewModel))
                        {
                            ((AddEditUserDetailsTabViewModel)tabItem).SetSave();
                        }
                        if (tabItem.GetType() == typeof(AddEditUserMapRoleTabViewModel))
                        {
                            ((AddEditUserMapRoleTabViewModel)tabItem).SetSave();
                        }
                        if (tabItem.GetType() == typeof(AddEditUserMapFleetTabViewModel))
                        {
                            ((AddEditUserMapFleetTabViewModel)tabItem).SetSave();
                        }
                    }
                    // The task is not awaited, so Save returns at once, and any exception thrown
                    // after the first await stays on the discarded task.
                    var t = SaveAsync();
                }
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            await SharedObject.Save();
            RemoveIsBusy();
        }


        private void SharedObject_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // A null argument or false means the save did not succeed, so the screen stays open.
            if (eventArgs == null || !eventArgs.Data)
                return;

            if (sender != null && sender is UserDetailMainViewModel)
            {
                // Started without awaiting, so the parent refresh and the close below do not wait
                // for it.
                var t = CreateObserverGroupByVessels((sender as UserDetailMainViewModel).Entity);
            }

            // The calling list is refreshed and the screen closed only after a successful
            // SaveExecuted.
            _refreshParentAfterSave?.Invoke();
            CloseAfterSave();
        }

        /// <summary>
        /// Collects the FleetIdentifier of every entry in Fleets and OfficeFleet that is deleted or
        /// has a blank UserFleetIdentifier. For example, deleted A, B with an identifier and blank
        /// C give [A, C].
        /// </summary>
        private async Task CreateObserverGroupByVessels(Contracts.Custom.Security.UserDetailMain contract)
        {
            if (contract == null)
                return;

            List<string> updatedFleets = new List<string>();

            if (contract.Fleets != null && contract.Fleets.Any(s => s.IsDeleted || string.IsNullOrWhiteSpace(s.UserFleetIdentifier)))
            {
                updatedFleets.AddRange(contract.Fleets.Where(s => s.IsDeleted || string.IsNullOrWhiteSpace(s.UserFleetIdentifier)).Select(s => s.FleetIdentifier));
            }

            if (contract.OfficeFleet != null && contract.OfficeFleet.Any(s => s.IsDeleted || string.IsNullOrWhiteSpace(s.UserFleetIdentifier)))
            {
                updatedFleets.AddRange(contract.OfficeFleet.Where(s => s.IsDeleted || string.IsNullOrWhiteSpace(s.UserFleetIdentifier)).Select(s => s.FleetIdentifier));
            }

            try
            {
                if (updatedFleets != null && updatedFleets.Any())
                {
                    // Sent only when at least one fleet qualifies, with the view model's current
                    // cancellation token.
                    base.VMService.DataService.VLinkServiceAPI.CreateObserverGroupByVessels(new CreateObserverGroupByVesselsRequest { fleetIds = updatedFleets }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }

        }

        /// <summary>
        /// Cleanups the object. This method is called only once - when the application is closed.
        /// </summary>
        public override void Cleanup()
        {
            if (_refreshParentAfterSave != null)
            {
                _refreshParentAfterSave = null;
            }

            if (TabItems != null)
            {
                // Each tab is cleaned before the collection itself, and handlers are detached from
                // the shared object before its Cleanup so that no event reaches this view model
                // afterwards.
                TabItems.ToList().ForEach(x => x.Cleanup());
                TabItems.Cleanup();
                TabItems = null;
            }

            if (SharedObject != null)
            {
                SharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                SharedObject.SaveExecuted -= SharedObject_SaveExecuted;
                SharedObject.Cleanup();
                SharedObject = null;
            }

            // Reset so that a later read of SaveCommand builds a new command.
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
