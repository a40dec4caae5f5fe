namespace EvraTo.Framework.Common.ModuleNavigation.Certificates
{
    /// <summary>
    /// Opens the views of the Certificates area.
    /// </summary>
    public partial interface ICertificatesNavigation
    {
    }
}
