/*
 * Paged vessel search filter with VesName, CountryId, VssId and VtyId strings. PageNumber and
 * PageSize are plain ints that read as 0 when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HOBGroupVesselSearchRequest
    {
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string VssId { get; set; }
        [DataMember]
        public string VtyId { get; set; }
    }
}
