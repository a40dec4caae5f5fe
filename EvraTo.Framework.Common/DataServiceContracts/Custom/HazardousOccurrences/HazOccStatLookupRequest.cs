/*
 * Asks for lookups matching a list of code values within one ReportTypeId; the list is null until
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccStatLookupRequest
    {
        [DataMember]
        public List<string> HazoccLookupCodeValues { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
    }
}
