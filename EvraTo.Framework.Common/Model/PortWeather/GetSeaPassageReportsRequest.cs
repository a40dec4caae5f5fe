/*
 * Request pairing a VesselId with a DateFrom; DateFrom is non-nullable, so when it is left unset
 * it goes out as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    [DataContract]
    public class GetSeaPassageReportsRequest
    {
        [DataMember]
        public DateTime DateFrom { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
