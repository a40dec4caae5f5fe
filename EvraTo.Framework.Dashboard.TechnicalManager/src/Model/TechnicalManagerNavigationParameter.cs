/*
 * Carries a view name with display text, counts and identifier strings; it has no behavior, so
 * every value arrives exactly as it was set.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.Model
{
    public class TechnicalManagerNavigationParameter
    {
        #region Properties

        public string ViewName { get; set; }

        public string DisplayText { get; set; }

        public int VesselCount { get; set; }

        public string OfficeId { get; set; }

        public int DisplayType { get; set; }

        public string UserId { get; set; }

        public string KeyValue { get; set; }

        #endregion
    }
}
