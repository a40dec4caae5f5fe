/*
 * Returns a BillingInputAuxListResponse alongside an account id, a description, a nullable amount
 * and a nullable count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CompleteAuxCodeResponse
    {
        [DataMember]
        public BillingInputAuxListResponse AuxDetails { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        /// <summary>
        /// Nullable, so a missing count stays null instead of reading as zero.
        /// </summary>
        [DataMember]
        public int? AuxCnt { get; set; }
        [DataMember]
        public string Desc { get; set; }
    }
}
