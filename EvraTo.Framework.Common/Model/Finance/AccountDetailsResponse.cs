/*
 * Serializable account record. It holds the ACC_ID, its CHD_ID and CHD_Desc, the currency id and
 * currency type, and seven auxiliary strings: claims, the first and third general slots,
 * nationality, rank, seasonal and vessel. Every member is a string, so no member here has a typed
 * or nullable value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountDetailsResponse
    {
        [DataMember]
        public string ACC_ID { get; set; }
        [DataMember]
        public string AuxClaims { get; set; }
        [DataMember]
        public string AuxGen1 { get; set; }
        [DataMember]
        public string AuxGen3 { get; set; }
        [DataMember]
        public string AuxNationality { get; set; }
        [DataMember]
        public string AuxRank { get; set; }
        [DataMember]
        public string AuxSeasonal { get; set; }
        [DataMember]
        public string AuxVessel { get; set; }
        [DataMember]
        public string CurrType { get; set; }
        [DataMember]
        public string CHD_Desc { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string CHD_ID { get; set; }
    }
}
