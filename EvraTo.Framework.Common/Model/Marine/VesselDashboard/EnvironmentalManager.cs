/*
 * Holds a dashboard's emission and efficiency figures as a data contract. The four emissions are
 * float, while EEOI, the derived values and Transportation are decimal, so mixing the two in
 * arithmetic needs an explicit cast.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class EnvironmentalManager
    {
        [DataMember]
        public float NoEmission { get; set; }
        [DataMember]
        public float SoxEmission { get; set; }
        [DataMember]
        public float Co2Emission { get; set; }
        [DataMember]
        public float Pmemission { get; set; }
        [DataMember]
        public decimal EEOI { get; set; }
        [DataMember]
        public decimal DerivedEmission { get; set; }
        [DataMember]
        public decimal DerivedEEOI { get; set; }
        [DataMember]
        public decimal Transportation { get; set; }
    }
}
