/*
 * Filters vessel cash accounts by a list of statuses, a list of vessel ids, a month and an OahId.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselCashAccountSearchRequest
    {
        [DataMember]
        public List<string> CashAccountStatusList { get; set; }
        /// <summary>
        /// A full nullable DateTime; null leaves the month unset.
        /// </summary>
        [DataMember]
        public DateTime? Month { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public string OahId { get; set; }
    }
}
