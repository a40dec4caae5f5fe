/*
 * Carries a charter's speed and consumption requirements, each as a Ballast and Loaded pair, and
 * six dates. Unlike most types here, no member is nullable, so an unset float serializes as 0 and
 * an unset DateTime as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageCharterRequirements
    {
        [DataMember]
        public float AverageSpeedBallast { get; set; }
        [DataMember]
        public float AverageSpeedLoaded { get; set; }
        [DataMember]
        public float FoConsumptionBallast { get; set; }
        [DataMember]
        public float FoConsumptionLoaded { get; set; }
        [DataMember]
        public float LfsoConsumptionBallast { get; set; }
        [DataMember]
        public float LfsoConsumptionLoaded { get; set; }
        [DataMember]
        public float DoConsumptionBallast { get; set; }
        [DataMember]
        public float DoConsumptionLoaded { get; set; }
        [DataMember]
        public float GoConsumptionBallast { get; set; }
        [DataMember]
        public float GoConsumptionLoaded { get; set; }
        /// <summary>
        /// These DateTime members cannot be null, so a missing laycan, sailing, arrival or delivery
        /// date can only be represented by a sentinel such as DateTime.MinValue, which is what an
        /// unset member holds.
        /// </summary>
        [DataMember]
        public DateTime LaycanFrom { get; set; }
        [DataMember]
        public DateTime LaycanTo { get; set; }
        [DataMember]
        public DateTime TimeOfSailing { get; set; }
        [DataMember]
        public DateTime TimeOfArrival { get; set; }
        [DataMember]
        public DateTime DeliveryDate { get; set; }
        [DataMember]
        public DateTime ReDeliveryDate { get; set; }
    }
}
