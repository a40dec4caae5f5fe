/*
 * Links a fleet, with its name, office and company id, to a vessel id over an optional date range,
 * with a deleted flag, as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselManageFleetDetail
    {
        /// <summary>
        /// Both bounds are nullable, so either end of the range can be open, and the class does not
        /// check that FromDate precedes ToDate.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string FleetOffice { get; set; }
        [DataMember]
        public string FlvId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public bool FltDeleted { get; set; }
    }
}
