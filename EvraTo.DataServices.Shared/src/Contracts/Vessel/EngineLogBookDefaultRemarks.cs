/*
 * Default remark text for an engine log book entry. The entry is located by tab, time slot display
 * text, component group, component and parameter name, as strings rather than ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class EngineLogBookDefaultRemarks
    {
        [DataMember]
        public string TabName { get; set; }
        [DataMember]
        public string TimeSlotDisplayText { get; set; }
        [DataMember]
        public string ComponentGroupName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}
