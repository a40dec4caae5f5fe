/*
 * Describes one task in a breakdown hierarchy by its MtdId and MtdIdParent, a nullable decimal
 * OrderSequence, a text sequence number and the task name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.OnboardCrews
{
    [DataContract]
    public class TaskBreakDownHierarchyResponse
    {
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string MtdIdParent { get; set; }
        [DataMember]
        public decimal? OrderSequence { get; set; }
        [DataMember]
        public string SequenceNumber { get; set; }
        [DataMember]
        public string TaskName { get; set; }
    }
}
