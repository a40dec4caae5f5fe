using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Vessel
{
    [DataContract]
    public class EumrvConsumptionEmissionDetail
    {
        [DataMember]
        public DateTime? CO2Emission { get; set; }
        [DataMember]
        public DateTime? FuelConsumption { get; set; }
    }
}
