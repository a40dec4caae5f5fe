/*
 * Sends remarks for a timesheet revision, keyed by the Ptk_Id and Pts_Id strings as they are
 * given.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class TimesheetRevisionRequest
    {
        [DataMember]
        public string Ptk_Id { get; set; }
        [DataMember]
        public string Pts_Id { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}
