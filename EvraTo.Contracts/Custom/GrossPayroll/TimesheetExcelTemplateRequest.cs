/*
 * Requests a timesheet Excel template for a pay id and a vessel. IsViewOnly defaults to false when
 * it is omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class TimesheetExcelTemplateRequest
    {
        [DataMember]
        public bool IsViewOnly { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
