/*
 * One procedure entry for a vessel: its name and value, a title with its id, a group header name,
 * and flags for deletion and for whether it is editable, both false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class ProcedureAnnexure
    {
        [DataMember]
        public string ProcedureName { get; set; }
        [DataMember]
        public string ProcedureValue { get; set; }
        [DataMember]
        public string ProcedureTitleId { get; set; }
        [DataMember]
        public string ProceureTitle { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string EpaId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string GroupHeaderName { get; set; }
        [DataMember]
        public bool IsEditable { get; set; }
    }
}
