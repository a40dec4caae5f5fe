/*
 * Payload for dashboard refresh events. TileViewModel ignores null indexes and properties, and an
 * empty ViewKey addresses every tile.
 */
namespace EvraTo.Framework.Dashboard.TechnicalDirector.Model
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
