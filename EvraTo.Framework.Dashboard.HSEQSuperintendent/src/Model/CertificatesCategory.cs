/*
 * Holds a label with two counts, overdue and due, as a plain settable record.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
{
    public class CertificatesCategory
    {
        public string Label { get; set; }
        public int Overdue { get; set; }
        public int Due { get; set; }
    }
}
