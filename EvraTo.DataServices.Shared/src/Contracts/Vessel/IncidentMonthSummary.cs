/*
 * Groups a vessel id with its list of IncidentMonthTotal counts. The list is null when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class IncidentMonthSummary
    {
        [DataMember]
        public List<IncidentMonthTotal> MonthTotal { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
