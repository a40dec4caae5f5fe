/*
 * Serializable response with one account's figures: nullable decimal amounts, an int budget, text
 * fields, string identifiers and one exclusion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class AccountDetailsForApproveResponse
    {
        [DataMember]
        public decimal? ProjectedAccrual { get; set; }
        [DataMember]
        public string AccountNo { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// This is an int, unlike the decimal amounts around it, so it cannot hold fractional
        /// values.
        /// </summary>
        [DataMember]
        public int? AllocatedBudget { get; set; }
        [DataMember]
        public decimal? NonPoAccrual { get; set; }
        [DataMember]
        public decimal? ActualSpend { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Not nullable, so an omitted value deserializes as false rather than null.
        /// </summary>
        [DataMember]
        public bool ExcludeFromOpexNonPO { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string ReasonId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public decimal? InvAccrual { get; set; }
        [DataMember]
        public decimal? InvLineAmt { get; set; }
        [DataMember]
        public decimal? PoAccrual { get; set; }
    }
}
