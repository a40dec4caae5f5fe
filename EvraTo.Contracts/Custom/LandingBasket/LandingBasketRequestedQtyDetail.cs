/*
 * Records one requested quantity: when and by whom it was requested, the source and UI source with
 * their descriptions, and remarks.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingBasket
{
    [DataContract]
    public class LandingBasketRequestedQtyDetail
    {
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string SourceDescription { get; set; }
        [DataMember]
        public string MlaIdUISource { get; set; }
        [DataMember]
        public string UISourceDescription { get; set; }
        /// <summary>
        /// RequestedQuantity is nullable, so an entry may carry no quantity at all.
        /// </summary>
        [DataMember]
        public int? RequestedQuantity { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}
