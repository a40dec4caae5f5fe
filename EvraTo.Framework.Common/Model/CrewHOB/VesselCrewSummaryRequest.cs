/*
 * Request for a vessel's crew summary within a HOB report, scoped by CplId, HrpId, VesselId and a
 * date range. Both dates are non-nullable, so a date that isn't sent becomes DateTime.MinValue.
 * RefreshUnconfirmedCrew and ResetCrewDetailsForHobReport are false unless sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class VesselCrewSummaryRequest
    {
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public DateTime HobReportEndDate { get; set; }
        [DataMember]
        public DateTime HobReportStartDate { get; set; }
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool RefreshUnconfirmedCrew { get; set; }
        [DataMember]
        public bool ResetCrewDetailsForHobReport { get; set; }
    }
}
