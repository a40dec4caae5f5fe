/*
 * Wraps a list of per-month incident totals of the shared IncidentMonthTotal contract type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class ObsNMMonthSummary
    {
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.Vessel.IncidentMonthTotal> MonthTotal { get; set; }
    }
}
