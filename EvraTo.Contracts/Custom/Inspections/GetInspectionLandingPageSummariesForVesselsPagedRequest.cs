/*
 * Request with a list of vessel ids and a start and end date; the dates are not nullable, so unset
 * values are DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class GetInspectionLandingPageSummariesForVesselsPagedRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
