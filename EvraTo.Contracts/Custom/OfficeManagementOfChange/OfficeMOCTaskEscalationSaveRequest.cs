/*
 * Serializable save request with a ModId, a vessel id and a RefetchAfterSave flag that is false
 * unless the caller sets it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMOCTaskEscalationSaveRequest
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
