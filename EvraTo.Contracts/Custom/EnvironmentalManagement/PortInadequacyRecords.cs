/*
 * Describes one inadequacy line in a port report: the waste type, the problem, whether a facility
 * was available, volumes, and to whom it was reported.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class PortInadequacyRecords
    {
        [DataMember]
        public string ProblemEncountered { get; set; }
        /// <summary>
        /// Three states: true, false, or not answered.
        /// </summary>
        [DataMember]
        public bool? IssueReported { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value reads as its zero member.
        /// </summary>
        [DataMember]
        public EnvironmentCategoriesType Marpol { get; set; }
        [DataMember]
        public bool? PortFacilityAvailable { get; set; }
        /// <summary>
        /// Non-nullable decimal, so an unset value reads 0. DischargeRejectedVolume behaves the
        /// same way.
        /// </summary>
        [DataMember]
        public decimal MaxVolume { get; set; }
        [DataMember]
        public string ReportedTo { get; set; }
        [DataMember]
        public string ResponseRecord { get; set; }
        [DataMember]
        public string WasteType { get; set; }
        [DataMember]
        public string WasteTypeId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string EniId { get; set; }
        [DataMember]
        public string ProblemEncounteredId { get; set; }
        [DataMember]
        public decimal DischargeRejectedVolume { get; set; }
    }
}
