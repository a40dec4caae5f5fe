using System.Configuration;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Settings of the installation the program runs in, read once from the application settings.
    /// </summary>
    internal static class InstallationSettings
    {
        private static bool? _isVesselView;

        /// <summary>
        /// Gets whether the program runs on board (vessel) rather than in the office: the "IsVesselView" setting.
        /// </summary>
        internal static bool IsVesselView
        {
            get
            {
                if (!_isVesselView.HasValue)
                {
                    bool value;
                    _isVesselView = bool.TryParse(ConfigurationManager.AppSettings["IsVesselView"], out value) && value;
                }

                return _isVesselView.Value;
            }
        }
    }
}
