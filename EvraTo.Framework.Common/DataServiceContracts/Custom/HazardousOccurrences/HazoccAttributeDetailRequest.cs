/*
 * Selects attribute details for one ImrId and ReportTypeId, narrowed by a list of lookup attribute
 * strings that stays null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccAttributeDetailRequest
    {
        [DataMember]
        public List<string> HazoccLookupAttribute { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
    }
}
