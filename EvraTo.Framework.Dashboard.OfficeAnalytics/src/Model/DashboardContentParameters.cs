/*
 * Plain settable data carriers: DashboardContentParameters is the typed parameter TileViewModel
 * refreshes with, and TechnicalManagerNavigationParameter bundles view, office, user and count
 * values.
 */
namespace EvraTo.Framework.Dashboard.OfficeAnalytics.Model
{
    public class DashboardContentParameters
    {
        public string VesselId { get; set; }
        public int? TabIndex { get; set; }
        public int? FilterIndex { get; set; }
        public string ViewKey { get; set; }
        public string AdditionalProperty { get; set; }
    }

    public class TechnicalManagerNavigationParameter
    {
        public string ViewName { get; set; }
        public string DisplayText { get; set; }
        public int VesselCount { get; set; }
        public string OfficeId { get; set; }
        public int DisplayType { get; set; }
        public string UserId { get; set; }
        public string KeyValue { get; set; }
    }
}
