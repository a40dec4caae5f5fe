/*
 * Pairs CplId with HrpEndDate. The date is non-nullable, so a value that isn't sent becomes
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HOBReportCountRequest
    {
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public DateTime HrpEndDate { get; set; }
    }
}
