/*
 * Holds per-label counts for eight inspection types: internal and external audits, flag,
 * environmental compliance, navigation audit, port state control, oil major vetting and CDI.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Model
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
