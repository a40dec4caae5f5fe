/*
 * Returns one exported XML document as a name plus its content in a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class ExportEumrvXMLResponse
    {
        [DataMember]
        public string XmlName { get; set; }
        [DataMember]
        public string XmlData { get; set; }
    }
}
