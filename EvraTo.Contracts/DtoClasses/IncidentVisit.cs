/*
 * Serializable record of one incident visit: its id, the incident id string, a visit number, a
 * visit date and a deleted flag, all optional except the strings' own null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class IncidentVisit
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
        /// <summary>
        /// short?, so it holds values from -32768 to 32767 or null when unset.
        /// </summary>
        [DataMember]
        public short? VisitNo { get; set; }
        [DataMember]
        public DateTime? VisitOn { get; set; }
        [DataMember]
        public string ImvId { get; set; }
    }
}
