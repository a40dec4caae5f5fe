/*
 * Summarizes an order as a data contract: an id and description pair, counts, notes, an expected
 * date, and hazard and declaration flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderSummaryDetail
    {
        [DataMember]
        public string SopId { get; set; }
        [DataMember]
        public string SopDesc { get; set; }
        /// <summary>
        /// The counts are plain ints that default to 0. They are stored values, not computed from
        /// any list.
        /// </summary>
        [DataMember]
        public int OrderLineCount { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        [DataMember]
        public int MemoCount { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public DateTime? ExpectedDate { get; set; }
        [DataMember]
        public bool HasMaterialDeclarationReceived { get; set; }
        [DataMember]
        public bool IsHazardousOrder { get; set; }
        /// <summary>
        /// The only nullable count in this class, so null here is kept apart from 0.
        /// </summary>
        [DataMember]
        public int? AccessotyWorks { get; set; }
    }
}
