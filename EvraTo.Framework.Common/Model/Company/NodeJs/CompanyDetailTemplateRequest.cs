/*
 * Sends a company detail template with tag and identifier key-value lists; the lower-case member
 * names are serialized exactly as written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class CompanyDetailTemplateRequest
    {
        /// <summary>
        /// Only companyId is nullable; versionId, schemaId and status serialize as zero when unset.
        /// </summary>
        [DataMember]
        public int? companyId { get; set; }
        [DataMember]
        public int versionId { get; set; }
        [DataMember]
        public int schemaId { get; set; }
        [DataMember]
        public int status { get; set; }
        [DataMember]
        public List<CompanyKeyValue> tags { get; set; }
        [DataMember]
        public List<CompanyKeyValue> identifiers { get; set; }
    }
}
