/*
 * Request contract whose only member is a list of StatusIds; null and empty lists serialize
 * differently.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitMaintainerRequest
    {
        [DataMember]
        public List<string> StatusIds { get; set; }
    }
}
