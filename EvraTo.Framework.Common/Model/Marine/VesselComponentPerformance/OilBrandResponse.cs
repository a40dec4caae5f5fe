/*
 * Carries a single int BrandId, which reads 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class OilBrandResponse
    {
        [DataMember]
        public int BrandId { get; set; }
    }
}
