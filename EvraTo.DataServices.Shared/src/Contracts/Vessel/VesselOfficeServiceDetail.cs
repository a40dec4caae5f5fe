/*
 * Data contract for one named service value assigned to a vessel management entry. It records the
 * service company, an optional validity window whose ends are each nullable, and a flag for
 * assigned stakeholders.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{ 
    [DataContract]
    public class VesselOfficeServiceDetail
    {
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public string ServiceValue { get; set; }
        [DataMember]
        public string ServiceCompanyId { get; set; }
        [DataMember]
        public DateTime? ValidFromDate { get; set; }
        [DataMember]
        public DateTime? ValidToDate { get; set; }
        [DataMember]
        public bool IsAssignedStakeholder { get; set; }
    }
}
