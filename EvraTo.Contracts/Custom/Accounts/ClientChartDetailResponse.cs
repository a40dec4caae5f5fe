/*
 * Serializable data contract for one chart line: its identifiers, account number, description,
 * parent, level, mapped-account count and a tree-rebuild flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ClientChartDetailResponse
    {
        [DataMember]
        public string ClhId { get; set; }
        [DataMember]
        public string CldId { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CldParent { get; set; }
        /// <summary>
        /// Nullable, so a missing level serializes as null rather than as zero.
        /// </summary>
        [DataMember]
        public int? CldLevel { get; set; }
        [DataMember]
        public int MappedAccountCount { get; set; }
        [DataMember]
        public bool IsRebuildTreeRequired { get; set; }
    }
}
