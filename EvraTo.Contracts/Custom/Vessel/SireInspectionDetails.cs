/*
 * Holds one SIRE inspection record: date, company and port, vessel IMO and name, office, a numeric
 * type and a matched id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class SireInspectionDetails
    {
        [DataMember]
        public DateTime? InspectionDate { get; set; }
        [DataMember]
        public string SireId { get; set; }
        [DataMember]
        public string VesselImo { get; set; }
        [DataMember]
        public string InspectionCompany { get; set; }
        [DataMember]
        public string InspectionPort { get; set; }
        [DataMember]
        public string SireOfficeId { get; set; }
        /// <summary>
        /// UInt16 is unsigned and non-nullable, so values run from 0 to 65535 and an omitted value
        /// reads 0.
        /// </summary>
        [DataMember]
        public System.UInt16 Type { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string InspectionCompanyId { get; set; }
        [DataMember]
        public string MatchedId { get; set; }
    }
}
