/*
 * Request contract that carries one IedId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetEntityAuxiliaryDetailByIedIdRequest
    {
        [DataMember]
        public string IedId { get; set; }
    }
}
