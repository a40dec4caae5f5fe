using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class CloudDocumentSearchRequest
    {
        [DataMember]
        public List<DocumentCategory> DocumentCategories { get; set; }
        [DataMember]
        public List<string> MatchedIdentifiers { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Document.CloudUploadStatus? Status { get; set; }
        [DataMember]
        public FieldInfo FieldInfo { get; set; }
        [DataMember]
        public string FieldValue { get; set; }
        [DataMember]
        public List<string> CloudDocumentIdentifiers { get; set; }
    }
}
