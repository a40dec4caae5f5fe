/*
 * Holds one timestamp in both local and UTC form; either may be null when unknown.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ChaseMaintainerLogDetails
    {
        [DataMember]
        public DateTime? LocalDateTime { get; set; }
        [DataMember]
        public DateTime? UTCDateTime { get; set; }
    }
}
