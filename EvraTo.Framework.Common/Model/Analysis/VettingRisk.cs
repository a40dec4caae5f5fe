/*
 * Carries vesId and vesselname, as PSCRisk does, plus an Ops3TypeId string, all serializable.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class VettingRisk
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string vesselname { get; set; }
        [DataMember]
        public string Ops3TypeId { get; set; }
    }
}
