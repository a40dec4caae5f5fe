/*
 * Names one port by PrtId and PrtName, with its CntId. VescertificateDetails carries it as Port.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class PortDetails
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string PrtName { get; set; }
    }
}
