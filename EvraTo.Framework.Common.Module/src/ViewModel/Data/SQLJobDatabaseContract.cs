/*
 * Carries one job record as flat fields, most of them strings, covering interval settings,
 * counters, the system area and the mapped component count.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SQLJobDatabaseContract
    {
        public string JobId { get; set; }
        public string JobName { get; set; }
        public string JobType { get; set; }
        public string JobIntervalType { get; set; }
        public string SystemArea { get; set; }
        public string SystemAreaId { get; set; }
        public string JobCode { get; set; }
        /// <summary>
        /// The counters are held as strings, unlike CalendarRangeToValue, which is an int?.
        /// </summary>
        public string CalenderBasedCounter { get; set; }
        public string CalenderType { get; set; }
        public string RunningHoursCounter { get; set; }
        public string RunningHoursToRangeCounter { get; set; }
        public string EventCounter { get; set; }
        public string RevolutionCounter { get; set; }
        /// <summary>
        /// IsCritical, JsaRequired and JsaPermit are bool?, so null stays distinct from false.
        /// </summary>
        public bool? IsCritical { get; set; }
        public int? MappedComponentCount { get; set; }
        public string MlaIndicationTypeId { get; set; }
        public string MlaIndicationType { get; set; }
        public bool? JsaRequired { get; set; }
        public bool? JsaPermit { get; set; }
        public int? CalendarRangeToValue { get; set; }
        public string JobIntervalTypeId { get; set; }
    }
}
