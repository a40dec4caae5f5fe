/*
 * Describes one mapping between a pay scale item and an account code for a client, with
 * cancellation, deduction and comment flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayScaleAccountMappingDetail
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountDecription { get; set; }
        [DataMember]
        public string ClientIdentifier { get; set; }
        [DataMember]
        public string PayScaleAccountMappingId { get; set; }
        [DataMember]
        public string PayScaleItemId { get; set; }
        [DataMember]
        public string PayScaleItemName { get; set; }
        /// <summary>
        /// AccountCodeId sits beside AccountCode and its description, so a row carries both the
        /// identifier and the display values.
        /// </summary>
        [DataMember]
        public string AccountCodeId { get; set; }
        /// <summary>
        /// IsCancelled is a plain bool, while Deduction and IsCommentRequiredInPortage below are
        /// nullable and can be null.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public bool? Deduction { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public bool? IsCommentRequiredInPortage { get; set; }
        [DataMember]
        public string ClientPayscaleItemAccountingName { get; set; }
        /// <summary>
        /// This is a plain bool and reads false when unset.
        /// </summary>
        [DataMember]
        public bool IsSumTransaction { get; set; }
    }
}
