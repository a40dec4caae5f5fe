/*
 * Summarizes, for a vessel and an inspection type, the fleet name, management start date,
 * interval, next due value and a start date.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.Custom.Activities
{
    [DataContract]
    public class InspectionsNeverDoneSummary
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string TechFleetName { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public string InspectionInterval { get; set; }
        /// <summary>
        /// NextDue is a string, unlike the DateTime? DateFrom, so any date here arrives already
        /// formatted.
        /// </summary>
        [DataMember]
        public string NextDue { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
    }
}
