/*
 * Serializable reply row of one purchase basket entry: its EpbId, the EpiId and EppId it refers to
 * plus EppIdMain, who created it and when, a remark, and the requested quantity, which is null
 * when not given.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase.Item
{
    [DataContract]
    public class EntPurchaseBasketResponse
    {
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string EpbCreatedBy { get; set; }
        [DataMember]
        public DateTime? EpbCreatedOn { get; set; }
        [DataMember]
        public string EpbId { get; set; }
        [DataMember]
        public string EpbRemark { get; set; }
        [DataMember]
        public int? EpbRequestedQuantity { get; set; }
        [DataMember]
        public string EppIdMain { get; set; }
    }
}
