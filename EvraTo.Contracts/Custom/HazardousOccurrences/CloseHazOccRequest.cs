/*
 * Carries what is needed to close one hazardous occurrence report on a vessel: fleet manager and
 * HSEQ manager ids, their comments and completion dates, a status, a closing date and a list of
 * attributes. Every date is nullable, so an unset completion or closing date stays null, and the
 * attribute list is null unless it is set.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class CloseHazOccRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string FleetManagerId { get; set; }
        [DataMember]
        public string FleetManagerComments { get; set; }
        [DataMember]
        public DateTime? FleetManagerCompletionDate { get; set; }
        [DataMember]
        public string HSEQManagerId { get; set; }
        [DataMember]
        public string HSEQManagerComments { get; set; }
        [DataMember]
        public DateTime? HSEQManagerCompletionDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public List<HazoccAttributeDetail> HazoccAttributes { get; set; }
    }
}
