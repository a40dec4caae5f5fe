/*
 * Holds per-label counts of overdue and due certificates for one chart category.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    public class CertificatesCategory
    {
        public string Label { get; set; }
        public int Overdue { get; set; }
        public int Due { get; set; }
    }
}
