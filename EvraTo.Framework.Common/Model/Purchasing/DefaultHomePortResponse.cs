/*
 * One port given as an id, name, type, country and PortUnCode, all strings; Country holds text
 * here, not a nested country object.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class DefaultHomePortResponse
    {
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string PortUnCode { get; set; }
    }
}
