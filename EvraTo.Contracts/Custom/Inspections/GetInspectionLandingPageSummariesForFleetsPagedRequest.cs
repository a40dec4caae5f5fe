/*
 * Request with a list of fleet ids and a start and end date; the dates are not nullable, so unset
 * values are DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class GetInspectionLandingPageSummariesForFleetsPagedRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public List<string> FleetIds { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
    }
}
