/*
 * Budget line for crew training costs with ids, quantity, cost, total cost, sort order, remarks
 * and an active flag, serialized without logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class BudgetCrewTrainingCostsMain
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string BtcBudId { get; set; }
        [DataMember]
        public decimal? BtcCost { get; set; }
        [DataMember]
        public string BtcCtsId { get; set; }
        [DataMember]
        public string BtcId { get; set; }
        [DataMember]
        public int? BtcQuantity { get; set; }
        [DataMember]
        public string BtcRemarks { get; set; }
        [DataMember]
        public string BtcScoId { get; set; }
        [DataMember]
        public decimal? BtcSortOrder { get; set; }
        /// <summary>
        /// BtcTotalCost is stored, not computed from BtcCost and BtcQuantity, so a writer that
        /// changes either one must set it too. For example, 3 at 150.00 needs 450.00.
        /// </summary>
        [DataMember]
        public decimal? BtcTotalCost { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        /// <summary>
        /// Nullable bool, so null is a third state besides true and false.
        /// </summary>
        [DataMember]
        public bool? Isactive { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string CtsName { get; set; }
        [DataMember]
        public string AccName { get; set; }
    }
}
