/*
 * Carries a charterer's identity, address, agreed speeds and consumption figures, and wind and
 * swell settings between service layers. The data contract serializer writes each member under its
 * property name, so renaming a property changes what callers must send and read.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ChartererDetail
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string ChartererId { get; set; }
        [DataMember]
        public string ChartererName { get; set; }
        [DataMember]
        public string ChartererRef { get; set; }
        [DataMember]
        public string Country { get; set; }
        /// <summary>
        /// The four consumption and speed figures are plain doubles, so an unset value arrives as 0
        /// rather than null.
        /// </summary>
        [DataMember]
        public double CharterConsumptionBallast { get; set; }
        [DataMember]
        public double CharterConsumptionLoaded { get; set; }
        [DataMember]
        public double CharterSpeedBallast { get; set; }
        [DataMember]
        public double CharterSpeedLoaded { get; set; }
        [DataMember]
        public string SwellLength { get; set; }
        [DataMember]
        public string WindForce { get; set; }
        [DataMember]
        public string ChtCharterer { get; set; }
        [DataMember]
        public string WindForceName { get; set; }
        [DataMember]
        public string SwellLengthName { get; set; }
    }
}
