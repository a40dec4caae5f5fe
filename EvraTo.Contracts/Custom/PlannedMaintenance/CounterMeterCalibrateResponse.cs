/*
 * Returns a calibration record with the same cumulative, current and total readings and remarks as
 * CounterMeterBrokenResponse, plus CalibrationDate and MeterConditionId. Every number and the date
 * are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CounterMeterCalibrateResponse
    {
        [DataMember]
        public DateTime? CalibrationDate { get; set; }
        [DataMember]
        public int? CumulativeReading { get; set; }
        [DataMember]
        public int? CurrentReading { get; set; }
        [DataMember]
        public string MeterConditionId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public int? TotalMeterReading { get; set; }
    }
}
