/*
 * Pairs a form's AfmId with its AfmName; IsDefault is nullable, so null stays distinct from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalFormType
    {
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string AfmName { get; set; }
        [DataMember]
        public bool? IsDefault { get; set; }
    }
}
