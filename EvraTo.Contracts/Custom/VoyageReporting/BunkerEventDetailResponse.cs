/*
 * Describes one bunker event line: the quantity in Value, the tank and grade it applies to, its
 * RobTypeId, and related lookup ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class BunkerEventDetailResponse
    {
        /// <summary>
        /// Value is nullable, so a line with no recorded quantity stays distinct from one whose
        /// quantity is zero.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public bool? IsHighSulphurOilGradeType { get; set; }
        [DataMember]
        public string PpeId { get; set; }
        [DataMember]
        public string PbnId { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string GradeId { get; set; }
        [DataMember]
        public string RobTypeId { get; set; }
        [DataMember]
        public string GrdSpecification { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PlkIdBunkerActivtyType { get; set; }
    }
}
