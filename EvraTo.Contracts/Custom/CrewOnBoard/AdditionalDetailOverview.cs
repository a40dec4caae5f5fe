/*
 * Collects dashboard counts and amounts for crew change, cash advance, deductions, allotments and
 * planning into one serializable contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class AdditionalDetailOverview
    {
        [DataMember]
        public int CrewChangeOnboard { get; set; }
        [DataMember]
        public int CrewChangePlanned { get; set; }
        [DataMember]
        public int CrewChangeSignOffDue { get; set; }
        [DataMember]
        public int CrewChangeSignOffOD { get; set; }
        [DataMember]
        public int CashAdvanceNoOfPendingRequest { get; set; }
        /// <summary>
        /// Amounts are decimal and counts are int, all non-nullable, so a missing figure arrives as
        /// zero.
        /// </summary>
        [DataMember]
        public decimal CashAdvanceAmount { get; set; }
        [DataMember]
        public decimal DeductionSlopchest { get; set; }
        [DataMember]
        public decimal DeductionMailTelecom { get; set; }
        [DataMember]
        public decimal DeductionCashAdvance { get; set; }
        [DataMember]
        public decimal DeductionOthers { get; set; }
        /// <summary>
        /// DeductionTotal is set on its own; this class does not derive it from the four deduction
        /// amounts above.
        /// </summary>
        [DataMember]
        public decimal DeductionTotal { get; set; }
        [DataMember]
        public int AllotmentsAwaitingApprovalTotal { get; set; }
        [DataMember]
        public int AllotmentsApproved { get; set; }
        [DataMember]
        public int PlanningAvailabilityRequest { get; set; }
        [DataMember]
        public int PlanningNANAwaitingResponse { get; set; }
    }
}
