/*
 * Carries the management contacts for a vessel: planning manager, planning office, superintendent
 * and technical office. Each is a display name paired with its id, and all eight are strings that
 * may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TORVALIXVesselManagementDetails
    {
        [DataMember]
        public string PlanningManager { get; set; }
        [DataMember]
        public string PlanningManagerId { get; set; }
        [DataMember]
        public string PlanningOffice { get; set; }
        [DataMember]
        public string PlanningOfficeId { get; set; }
        [DataMember]
        public string Superintendent { get; set; }
        [DataMember]
        public string SuperintendentId { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
    }
}
