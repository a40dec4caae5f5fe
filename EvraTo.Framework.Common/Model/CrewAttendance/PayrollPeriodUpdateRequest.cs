/*
 * Request pairing a PAY_ID with a PAL_ID_Status value, both carried as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class PayrollPeriodUpdateRequest
    {
        [DataMember]
        public string PAL_ID_Status { get; set; }
        [DataMember]
        public string PAY_ID { get; set; }
    }
}
