/*
 * Names a HobGroupId with a nullable start and end date. Nothing here requires both dates or
 * checks their order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class ValidateHOBGroupReportRequest
    {
        [DataMember]
        public string HobGroupId { get; set; }
        [DataMember]
        public DateTime? HobReportEndDate { get; set; }
        [DataMember]
        public DateTime? HobReportStartDate { get; set; }
    }
}
