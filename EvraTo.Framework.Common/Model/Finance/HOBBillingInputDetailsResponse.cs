/*
 * One billing input detail line with ids, an account code, nullable amounts, rate, quantity and
 * date, and text-plus-id pairs for category, nationality, rank and service type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBillingInputDetailsResponse
    {
        [DataMember]
        public string HBI_ID { get; set; }
        [DataMember]
        public string HVS_ID { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        /// <summary>
        /// The amounts, rate and quantity are all nullable, so null marks an absent value apart
        /// from 0; decimal keeps base-10 values exact, so 0.10 stays 0.10.
        /// </summary>
        [DataMember]
        public decimal? BaseAmt { get; set; }
        [DataMember]
        public DateTime? BillingDate { get; set; }
        [DataMember]
        public decimal? HBI_PerItemRate { get; set; }
        /// <summary>
        /// Each descriptive field here pairs a text with a separate id member; both are free
        /// strings, and this type enforces no link between them.
        /// </summary>
        [DataMember]
        public string HOBCategory { get; set; }
        [DataMember]
        public string HOBCategoryId { get; set; }
        [DataMember]
        public string HOBCurId { get; set; }
        [DataMember]
        public string HOBNationality { get; set; }
        [DataMember]
        public string HOBNationalityId { get; set; }
        [DataMember]
        public string HOBRank { get; set; }
        [DataMember]
        public string HOBRankId { get; set; }
        [DataMember]
        public decimal? OriginalAmt { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public string ServiceType { get; set; }
        [DataMember]
        public string ServiceTypeId { get; set; }
        [DataMember]
        public string VesselAux { get; set; }
    }
}
