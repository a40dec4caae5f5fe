/*
 * Serializable header for a client: its id and name, a currency id, and two independent flags
 * about the vessel's APS registration and import permission.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewPendingPushToAPSHeaderDetails
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        /// <summary>
        /// The serialized member name follows this exact spelling.
        /// </summary>
        [DataMember]
        public string CurrrencyId { get; set; }
        [DataMember]
        public bool IsVesselRegisteredWithAPS { get; set; }
        [DataMember]
        public bool IsImportAllowedOnAPSVessel { get; set; }
    }
}
