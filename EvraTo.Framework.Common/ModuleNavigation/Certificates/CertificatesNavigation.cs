using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Certificates
{
    /// <summary>
    /// The navigation of the Certificates area: each method opens the registered view its name stands for.
    /// </summary>
    public class CertificatesNavigation : BaseModuleNavigation, ICertificatesNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public CertificatesNavigation(IModuleService moduleService)
            : base("Certificates", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateLinkRequisition), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToPlanningDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesStartParameter parameter)
        {
            Navigate(nameof(NavigateToPlanningDetails), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToViewLinkRequisition), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVesselCertificates(EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesStartParameter parameter)
        {
            Navigate(nameof(NavigateVesselCertificates), parameter);
        }

        /// <inheritdoc />
        public void NavigatetoLandingPage()
        {
            Navigate(nameof(NavigatetoLandingPage));
        }
    }
}
