/*
 * Pairs an EttId with an EtxId; both strings stay null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class InvAdditionalDocumentDetails
    {
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
    }
}
