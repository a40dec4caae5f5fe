/*
 * Describes one service row offered at a port, with a type, a parent identifier that lets rows
 * nest, an active flag and two decimal sort keys.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class PortAvailableService
    {
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Service { get; set; }
        /// <summary>
        /// This class does not check PstParentId against any PstId.
        /// </summary>
        [DataMember]
        public string PstParentId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// SortOrder and ServiceSortOrder are separate decimal keys, and nothing here says how they
        /// combine when rows are ordered.
        /// </summary>
        [DataMember]
        public decimal SortOrder { get; set; }
        [DataMember]
        public decimal ServiceSortOrder { get; set; }
        [DataMember]
        public string PsmId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
    }
}
