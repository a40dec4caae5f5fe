/*
 * One step of a form's rating scale, linked to its form by AfmId and identified by AslId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalScaleFactor
    {
        [DataMember]
        public bool? IsMandatory { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// SequenceNumber and Value are separate nullable ints; nothing here derives one from the
        /// other, so step 2 may carry any Value.
        /// </summary>
        [DataMember]
        public int? SequenceNumber { get; set; }
        [DataMember]
        public int? Value { get; set; }
        [DataMember]
        public string AslId { get; set; }
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
