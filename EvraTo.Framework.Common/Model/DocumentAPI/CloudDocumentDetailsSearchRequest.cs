/*
 * Search request that filters by document categories, matched identifiers, a company id and an
 * upload status code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudDocumentDetailsSearchRequest
    {
        [DataMember]
        public List<string> DocumentCategories { get; set; }
        [DataMember]
        public List<string> MatchedIdentifiers { get; set; }
        /// <summary>
        /// A short that is not nullable, so an unset status is sent as zero.
        /// </summary>
        [DataMember]
        public short CloudUploadStatus { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
