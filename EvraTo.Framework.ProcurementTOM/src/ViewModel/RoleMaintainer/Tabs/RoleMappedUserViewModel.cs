/*
 * Shows the users mapped to one role through a TOMUsersMappedCollectionViewModel and offers a Map
 * User action when the security key grants it. Each Refresh cleans up the previous collection,
 * creates a new one, hands it the role id taken from the selected role view model, and refreshes
 * it. The Map User command opens the user mapping view for that same id.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.MappingUser;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.Tabs
{
    class RoleMappedUserViewModel : TabItemViewModel
    {
        #region ViewModel Property

        private TOMUsersMappedCollectionViewModel _userList;

        public TOMUsersMappedCollectionViewModel UserList
        {
            get { return _userList; }
            set { Set(() => UserList, ref _userList, value); }
        }

        /// <summary>
        /// Holds the TroId from the last non-null Refresh parameter, and is shared by the
        /// collection and the Map User command.
        /// </summary>
        private string _roleId;

        private SpecialisedObservableCollection<MenuItem> _manageAction;

        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get { return _manageAction; }
            set { Set(() => ManageAction, ref _manageAction, value); }
        }

        #endregion ViewModel Property

        #region Commands

        private RelayCommand _mapUserCommand;

        public RelayCommand MapUserCommand
        {
            get { return _mapUserCommand ?? (_mapUserCommand = new RelayCommand(MapUserForMapping, CanMapUserForMapping)); }
        }

        #endregion Commands

        #region Ctor

        public RoleMappedUserViewModel(INavigationContext context) : base(context, "USER", true) { }

        public RoleMappedUserViewModel() { }

        #endregion Ctor

        private void MapUserForMapping()
        {
            VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationMapUsersToRoleView(NavigationContext, _roleId);
        }

        private bool CanMapUserForMapping()
        {
            return Parameter != null;
        }

        private void GetMenuItems()
        {
            // The Map User entry is added only when this security key grants permission.
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "958CCE25-98F4-4B23-9105-DE931B7F8069").Permission)
            {
                ManageAction.Add(new MenuItem("Map User", "Map User", "MapGeometry", MapUserCommand));
            }
        }

        public override void Initialise()
        {
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            GetMenuItems();
            base.Initialise();
        }

        public override void Refresh(object parameter)
        {
            // The old collection's items and the collection itself are cleaned up before being
            // replaced, so each refresh starts from a new collection.
            if (UserList != null)
            {
                UserList.CleanupItems();
                UserList.Cleanup();
                UserList = null;
            }

            UserList = new TOMUsersMappedCollectionViewModel(NavigationContext);

            // A null parameter keeps the previous role id, so the same role's users are reloaded.
            if (parameter != null)
            {
                _roleId = (parameter as PTOMRoleDetailViewModel).TroId;
            }

            // The id is set before Refresh so that the load uses this role.
            UserList.SetParameter(_roleId);
            UserList.Refresh();

            // Re-queries CanMapUserForMapping against the current Parameter.
            if (_mapUserCommand != null) MapUserCommand.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            if (UserList != null)
            {
                UserList.CleanupItems();
                UserList.Cleanup();
                UserList = null;
            }

            if (ManageAction != null)
            {
                ManageAction.Cleanup();
                ManageAction.Clear();
                ManageAction = null;
            }

            // Dropping the command lets a later read of MapUserCommand create a fresh one.
            _mapUserCommand = null;

            base.Cleanup();
        }
    }
}
