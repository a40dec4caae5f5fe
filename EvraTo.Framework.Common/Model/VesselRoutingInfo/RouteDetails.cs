/*
 * Serializable summary of one voyage for a vessel given by imo: start and end ports with their
 * countries, the start date, eta and completion date, a completed flag, and average noon report
 * speed and fuel oil next to the charter figures. The numeric and date fields are nullable, so a
 * missing value arrives as null rather than zero, while journeyCompleted falls back to false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    [DataContract]
    public class RouteDetails
    {
        [DataMember]
        public double? averageNoonReportFuelOil { get; set; }
        [DataMember]
        public double? averageNoonReportSpeed { get; set; }
        [DataMember]
        public double? charterFuelOil { get; set; }
        [DataMember]
        public double? charterSpeed { get; set; }
        [DataMember]
        public bool journeyCompleted { get; set; }
        [DataMember]
        public string endPortCountry { get; set; }
        [DataMember]
        public string endPortName { get; set; }
        [DataMember]
        public DateTime? eta { get; set; }
        [DataMember]
        public string imo { get; set; }
        [DataMember]
        public DateTime? journeyCompletedDate { get; set; }
        [DataMember]
        public DateTime? journeyStartDate { get; set; }
        [DataMember]
        public string startPortCountry { get; set; }
        [DataMember]
        public string startPortName { get; set; }
    }
}
