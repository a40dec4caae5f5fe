/*
 * A minimal identifier-and-name pair for one vessel, suited to lookup lists; both members are
 * strings and may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientVesselLookupDetail
    {
        [DataMember]
        public string VesselIdentifier { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
