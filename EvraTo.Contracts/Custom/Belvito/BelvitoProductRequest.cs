/*
 * Paged product search request pairing the endpoint and token with filters on maker reference,
 * part name, vessel, order and categories.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Belvito
{
    [DataContract]
    public class BelvitoProductRequest
    {
        /// <summary>
        /// PageNumber and PageSize are non-nullable ints, so omitting them yields 0.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public string AccessToken { get; set; }
        [DataMember]
        public string BaseUrl { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Ints here, while the other category fields in this namespace are strings.
        /// </summary>
        [DataMember]
        public List<int> CategoryIds { get; set; }
    }
}
