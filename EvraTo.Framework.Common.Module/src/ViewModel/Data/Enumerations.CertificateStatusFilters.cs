namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// Which certificates by status a certificates view opens with.
        /// </summary>
        public enum CertificateStatusFilters
        {
            ValidAndExpiredInLastThreeMonths
        }
    }
}
