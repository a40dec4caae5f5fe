/*
 * Carries five integer counts for a vessel dashboard's management-of-change summary as a
 * serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselDashboard
{
    /// <summary>
    /// With DataContract, only properties marked DataMember are serialized, so a new count needs
    /// that attribute.
    /// </summary>
    [DataContract]
    public class ManagementOfChange
    {
        [DataMember]
        public int TempOpenCount { get; set; }
        [DataMember]
        public int PermOpenCount { get; set; }
        [DataMember]
        public int OfficeAwaitingApprovalCount { get; set; }
        [DataMember]
        public int ClosedInLast3MonthsCount { get; set; }
        [DataMember]
        public int ApprovedByOfficeCount { get; set; }
    }
}
