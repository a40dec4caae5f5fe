/*
 * Describes one received order line: receive date, line number, ordered, received and damaged
 * quantities with a damage remark, incorrect-item and poor-quality markers, a status, a document
 * count and ids.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class WHOrderLineResponse
    {
        [DataMember]
        public int? DocumentCount { get; set; }
        [DataMember]
        public DateTime? RodDateReceived { get; set; }
        /// <summary>
        /// RodIncorrectItem and RodPoorQuality are nullable bytes rather than bools, so their type
        /// allows values beyond 0 and 1.
        /// </summary>
        [DataMember]
        public byte? RodIncorrectItem { get; set; }
        [DataMember]
        public int? RodLineNumber { get; set; }
        [DataMember]
        public byte? RodPoorQuality { get; set; }
        [DataMember]
        public int? RodQuantityDamaged { get; set; }
        [DataMember]
        public int? RodQuantityOrdered { get; set; }
        /// <summary>
        /// This member is serialized under the name RodQuantityRecieved as spelled, so senders must
        /// match that spelling.
        /// </summary>
        [DataMember]
        public int? RodQuantityRecieved { get; set; }
        [DataMember]
        public PurchaseOrderStatus? RodStatus { get; set; }
        [DataMember]
        public string RodQuantityDamagedRemark { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string RodId { get; set; }
    }
}
