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
        public void NavigateLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateLinkRequisition), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToPlanningDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesStartParameter certificatesStartParameter)
        {
            Navigate(nameof(NavigateToPlanningDetails), navigationContext, certificatesStartParameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToViewLinkRequisition), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateVesselCertificates(EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesStartParameter certificatesStartParameter)
        {
            Navigate(nameof(NavigateVesselCertificates), certificatesStartParameter);
        }

        /// <inheritdoc />
        public void NavigatetoLandingPage()
        {
            Navigate(nameof(NavigatetoLandingPage));
        }
    }
}
