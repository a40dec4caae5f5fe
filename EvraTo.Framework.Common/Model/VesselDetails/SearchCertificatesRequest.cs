/*
 * Holds search text and a vessel type ID string for a certificate search request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class SearchCertificatesRequest
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
    }
}
