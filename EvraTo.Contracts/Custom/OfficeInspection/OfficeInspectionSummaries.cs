using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.OfficeInspection
{
    [DataContract]
    public class OfficeInspectionSummaries
    {
        [DataMember]
        public string FindingsOutstanding { get; set; }
        [DataMember]
        public string FindingsOverdue { get; set; }
        [DataMember]
        public string InspectionsDue { get; set; }
        [DataMember]
        public string InspectionsOverdue { get; set; }
        [DataMember]
        public string InspectionsWithFindingsOutstanding { get; set; }
        [DataMember]
        public string InspectionsWithFindingsOverdue { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public string RiskProfile { get; set; }
        [DataMember]
        public string ShipMaster { get; set; }
        [DataMember]
        public string TotalActions { get; set; }
        [DataMember]
        public string TotalFindings { get; set; }
        [DataMember]
        public string TotalInspections { get; set; }
        [DataMember]
        public string VesselAge { get; set; }
        [DataMember]
        public string VesselBuilt { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public VesselType VesselType { get; set; }
    }
}
