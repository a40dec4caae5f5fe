/*
 * Holds the values a dashboard refresh event carries to tiles: vessel, tab, filter, view key and
 * one extra string.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.Model
{
    public class DashboardContentParameters
    {
        public string VesselId { get; set; }
        public int? TabIndex { get; set; }
        public int? FilterIndex { get; set; }
        public string ViewKey { get; set; }
        public string AdditionalProperty { get; set; }
    }
}
