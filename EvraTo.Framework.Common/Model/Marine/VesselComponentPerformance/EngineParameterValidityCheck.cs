/*
 * Pairs engine details with a validity result; IsValid is nullable, so null stays apart from
 * false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class EngineParameterValidityCheck
    {
        [DataMember]
        public List<object> EngineDetails { get; set; }
        [DataMember]
        public bool? IsValid { get; set; }
    }
}
