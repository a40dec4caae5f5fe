/*
 * Describes one linked MOC task as returned to a caller: its identifiers, MOC name, description,
 * originator, reference number and a status given as id, name and colour. Every member is a string
 * except the two dates. The dates are nullable, so an unknown start or end stays null instead of
 * becoming DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class LinkedMocTaskDetailResponse
    {
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string MocName { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public DateTime? TaskStartDate { get; set; }
        [DataMember]
        public DateTime? TaskEndDate { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public string ReferenceNo { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
    }
}
