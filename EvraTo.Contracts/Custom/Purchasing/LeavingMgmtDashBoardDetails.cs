/*
 * Carries one row of a leaving-management dashboard as a WCF data contract: identifiers and names,
 * two nullable end dates, and a set of integer counts. Every property is a [DataMember], so
 * DataContractSerializer writes all of them under their property names. Because no Order is given,
 * they are written in alphabetical order rather than source order, so renaming a property changes
 * both its wire name and its position.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class LeavingMgmtDashBoardDetails
    {
        [DataMember]
        public string ResponsibleOffice { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no estimated or actual end date. The non-nullable count
        /// fields instead arrive as 0 when the sender omits them.
        /// </summary>
        [DataMember]
        public DateTime? EstManagementEndDate { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public int InvoiceComparatorCount { get; set; }
        [DataMember]
        public int StatusDWCount { get; set; }
        [DataMember]
        public int StatusOXCount { get; set; }
        [DataMember]
        public int StatusPFCount { get; set; }
        [DataMember]
        public int OpenAccrualCount { get; set; }
        [DataMember]
        public int StatusSWCount { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CoyCur { get; set; }
        [DataMember]
        public int NonPOCount { get; set; }
        [DataMember]
        public int RentedSparesCount { get; set; }
        [DataMember]
        public int OpenContractCount { get; set; }
    }
}
