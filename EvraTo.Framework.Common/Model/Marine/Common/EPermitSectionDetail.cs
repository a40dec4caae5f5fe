/*
 * Holds one e-permit section: its HTML content, sequence number, identifiers, name, deletion flag
 * and the list of roles mapped to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class EPermitSectionDetail
    {
        /// <summary>
        /// The element type comes from the EPermitMaintainer namespace. The list has no initializer
        /// and stays null unless it is assigned.
        /// </summary>
        [DataMember]
        public List<EPermitRoleDetail> MappedRoleList { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EspHtml { get; set; }
        [DataMember]
        public string EspId { get; set; }
        /// <summary>
        /// Nullable, so a section can arrive without a sequence position.
        /// </summary>
        [DataMember]
        public int? EspSequenceNo { get; set; }
        [DataMember]
        public string MlaIdSection { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SectionName { get; set; }
    }
}
