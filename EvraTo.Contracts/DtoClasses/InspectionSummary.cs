/*
 * Carries one inspection's summary as a data contract. DataContractSerializer writes only the
 * [DataMember] properties, each under its property name, and because no Order is set it writes
 * them in alphabetical order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InspectionSummary
    {
        [DataMember]
        public DateTime? DateFrom { get; set; }
        /// <summary>
        /// VesId and VesselId are separate members, and nothing in the class keeps them equal.
        /// </summary>
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? InspectionDate { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public DateTime? DateClosed { get; set; }
        [DataMember]
        public DateTime? InspectionEndDate { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public DateTime? NextVisitDue { get; set; }
        [DataMember]
        public DateTime? VesselManagementStart { get; set; }
        /// <summary>
        /// Totalfindings, TotalOutstanding and TotalOverdue are non-nullable ints. A sender that
        /// omits one therefore yields 0, and a true zero count cannot be told apart from a count
        /// that was never sent.
        /// </summary>
        [DataMember]
        public int Totalfindings { get; set; }
        [DataMember]
        public int TotalOutstanding { get; set; }
        [DataMember]
        public int TotalOverdue { get; set; }
    }
}
