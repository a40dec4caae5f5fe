/*
 * Carries one entry of a task breakdown hierarchy: its MtdId, an MtdIdParent field, a sequence
 * number and a task name as text, and a nullable decimal OrderSequence.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeTaskBreakDownHierarchyResponse
    {
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string SequenceNumber { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public string MtdIdParent { get; set; }
        [DataMember]
        public decimal? OrderSequence { get; set; }
    }
}
