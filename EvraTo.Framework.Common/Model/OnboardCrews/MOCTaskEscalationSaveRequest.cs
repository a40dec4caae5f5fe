/*
 * Saves a task escalation for a ModId on a vessel, with a flag that says whether to refetch after
 * the save.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.OnboardCrews
{
    [DataContract]
    public class MOCTaskEscalationSaveRequest
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
