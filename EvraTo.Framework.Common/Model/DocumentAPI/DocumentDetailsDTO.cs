using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class DocumentDetailsDTO
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DocumentTitle { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DocumentMetaDataId { get; set; }
        [DataMember]
        public string DocumentTypeId { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string FileSize { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string UpdatedOn { get; set; }
    }
}
