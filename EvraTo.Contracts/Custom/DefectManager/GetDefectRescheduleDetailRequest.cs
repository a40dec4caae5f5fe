/*
 * Serializable query input holding a vessel id and a month end date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class GetDefectRescheduleDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// MonthEndDate is not nullable, so an omitted value becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime MonthEndDate { get; set; }
    }
}
