namespace EvraTo.Framework.Security.ViewModel
{
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Start View Model for the security module
    /// </summary>
    public class StartViewModel : BaseNavigationViewModel
    {
        #region Private

        private RelayCommand _applicationModuleCommand;

        private RelayCommand _roleCommand;

        private RelayCommand _controlCommand;

        private RelayCommand _fleetCommand;

        private RelayCommand _userCommand;

        #endregion Private

        #region Public Properties

        /// <summary>
        /// Gets Command for Application module
        /// </summary>
        public RelayCommand ApplicationModuleCommand => _applicationModuleCommand ?? (_applicationModuleCommand = new RelayCommand(() => VMService.ModuleNavigationService.Security.SecurityNavigateApplicationModule(NavigationContext)));

        /// <summary>
        /// Gets Command for Role Module
        /// </summary>
        public RelayCommand RoleCommand => _roleCommand ?? (_roleCommand = new RelayCommand(() => VMService.ModuleNavigationService.Security.SecurityNavigateRoleList(NavigationContext)));

        /// <summary>
        /// Gets Command for Control Module
        /// </summary>
        public RelayCommand ControlCommand => _controlCommand ?? (_controlCommand = new RelayCommand(() => VMService.ModuleNavigationService.Security.SecurityNavigateControlList(NavigationContext)));

        /// <summary>
        /// Gets Command for Fleet Module
        /// </summary>
        public RelayCommand FleetCommand => _fleetCommand ?? (_fleetCommand = new RelayCommand(() => VMService.ModuleNavigationService.Security.SecurityNavigateFleetList(NavigationContext)));

        /// <summary>
        /// Gets Command for User Module
        /// </summary>
        public RelayCommand UserCommand => _userCommand ?? (_userCommand = new RelayCommand(() => VMService.ModuleNavigationService.Security.SecurityNavigateUserList(NavigationContext)));
        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="StartViewModel"/> class.
        /// </summary>
        public StartViewModel() 
            : base("Security", "Security", new ResourceIcon("SecurityModuleGeometry"))
        {
            // In the designer there is no real navigation, so a design context is supplied so that
            // bindings on this view have a context to work with.
            if (IsInDesignMode)
            {
                NavigateTo(new Common.Services.Default.NavigationInfo(Common.Services.Default.NavigationContext.DesignContext(), false), null);
            }
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// Releases the commands
        /// </summary>
        public override void Cleanup()
        {
            // The fleet command is not cleared here, so it keeps its cached instance across a
            // cleanup while the other four are rebuilt on next access.
            this._applicationModuleCommand = null;
            this._controlCommand = null;
            this._roleCommand = null;
            this._userCommand = null;
        }
        #endregion
    }
}
