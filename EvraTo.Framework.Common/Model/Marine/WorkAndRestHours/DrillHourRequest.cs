/*
 * Carries one hour-of-day entry with a value count and date; SaveImportDrillRequest and
 * SaveMedicalLeaveRequest both send lists of these as HourOfDayList.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.Enumerations;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class DrillHourRequest
    {
        [DataMember]
        public HourOfDay HourOfDay { get; set; }
        [DataMember]
        public int ValueCount { get; set; }
        [DataMember]
        public DateTime ValueDate { get; set; }
    }
}
