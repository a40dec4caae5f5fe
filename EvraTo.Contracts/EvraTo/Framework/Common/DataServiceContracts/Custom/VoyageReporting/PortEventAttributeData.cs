/*
 * Carries one attribute with its RobType id, display name and AttributeType. Value is nullable, so
 * a missing reading is null, not zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortEventAttributeData
    {
        [DataMember]
        public string RobType { get; set; }
        [DataMember]
        public string RobTypeName { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public string AttributeType { get; set; }
    }
}
