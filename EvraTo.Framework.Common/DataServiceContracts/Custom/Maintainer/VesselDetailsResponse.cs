/*
 * Data contract for one vessel's details: its ids, name and status, and the client it belongs to,
 * with that client's id, name, address and country id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer
{
    [DataContract]
    public class VesselDetailsResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Carried beside VesselId as a separate string. The two are not tied together here.
        /// </summary>
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ClientAddr { get; set; }
        [DataMember]
        public string ClientCountryId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string VesselStatus { get; set; }
    }
}
