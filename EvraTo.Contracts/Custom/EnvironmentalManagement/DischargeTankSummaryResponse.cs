using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class DischargeTankSummaryResponse
    {
        [DataMember]
        public Nullable<decimal> FreeCapacity { get; set; }
        [DataMember]
        public Nullable<decimal> TankCapacity { get; set; }
    }
}
