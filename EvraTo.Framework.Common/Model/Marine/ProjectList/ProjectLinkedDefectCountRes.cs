/*
 * Gives defect counts per project: a total beside open, reported and closed counts, each a plain
 * int that reads 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ProjectList
{
    [DataContract]
    public class ProjectLinkedDefectCountRes
    {
        [DataMember]
        public string prjId { get; set; }
        [DataMember]
        public int totalCount { get; set; }
        [DataMember]
        public int openDefectCount { get; set; }
        [DataMember]
        public int reportedDefectCount { get; set; }
        [DataMember]
        public int closedDefectCount { get; set; }
    }
}
