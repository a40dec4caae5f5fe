/*
 * Reports one unbalanced journal: its company, company currency, voucher and journal type, and the
 * BalanceDifference amount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UnbalanceJournalDetailResponse
    {
        /// <summary>
        /// A double, not a decimal, so the difference carries binary floating-point rounding.
        /// </summary>
        [DataMember]
        public double BalanceDifference { get; set; }
        [DataMember]
        public string COY_ID { get; set; }
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public string Glt_Voucher { get; set; }
        [DataMember]
        public string JRN_TYPE { get; set; }
    }
}
