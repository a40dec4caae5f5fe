/*
 * The identifier, name and attribute type of one pay scale item; the attribute type is carried
 * here as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ContributionTypeResponse
    {
        [DataMember]
        public string PayScaleItemId { get; set; }
        [DataMember]
        public string PayScaleItemName { get; set; }
        [DataMember]
        public string PayscaleAttributeType { get; set; }
    }
}
