/*
 * Filter for vessel insurance details by client, by vessel name or id, by a status and by a list
 * of status ids, plus client address fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class VesselInsuranceDetailsRequest
    {
        [DataMember]
        public string Client { get; set; }
        /// <summary>
        /// StatusIds can hold several ids alongside the single VesselStatus string; the class sets
        /// no rule on how they combine, and the list may be null.
        /// </summary>
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselStatus { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string ClientAddr { get; set; }
        [DataMember]
        public string ClientCountryId { get; set; }
    }
}
