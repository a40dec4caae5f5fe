/*
 * Data contract pairing an e-permit's id, name and version with its list of
 * EPermitPreviewHTMLSectionDetail sections.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitPreviewHTMLResponse
    {
        /// <summary>
        /// Each section repeats EpmId, so it can be matched back to this parent.
        /// </summary>
        [DataMember]
        public List<EPermitPreviewHTMLSectionDetail> MappedSectionList { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EpmName { get; set; }
        [DataMember]
        public string Version { get; set; }
    }
}
