/*
 * Holds a major and a minor version as two strings in a data contract; neither is parsed or
 * checked here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentVersionDetails
    {
        [DataMember]
        public string MajorVersion { get; set; }
        [DataMember]
        public string MinorVersion { get; set; }
    }
}
