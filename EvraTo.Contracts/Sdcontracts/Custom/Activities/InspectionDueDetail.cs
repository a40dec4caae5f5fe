/*
 * Holds a vessel's last inspection end date, next due date and last inspection id for
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.Custom.Activities
{
    [DataContract]
    public class InspectionDueDetail
    {
        [DataMember]
        public DateTime? LastOccuredEnd { get; set; }
        [DataMember]
        public DateTime? NextDue { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string LastOccurranceInspectionId { get; set; }
        /// <summary>
        /// These two properties are static: every instance shares one value, and they are not
        /// serialized with an instance.
        /// </summary>
        public static string InspectionType { get; set; }
        public static string TechFleetName { get; set; }
    }
}
