/*
 * Per-label counts for eight inspection or audit kinds. No totals are derived, and every count is
 * 0 until it is set.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
{
    public class InspectionsCategory
    {
        public string Label { get; set; }

        public int InternalAudits { get; set; }

        public int ExternalAudits { get; set; }

        public int Flag { get; set; }

        public int EnvironmentalCompliance { get; set; }

        public int NavigationAudit { get; set; }

        public int PortStateControl { get; set; }

        public int OilMajorVetting { get; set; }

        public int CDI { get; set; }
    }
}
