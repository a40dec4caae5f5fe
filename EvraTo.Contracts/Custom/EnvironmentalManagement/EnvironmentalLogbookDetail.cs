/*
 * Holds a logbook's lock date, status, type and vessel identifiers as a data contract;
 * LogbookLockDate is nullable, so a logbook with no lock date carries null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentalLogbookDetail
    {
        [DataMember]
        public DateTime? LogbookLockDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string EalIdAnnexure { get; set; }
    }
}
