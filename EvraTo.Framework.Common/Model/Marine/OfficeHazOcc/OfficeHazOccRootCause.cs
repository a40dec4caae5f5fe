/*
 * Wraps the root-cause answers for a report as a list of OfficeHazOccQuestions entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccRootCause
    {
        [DataMember]
        public List<OfficeHazOccQuestions> RootCauses { get; set; }
    }
}
