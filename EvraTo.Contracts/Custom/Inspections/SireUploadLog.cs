using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class SireUploadLog
    {
        [DataMember]
        public string DocumentKey { get; set; }
        [DataMember]
        public global::EvraTo.Contracts.DtoClasses.SireImportLogLightTypes.Inspection Inspection { get; set; }
        [DataMember]
        public DateTime? InspectionDate { get; set; }
        [DataMember]
        public string UpdatedById { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public int Findings { get; set; }
    }
}
