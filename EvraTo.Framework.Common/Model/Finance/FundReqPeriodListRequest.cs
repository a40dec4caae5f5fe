/*
 * Filters the list of fund request periods by fleet, name and date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqPeriodListRequest
    {
        [DataMember]
        public string FleetId { get; set; }
        /// <summary>
        /// Not nullable, so an omitted date arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime FrdEndDate { get; set; }
        [DataMember]
        public string FrdName { get; set; }
        [DataMember]
        public DateTime FrdStartDate { get; set; }
    }
}
