/*
 * Serializable record of who moved a purchase order through each stage and when. Each stage is a
 * name-and-date pair, covering creation, request, authorisation, ordering, due delivery and
 * receipt, plus the enquiry and quote stages. Every date is nullable, so a stage that has not been
 * reached can carry no date. Nothing here ties a name to its date, so either one can be set
 * without the other.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.EntityPo
{
    [DataContract]
    public class PurchaseOrderProgressDetailResponse
    {
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Null while the stage has no recorded time; the same holds for each date member that
        /// follows.
        /// </summary>
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public string AuthoriseBy { get; set; }
        [DataMember]
        public DateTime? AuthoriseDate { get; set; }
        [DataMember]
        public string OrderBy { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string DueForDeliveryBy { get; set; }
        [DataMember]
        public DateTime? DueForDeliveryDate { get; set; }
        [DataMember]
        public string ReceivedBy { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string ConvertToEnquireBy { get; set; }
        [DataMember]
        public DateTime? ConvertToEnquireDate { get; set; }
        [DataMember]
        public string EnquireInProgressBy { get; set; }
        [DataMember]
        public DateTime? EnquireInProgressDate { get; set; }
        [DataMember]
        public string QuoteAvailableBy { get; set; }
        [DataMember]
        public DateTime? QuoteAvailableDate { get; set; }
    }
}
