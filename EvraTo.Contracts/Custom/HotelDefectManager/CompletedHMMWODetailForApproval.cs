/*
 * Describes one completed work order for approval: its Hdw, Hjb and Ptr ids, job and component
 * names, completion date, vessel id and name, and a status id. CompletedDate is nullable, so it
 * can be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class CompletedHMMWODetailForApproval
    {
        [DataMember]
        public string HdwId { get; set; }

        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public string ComponentName { get; set; }

        [DataMember]
        public DateTime? CompletedDate { get; set; }

        [DataMember]
        public string PtrId { get; set; }

        [DataMember]
        public string HjbId { get; set; }

        [DataMember]
        public string VesId { get; set; }

        [DataMember]
        public string VesselName { get; set; }

        [DataMember]
        public string WorkOrderStatusId { get; set; }
    }
}
