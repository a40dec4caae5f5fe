/*
 * Carries one budget line per account code as a data contract. Only the [DataMember] properties
 * are serialized. None sets Name or Order, so with DataContractSerializer each property travels
 * under its own name, in alphabetical order. Renaming a property therefore changes the wire
 * format.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class ExistingBudgetDetailResponse
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public int ChdSequenceNumber { get; set; }
        [DataMember]
        public bool IsPosting { get; set; }
        [DataMember]
        public decimal DailyAmount { get; set; }
        [DataMember]
        public decimal MonthlyAmount { get; set; }
        [DataMember]
        public decimal BudgetTotalAmount { get; set; }
        [DataMember]
        public decimal BudgetFinalTotalAmount { get; set; }
        [DataMember]
        public decimal AdjustmentAmount { get; set; }
        /// <summary>
        /// The four quarter amounts and the four quarter percentages are independent values.
        /// Nothing in this class checks that they sum to BudgetFinalTotalAmount or to 100.
        /// </summary>
        [DataMember]
        public decimal Quarter1Amount { get; set; }
        [DataMember]
        public decimal Quarter2Amount { get; set; }
        [DataMember]
        public decimal Quarter3Amount { get; set; }
        [DataMember]
        public decimal Quarter4Amount { get; set; }
        [DataMember]
        public decimal Quarter1Percentage { get; set; }
        [DataMember]
        public decimal Quarter2Percentage { get; set; }
        [DataMember]
        public decimal Quarter3Percentage { get; set; }
        [DataMember]
        public decimal Quarter4Percentage { get; set; }
    }
}
