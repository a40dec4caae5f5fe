/*
 * View model for the dashboard start page, which exposes two commands that open the login view and
 * the admin view through the module navigation service. Each command is created on first read of
 * its property and cached in a field until Cleanup drops it.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {
        #region Commands

        /// <summary>
        /// Backing fields for the lazily built commands; both stay null until their property is
        /// first read.
        /// </summary>
        private RelayCommand _workAndRestLoginCommand;
        private RelayCommand _workAndRestAdminCommand;

        #endregion

        #region .ctor

        public StartViewModel()
            : base($"Dashboard", $"Dashboard", new ResourceIcon("WorkAndRestCrew"))
        {

        }

        #endregion

        #region Commands 

        public RelayCommand WorkAndRestLoginCommand
        {
            get
            {
                // The null-coalescing assignment builds the command once, so later reads return
                // the same instance.
                return _workAndRestLoginCommand ?? (_workAndRestLoginCommand =
                           new RelayCommand(OpenWorkAndRestLogin));
            }
        }

        public RelayCommand WorkAndRestAdminCommand
        {
            get
            {
                return _workAndRestAdminCommand ?? (_workAndRestAdminCommand =
                           new RelayCommand(OpenWorkAndRestAdmin));
            }
        }

        #endregion

        #region Methods

        private void OpenWorkAndRestLogin()
        {
            // The login view gets this page's navigation context, while the admin view below is
            // opened without one.
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestLoginView(NavigationContext);
        }

        private void OpenWorkAndRestAdmin()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestAdminView();
        }

        /// <summary>
        /// Clearing the cached commands means that a later read of either property builds a fresh
        /// command.
        /// </summary>
        public override void Cleanup()
        {
            _workAndRestLoginCommand = null;
            _workAndRestAdminCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}
