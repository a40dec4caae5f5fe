/*
 * Serializable completion record for a task. It holds who completed it (id and name), an optional
 * completion date, remarks, a status id and description, and the MtdId and vessel it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeCompleteMocTaskDetail
    {
        [DataMember]
        public string CompletedBy { get; set; }
        [DataMember]
        public string CompletedByName { get; set; }
        [DataMember]
        public DateTime? CompletionDate { get; set; }
        [DataMember]
        public string CompletionRemarks { get; set; }
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
