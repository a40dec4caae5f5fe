/*
 * Groups the direct-cause answers for a report with free-text comments on substandard acts and
 * conditions; the answers use the shared OfficeHazOccQuestions shape.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccDirectCause
    {
        [DataMember]
        public string SubStandardActComment { get; set; }
        [DataMember]
        public string SubStandardConditionComment { get; set; }
        [DataMember]
        public List<OfficeHazOccQuestions> DirectCauses { get; set; }
    }
}
