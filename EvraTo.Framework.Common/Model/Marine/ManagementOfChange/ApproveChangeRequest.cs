/*
 * Request recording an approval decision on a change. It carries keys, a comment, the target
 * status, whether a budget is in place, and an estimated cost.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class ApproveChangeRequest
    {
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        /// <summary>
        /// BudgetInPlace is nullable, so an unanswered value differs from false. EstCost is text,
        /// so no numeric check happens in this contract.
        /// </summary>
        [DataMember]
        public bool? BudgetInPlace { get; set; }
        [DataMember]
        public string EstCost { get; set; }
        [DataMember]
        public string EstCostCurr { get; set; }
    }
}
