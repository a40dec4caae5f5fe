/*
 * Reply for a seafarer calendar event. It carries a SeafarerCalenderEventRequest together with
 * nullable start and end times and crew and service detail objects.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SeafarerCalenderEventDetailsResponse
    {
        [DataMember]
        public SeafarerCalenderEventRequest Request { get; set; }
        [DataMember]
        public DateTime? EndDateTime { get; set; }
        [DataMember]
        public DateTime? StartDateTime { get; set; }
        [DataMember]
        public CrewDetailResponse CrewDetail { get; set; }
        [DataMember]
        public CrewServiceDetailResponse CrewServiceDetail { get; set; }
    }
}
