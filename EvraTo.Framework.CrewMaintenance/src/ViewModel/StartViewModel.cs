/*
 * Backs the crew maintenance start screen, passing its title and icon to the base. It offers two
 * commands that hand navigation to the rank maintainer and the document maintainer through the
 * module navigation service. Both commands are built on first read and cached, and Cleanup clears
 * both caches before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {
        private RelayCommand _openRankMaintainerCommand;
        private RelayCommand _openDocumentMaintainerCommand;

        public RelayCommand OpenRankMaintainerCommand
        {
            get
            {
                // No CanExecute delegate is given, so the command can always run.
                return _openRankMaintainerCommand ?? (_openRankMaintainerCommand = new RelayCommand(OpenRankMaintainer));
            }
        }
        
        public RelayCommand OpenDocumentMaintainerCommand
        {
            get
            {
                return _openDocumentMaintainerCommand ?? (_openDocumentMaintainerCommand = new RelayCommand(OpenDocumentMainTainer));
            }
        }

        public StartViewModel()
            : base("Crew Maintenance", "Crew Maintenance", new ResourceIcon("CrewGeometry"))
        { }
        
        private void OpenRankMaintainer()
        {
            // This view model does no work of its own; the navigation service performs the switch
            // to the rank maintainer.
            VMService.ModuleNavigationService.CrewMaintenance.CrewMaintainanceNavigateRankMaintainer();
        }

        private void OpenDocumentMainTainer()
        {
            VMService.ModuleNavigationService.CrewMaintenance.CrewMaintainanceNavigateDocumentMaintainer();
        }

        public override void Cleanup()
        {
            if (_openRankMaintainerCommand != null)
            {
                // Clearing the cache makes a later read of the property create a fresh command.
                _openRankMaintainerCommand = null;
            }

            if (_openDocumentMaintainerCommand != null)
            {
                _openDocumentMaintainerCommand = null;
            }

            base.Cleanup();
        }
    }
}
