/*
 * Carries a vesId and vesselname pair, serialized under those exact lowercase names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class PSCRisk
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string vesselname { get; set; }
    }
}
