/*
 * Serializable response row describing one cash account mapping as read back: the chart detail
 * (ChdId, ChdDesc), the OtaId and AccId it links, the transaction and its type, the account type,
 * split and deletion flags, and the transaction account type id with its description. It has more
 * fields than the VesselCashAccountCodeMappingDetails row used for saving, so copying a row into
 * that save shape drops PsnId, OblId and the description fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselOnboardCrew
{
    [DataContract]
    public class VesselCashAccountMappingResponse
    {
        [DataMember]
        public string ChdId { get; set; }
        [DataMember]
        public string OtaId { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string ChdDesc { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
        [DataMember]
        public string Transaction { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public bool IsSplitTransaction { get; set; }
        [DataMember]
        public string OblId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string TransactionAccountTypeId { get; set; }
        [DataMember]
        public string TransactionAccountTypeDesc { get; set; }
    }
}
