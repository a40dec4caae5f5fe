/*
 * Holds one row of a crew experience report by vessel type, with the day count kept as a string
 * and nullable start and end dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class CrewExperienceDetailResponse
    {
        [DataMember]
        public string ExperienceInDays { get; set; }

        [DataMember]
        public string VesselType { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }
    }
}
