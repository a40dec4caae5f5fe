/*
 * Returns a vetting document's metadata as two lists: tag key-values from the document manager
 * filters and label tags from the form management contracts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class VettingDocumentMetaDataResponse
    {
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager.TagKeyValue> tags { get; set; }
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.FormManagement.DMLabelTag> labels { get; set; }
    }
}
