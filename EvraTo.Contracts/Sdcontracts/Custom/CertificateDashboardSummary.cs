/*
 * One dashboard row per certificate type. Overdue and Due are held as strings rather than numbers.
 */
using System.Runtime.Serialization;

namespace Sdcontracts.Custom
{
    [DataContract]
    public class CertificateDashboardSummary
    {
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Overdue { get; set; }
        [DataMember]
        public string Due { get; set; }
    }
}
