/*
 * Rate schedule query made of a company id, an integer Attribute and an all-schedules flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetRateSchedulesRequest
    {
        /// <summary>
        /// This is a plain int, so an omitted value arrives as 0.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool GetAllRateSchedules { get; set; }
    }
}
