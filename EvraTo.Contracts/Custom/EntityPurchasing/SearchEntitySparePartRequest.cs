/*
 * Search criteria for spare parts within a company and EppId, matched by part name, maker
 * reference and drawing position.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SearchEntitySparePartRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// An int rather than a bool, and this type gives its values no meaning. An omitted value
        /// reads as 0.
        /// </summary>
        [DataMember]
        public int Critical { get; set; }
    }
}
