/*
 * One billing line keyed by HBI id, with a short code, CHD currency fields, HBA_ fields, an HBI
 * currency, a description, a quantity and a tax id; every member is a string except the nullable
 * decimal quantity.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBillingLinesByHBIIdResponse
    {
        /// <summary>
        /// The wire name HBI_Id differs in case from the request's HBI_ID, and data member names
        /// are case-sensitive, so the two do not bind to each other.
        /// </summary>
        [DataMember]
        public string HBI_Id { get; set; }
        [DataMember]
        public string AUO_ShortCode { get; set; }
        [DataMember]
        public string CHD_CurId { get; set; }
        [DataMember]
        public string CHD_CurrType { get; set; }
        [DataMember]
        public string HBA_AuxGen1 { get; set; }
        [DataMember]
        public string HBA_AuxGen2 { get; set; }
        [DataMember]
        public string HBA_AuxGen3 { get; set; }
        [DataMember]
        public string HBA_AuxVessel { get; set; }
        [DataMember]
        public string HBA_HFMC1 { get; set; }
        [DataMember]
        public string HBA_HFMC3 { get; set; }
        [DataMember]
        public string HBA_Nationality { get; set; }
        [DataMember]
        public string HBA_Rank { get; set; }
        [DataMember]
        public string HBA_Seasonal { get; set; }
        [DataMember]
        public string HBA_Vessel { get; set; }
        [DataMember]
        public string HBI_CurId { get; set; }
        [DataMember]
        public string HBI_Desc { get; set; }
        /// <summary>
        /// Decimal keeps fractional quantities such as 1.5 exact.
        /// </summary>
        [DataMember]
        public decimal? HBI_Qty { get; set; }
        [DataMember]
        public string HBI_TAX_ID { get; set; }
    }
}
