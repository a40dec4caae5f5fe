/*
 * Names one vessel and an attribute type string for an external document implementation.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class ExternalDocumentImplementationDetail
    {
        [DataMember]
        public string AttributeType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
