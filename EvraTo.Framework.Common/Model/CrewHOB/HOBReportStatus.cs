/*
 * HOB report status row with HRS_ID, HRS_NAME and a nullable HRS_DEFAULT flag that keeps "unset"
 * apart from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HOBReportStatus
    {
        [DataMember]
        public string HRS_ID { get; set; }
        [DataMember]
        public string HRS_NAME { get; set; }
        [DataMember]
        public bool? HRS_DEFAULT { get; set; }
    }
}
