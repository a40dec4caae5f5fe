/*
 * Navigation view model for the Maintenance area that hands its title, description and icon to
 * BaseNavigationViewModel and keeps the security service it is given.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServices;

namespace EvraTo.Framework.Maintenance.ViewModel
{
    public class MaintenanceMainViewModel : BaseNavigationViewModel
    {
        private ISecurityService _securityService;

        public MaintenanceMainViewModel(ISecurityService securityService)
            : base("Maintenance", "All things maintenance", new ResourceIcon("MaintenanceGeometry"))
        {
            _securityService = securityService;
        }

    }
}
