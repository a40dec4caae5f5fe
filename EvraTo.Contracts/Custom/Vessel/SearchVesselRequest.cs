/*
 * Collects vessel search filters: status ids, client and effective group client, IMO number,
 * technical office, name, single vessel, menu context and user.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class SearchVesselRequest
    {
        /// <summary>
        /// Unlike the other filters, which are single strings, this is a list of status ids, and
        /// null and empty are distinct values.
        /// </summary>
        [DataMember]
        public List<string> VesselStatusIds { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string EffectiveGroupClientId { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string MenuTypeIdentifier { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
