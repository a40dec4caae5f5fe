/*
 * Holds a non-nullable decimal daily download limit, which is 0 when unset, and a nullable
 * UpdatedOn time.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class DocManVesselWhitelist
    {
        [DataMember]
        public decimal DailyDownloadLimit { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
