/*
 * Requests reschedule history for one vessel; InLastDays is 0 and IsCalendarBased is false when
 * the sender leaves them out.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetRescheduleWOHistoryRequest
    {
        [DataMember]
        public int InLastDays { get; set; }
        [DataMember]
        public bool IsCalendarBased { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
