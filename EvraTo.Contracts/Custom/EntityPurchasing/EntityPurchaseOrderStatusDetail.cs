/*
 * Describes one purchase-order status entry, pairing EosId and PsoId with a description, an
 * optional sort position and three independent flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPurchaseOrderStatusDetail
    {
        [DataMember]
        public string EosId { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string PsoDescription { get; set; }
        /// <summary>
        /// Nullable decimal, so an entry may have no sort position.
        /// </summary>
        [DataMember]
        public decimal? SortOrder { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsOutstanding { get; set; }
        [DataMember]
        public bool IsInProgress { get; set; }
    }
}
