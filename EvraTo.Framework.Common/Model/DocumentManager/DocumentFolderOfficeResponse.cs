using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentFolderOfficeResponse
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public List<string> CompanyTypes { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string DfoId { get; set; }
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
