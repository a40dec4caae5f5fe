/*
 * Request with a list of office ids and a start and end date; the dates are not nullable, so unset
 * values are DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class GetInspectionLandingPageSummariesForOfficesPagedRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public List<string> OfficeIds { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
    }
}
