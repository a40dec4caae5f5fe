/*
 * Carries one HotelDefectWorkOrderStatus together with a list of HdwId values, so a single request
 * names one target status for several work orders, plus a ReopenComment string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelWOStatusUpdateRequest
    {
        [DataMember]
        public HotelDefectWorkOrderStatus WorkOrderStatus { get; set; }
        [DataMember]
        public List<string> HdwIds { get; set; }
        [DataMember]
        public string ReopenComment { get; set; }
    }
}
