/*
 * Request contract that carries a list of lookup codes and an ImdId. Both are serialized as
 * DataContract members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class HazOccStatDetailRequest
    {
        [DataMember]
        public List<string> LookupCodes { get; set; }
        [DataMember]
        public string ImdId { get; set; }
    }
}
