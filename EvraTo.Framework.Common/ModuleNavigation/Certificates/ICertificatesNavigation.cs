namespace EvraTo.Framework.Common.ModuleNavigation.Certificates
{
    /// <summary>
    /// Opens the views of the Certificates area.
    /// </summary>
    public interface ICertificatesNavigation
    {
        /// <summary>
        /// Opens the view NavigateLinkRequisition stands for.
        /// </summary>
        void NavigateLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToPlanningDetails stands for.
        /// </summary>
        void NavigateToPlanningDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewLinkRequisition stands for.
        /// </summary>
        void NavigateToViewLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateVesselCertificates stands for.
        /// </summary>
        void NavigateVesselCertificates(EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesStartParameter parameter);

        /// <summary>
        /// Opens the view NavigatetoLandingPage stands for.
        /// </summary>
        void NavigatetoLandingPage();
    }
}
