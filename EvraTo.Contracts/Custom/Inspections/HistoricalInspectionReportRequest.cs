/*
 * Data contract carrying an optional FromDate plus six string ids. Every property is a DataMember
 * with no Name set, so each property name is also its wire name, and renaming one changes what
 * serialized callers must send.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class HistoricalInspectionReportRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
    }
}
