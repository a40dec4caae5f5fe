using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.ModuleNavigation.Certificates
{
    /// <summary>
    /// What the certificates view opens filtered to: the fleet or vessel menu item.
    /// </summary>
    public class CertificatesStartFilter
    {
        /// <summary>
        /// Gets or sets the fleet or vessel the certificates are shown for.
        /// </summary>
        public UserMenuItem UserMenuItem { get; set; }
    }
}
