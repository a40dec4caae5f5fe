/*
 * Saves a client's vessel mappings: the ClientIdentifier, an EnableVesselEmail flag and a
 * ClientVesselDetail list that is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SaveClientVesselRequest
    {
        [DataMember]
        public string ClientIdentifier { get; set; }
        [DataMember]
        public bool EnableVesselEmail { get; set; }
        [DataMember]
        public List<ClientVesselDetail> VesselMappingList { get; set; }
    }
}
