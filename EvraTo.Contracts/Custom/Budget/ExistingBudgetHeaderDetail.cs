/*
 * Holds the header fields of an existing budget as a data contract. It pairs identifiers with
 * display texts, such as VesselOwnerId with VesselOwnerDescription.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class ExistingBudgetHeaderDetail
    {
        [DataMember]
        public int BudgetCrewCompCount { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselImoNumber { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string BudgetType { get; set; }
        [DataMember]
        public string ChartOfAccount { get; set; }
        [DataMember]
        public string ChartOfAccountId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// BudgetStartDate and BudgetEndDate are non-nullable, so they hold DateTime.MinValue when
        /// not set. BudgetDays and BudgetMonths are stored separately and are not derived from the
        /// dates here.
        /// </summary>
        [DataMember]
        public DateTime BudgetStartDate { get; set; }
        [DataMember]
        public DateTime BudgetEndDate { get; set; }
        [DataMember]
        public int BudgetDays { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
        /// <summary>
        /// BudgetMonths is decimal while BudgetYear and BudgetDays are int, so only the month count
        /// can be fractional.
        /// </summary>
        [DataMember]
        public decimal BudgetMonths { get; set; }
        [DataMember]
        public string VesselOwnerId { get; set; }
        [DataMember]
        public string VesselOwnerDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string BudgetStatusId { get; set; }
        [DataMember]
        public string BudgetHeaderId { get; set; }
    }
}
