using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class AccountDetailsForApproveResponse
    {
        [DataMember]
        public decimal? ProjectedAccrual { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public int? AllocatedBudget { get; set; }
        [DataMember]
        public decimal? NonPoAccrual { get; set; }
        [DataMember]
        public string ActualSpend { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool ExcludeFromOpexNonPO { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string InvAccrual { get; set; }
        [DataMember]
        public string InvLineAmt { get; set; }
        [DataMember]
        public string PoAccrual { get; set; }
    }
}
