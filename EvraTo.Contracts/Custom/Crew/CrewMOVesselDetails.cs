/*
 * Data contract summarising one vessel for a mobilisation view: identity, type, client, IMO
 * number, technical office, flag, management id, and planning cell and manager, followed by
 * headcounts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMOVesselDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string Client { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string VesselPlanningCell { get; set; }
        [DataMember]
        public string VesselPlanningCellManager { get; set; }
        [DataMember]
        public int TotalOfficers { get; set; }
        [DataMember]
        public int TotalRatings { get; set; }
        [DataMember]
        public int TotalTrainees { get; set; }
        [DataMember]
        public int TotalCellOnBoard { get; set; }
        [DataMember]
        public int TotalVesselOnBoard { get; set; }
    }
}
