/*
 * Describes one pay item on a payroll pay scale: its id, description, value, sequence and column,
 * flags for letters, deductions and totals, and seniority options. It also holds fields prefixed
 * Old next to the current item id, description and column, plus a serial number. It is a plain
 * serializable contract with no behaviour.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PayRollPayScaleItemDetail
    {
        [DataMember]
        public bool IsRequiredForLetter { get; set; }
        [DataMember]
        public string PayItemDescription { get; set; }
        [DataMember]
        public string PayItemId { get; set; }
        /// <summary>
        /// The flags, sequence and value are nullable, so the sender can leave them unset, which is
        /// not the same as false or 0.
        /// </summary>
        [DataMember]
        public bool? IsDeduction { get; set; }
        [DataMember]
        public bool? IsNotIncludeInPayScaleTotal { get; set; }
        [DataMember]
        public int? PayItemSequence { get; set; }
        [DataMember]
        public string PayScaleColumnNumber { get; set; }
        [DataMember]
        public decimal? PayItemValue { get; set; }
        [DataMember]
        public int PayScalePayAttribute { get; set; }
        [DataMember]
        public bool IsSeniorityBandingsAdded { get; set; }
        [DataMember]
        public bool IsContractBasedSeniorityAdded { get; set; }
        /// <summary>
        /// The Old fields mirror PayItemId, PayItemDescription and PayScaleColumnNumber and are
        /// sent alongside them.
        /// </summary>
        [DataMember]
        public string OldPayItemId { get; set; }
        [DataMember]
        public string OldPayItemDescription { get; set; }
        [DataMember]
        public string OldColumnNumber { get; set; }
        [DataMember]
        public int SerialNumber { get; set; }
    }
}
