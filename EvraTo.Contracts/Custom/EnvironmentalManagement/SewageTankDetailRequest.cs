/*
 * Asks for a vessel's sewage tanks by EnsId and a list of holding tank type ids; a missing list
 * arrives as null, not empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SewageTankDetailRequest
    {
        [DataMember]
        public string EnsId { get; set; }
        [DataMember]
        public List<string> HoldingTankTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
