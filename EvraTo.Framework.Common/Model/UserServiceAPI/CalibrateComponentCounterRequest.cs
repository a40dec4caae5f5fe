/*
 * Carries the inputs for a component counter calibration: the vessel, the PprId and PtrId
 * identifiers, the interval type, the meter condition, an optional date and remarks.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.UserServiceAPI
{
    [DataContract]
    public class CalibrateComponentCounterRequest
    {
        [DataMember]
        public DateTime? CalibrationDate { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string MeterConditionId { get; set; }
        [DataMember]
        public string PprId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// Not nullable, so an omitted value means false.
        /// </summary>
        [DataMember]
        public bool UpdateChildComponents { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
