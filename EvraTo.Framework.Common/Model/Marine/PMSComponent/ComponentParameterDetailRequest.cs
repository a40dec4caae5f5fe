/*
 * Serializable request carrying two string id lists, MlaIds and PtrIds, for component parameter
 * details; either list may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class ComponentParameterDetailRequest
    {
        [DataMember]
        public List<string> MlaIds { get; set; }
        [DataMember]
        public List<string> PtrIds { get; set; }
    }
}
