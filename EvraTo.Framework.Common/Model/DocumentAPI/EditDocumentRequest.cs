using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class EditDocumentRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyVettingTitleId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DocumentMetaDataId { get; set; }
        [DataMember]
        public string DocumentTypeId { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
