/*
 * Search filters for spare parts, sent as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.LL
{
    [DataContract]
    public class SpareExplorerSearchRequest
    {
        /// <summary>
        /// This is an int, so an unset criticality reads as 0.
        /// </summary>
        [DataMember]
        public int Criticality { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// IsCertificateRequired and IsDangerousGoods are ints, not bools, so they can carry more
        /// than two values; an unset value means 0.
        /// </summary>
        [DataMember]
        public int IsCertificateRequired { get; set; }
        [DataMember]
        public int IsDangerousGoods { get; set; }
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public string PartTypeValue { get; set; }
        [DataMember]
        public string PlateSheetNo { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
