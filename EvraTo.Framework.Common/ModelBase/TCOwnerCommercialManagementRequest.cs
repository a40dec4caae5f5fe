/*
 * Serializable request pairing a fleet id with an owner id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase
{
    [DataContract]
    public class TCOwnerCommercialManagementRequest
    {
        [DataMember]
        public string FleetID { get; set; }
        [DataMember]
        public string OwnerID { get; set; }
    }
}
