/*
 * Reports one validation error for a crew entry in a ZENNOZA multi-type bulk adjustment, with the
 * crew member's name, rank description and identifiers.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ValidateZENNOZAMultiTypeBulkAdjustmentResponse
    {
        [DataMember]
        public string ErrorDescription { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string CrewFullName { get; set; }
        [DataMember]
        public string PcnId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// This is non-nullable, so it reads false whenever the serialized data leaves it out.
        /// </summary>
        [DataMember]
        public bool IsExtraCrew { get; set; }
    }
}
