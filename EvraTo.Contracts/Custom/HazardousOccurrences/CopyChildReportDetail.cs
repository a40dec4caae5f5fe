/*
 * Chooses which sections are copied from a parent report into one child report on a vessel. Each
 * bool switches one section on, and all of them default to false when omitted, so an empty request
 * copies nothing.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class CopyChildReportDetail
    {
        [DataMember]
        public string ChildReportId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool CopyWitnessStatement { get; set; }
        [DataMember]
        public bool CopyInjuredPersonStatement { get; set; }
        [DataMember]
        public bool CopyAction { get; set; }
        [DataMember]
        public bool CopyNotification { get; set; }
        [DataMember]
        public bool CopyShipFinding { get; set; }
        /// <summary>
        /// Property names serve as serialized names, so renaming CopyQuestionaire would change the
        /// contract.
        /// </summary>
        [DataMember]
        public bool CopyQuestionaire { get; set; }
        [DataMember]
        public bool CopyDirectCause { get; set; }
        [DataMember]
        public bool CopyRootCause { get; set; }
        [DataMember]
        public bool CopyInvestigationFinding { get; set; }
    }
}
