/*
 * Request contract keyed by vesId, posId and plaId, with an optional fromDate that stays null when
 * not supplied; the camel-case names are the wire names.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageDashboardDetailRequest
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string posId { get; set; }
        [DataMember]
        public string plaId { get; set; }
        [DataMember]
        public DateTime? fromDate { get; set; }
    }
}
