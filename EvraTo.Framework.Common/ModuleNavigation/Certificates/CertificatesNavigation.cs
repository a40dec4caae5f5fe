/*
 * Maps each Certificates call to a NavigateToView lookup in the Certificates module. Calls
 * carrying a non-null navigation context open their view as a dialog from it with the one
 * remaining value as parameter; the others open in the shell; an unregistered view is logged and
 * alerted instead.
 */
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
        public void NavigateLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // A null navigationContext is not filtered out, so the shell would get the array
            // [null, parameter] instead of the dictionary.
            NavigateToView("Certificates", "LinkRequisitionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPlanningDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesStartParameter parameter)
        {
            NavigateToView("Certificates", "PlanningDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("Certificates", "ViewLinkRequisitionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselCertificates(EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesStartParameter parameter)
        {
            // No context: the shell view gets the CertificatesStartParameter itself.
            NavigateToView("Certificates", "VesselCertificatesView", parameter);
        }

        /// <inheritdoc />
        public void NavigatetoLandingPage()
        {
            // No arguments give an empty array, so the view opens with a null parameter.
            NavigateToView("Certificates", "LandingPageView");
        }
    }
}
