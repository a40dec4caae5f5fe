/*
 * Selects sea rule regions by a MapRegionType string and two flags, IsActive and IsFetchSetWise,
 * both false by default.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselENVMAN
{
    [DataContract]
    public class GetSeaRuleRegionwithCoordinatesRequest
    {
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsFetchSetWise { get; set; }
        [DataMember]
        public string MapRegionType { get; set; }
    }
}
