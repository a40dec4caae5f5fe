/*
 * Request contract whose only member is the OrderId string, null if not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class GetLinkedDefectsByOrderIdRequest
    {
        [DataMember]
        public string OrderId { get; set; }
    }
}
