/*
 * Tracks which of two vessel status contents, map or list, is current, starting on map, and flips
 * between them each time NavigateToContentCommand runs. A private helper turns a content type into
 * a view name and asks the region manager to show it in the vessel status content region. Cleanup
 * drops the command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Input;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus
{
    /// <summary>
    /// View model for Vessel status
    /// </summary>
    internal class VesselStatusViewModel : BaseViewModel
    {
        #region Private Properties
        private readonly IRegionManager _regionManager;
        private VesselStatusContentType _currentContentType;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public VesselStatusViewModel(IRegionManager regionManager)
        {
            _regionManager = regionManager;

            // The command is created before the first content type is set, so it exists as soon as
            // construction finishes.
            InitializeCommands();

            CurrentContentType = VesselStatusContentType.Map;

        }

        #endregion

        #region Properties

        public ICommand NavigateToContentCommand { get; private set; }

        /// <summary>
        /// Gets or sets the selected content type.
        /// </summary>
        public VesselStatusContentType CurrentContentType
        {
            get { return _currentContentType; }
            set { Set(() => CurrentContentType, ref _currentContentType, value); }
        }
        #endregion
        #region Command Handlers
        private void NavigateToContentExecute()
        {
            // Map becomes List and every other value becomes Map, so repeated executions alternate
            // between the two.
            CurrentContentType
                = CurrentContentType == VesselStatusContentType.Map
                        ? VesselStatusContentType.List
                        : VesselStatusContentType.Map;
        }
        #endregion

        #region Private Methods

        private void InitializeCommands()
        {
            NavigateToContentCommand = new RelayCommand(NavigateToContentExecute);
        }

        private void Navigate(VesselStatusContentType contentType)
        {
            // Map goes to the map view and every other value to the timeline view; navigation is
            // skipped when no region manager was supplied.
            string Route = contentType == VesselStatusContentType.Map ? "VesselStatusMapView" : "VesselStatusTImeline";
            if (_regionManager != null)
                _regionManager.RequestNavigate("Dashboard.HSEQSuperintendent.HSEQVesselStatusContentRegion", Route);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleanup commands and relics
        /// </summary>
        public override void Cleanup()
        {

            // Dropping the reference releases the command's delegate to this instance; the private
            // setter raises no change notification.
            NavigateToContentCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
