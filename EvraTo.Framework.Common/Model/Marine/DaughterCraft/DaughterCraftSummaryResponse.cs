/*
 * Gathers a daughter craft's dashboard summary into one flat serializable record. It holds
 * identity and build details, the assignment, the current leg between two ports, the current
 * activity, port-setup flags, distances and sailing time, and counts of work orders, defects,
 * certificates and inspection findings. Nothing here computes or checks a value.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftSummaryResponse
    {
        [DataMember]
        public string CraftId { get; set; }
        [DataMember]
        public string CraftName { get; set; }
        [DataMember]
        public string CraftImoNumber { get; set; }
        [DataMember]
        public string CraftType { get; set; }
        [DataMember]
        public DateTime? CraftBuildDate { get; set; }
        /// <summary>
        /// Age is carried as text and is not computed from CraftBuildDate here, so the two agree
        /// only if the sender fills both consistently.
        /// </summary>
        [DataMember]
        public string CraftAge { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        /// <summary>
        /// The From* and To* members form two parallel sets for the two ends of the leg, each with
        /// its own id, name, date, status, country code and alert flag.
        /// </summary>
        [DataMember]
        public string FromPortId { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public string ToPortId { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string FromStatus { get; set; }
        [DataMember]
        public string ToStatus { get; set; }
        [DataMember]
        public string FromCntCode { get; set; }
        [DataMember]
        public string ToCntCode { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string ActivityType { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        /// <summary>
        /// These flags are bool?, so null (not supplied) stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsSeaPassageEvent { get; set; }
        [DataMember]
        public bool? FromPortAlertAdded { get; set; }
        [DataMember]
        public bool? ToPortAlertAdded { get; set; }
        [DataMember]
        public bool? CompanyPortMapped { get; set; }
        [DataMember]
        public bool? PortAgentMapped { get; set; }
        [DataMember]
        public bool? PortServiceMapped { get; set; }
        [DataMember]
        public string ExternalSourceName { get; set; }
        [DataMember]
        public string ActivityStatusName { get; set; }
        [DataMember]
        public string PlkIdActivityStatus { get; set; }
        /// <summary>
        /// float? keeps only about seven significant digits, so large distances lose fractional
        /// precision.
        /// </summary>
        [DataMember]
        public float? EstimatedDistance { get; set; }
        [DataMember]
        public float? TotalDistance { get; set; }
        [DataMember]
        public string TimeSailed { get; set; }
        [DataMember]
        public DateTime? LastReportedEvent { get; set; }
        [DataMember]
        public DateTime? DateOfArrival { get; set; }
        /// <summary>
        /// Unlike the nullable members above, these counts are plain int, so a count the sender
        /// never set arrives as 0 and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public int WorkOrderOverdueCount { get; set; }
        [DataMember]
        public int WorkOrderDueCount { get; set; }
        [DataMember]
        public int DefectOverdueCount { get; set; }
        [DataMember]
        public int DefectOpenCount { get; set; }
        [DataMember]
        public int CertificateOverdueCount { get; set; }
        [DataMember]
        public int CertificateInRangeCount { get; set; }
        [DataMember]
        public int InspectionFindingOutstandingCount { get; set; }
        [DataMember]
        public int InspectionFindingOverdueCount { get; set; }
    }
}
