/*
 * Groups the procedure annexures and the measuring equipment of one vessel into a single
 * serialisable request. Either list stays null unless it is assigned, so readers must handle null
 * as well as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class MeasuringEquipmentRequest
    {
        [DataMember]
        public List<ProcedureAnnexure> Procedures { get; set; }
        [DataMember]
        public List<MeasuringEquipment> MeasuringEquipment { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
