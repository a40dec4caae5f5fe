/*
 * Requests overdue certificate details, scoped by an office id and a user id, as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    [DataContract]
    public class TMDBOverdueCertificateDetailsRequest
    {
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
