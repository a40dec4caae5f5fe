using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CustomCloudDocumentDownloadRequest
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool ByPassException { get; set; }
        [DataMember]
        public DocumentCategory DocumentCategory { get; set; }
    }
}
