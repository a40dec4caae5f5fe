/*
 * Bundles a base URL and access token with the vessel, company, order, product, category,
 * component and catalog source ids of one request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Belvito
{
    [DataContract]
    public class BelvitoApiRequest
    {
        /// <summary>
        /// As a data member, AccessToken is written out whenever the request is serialized.
        /// </summary>
        [DataMember]
        public string AccessToken { get; set; }
        [DataMember]
        public string BaseUrl { get; set; }
        [DataMember]
        public string PortCode { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        /// <summary>
        /// Null, not empty, when omitted.
        /// </summary>
        [DataMember]
        public List<string> ProductIds { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CatalogSourceVlkId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// Free text; no values are checked here.
        /// </summary>
        [DataMember]
        public string OrderType { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string SyaId { get; set; }
    }
}
