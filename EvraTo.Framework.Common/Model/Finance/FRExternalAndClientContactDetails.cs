using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRExternalAndClientContactDetails
    {
        [DataMember]
        public string FccEmail { get; set; }
        [DataMember]
        public string FccId { get; set; }
        [DataMember]
        public string FccName { get; set; }
        [DataMember]
        public string FctDescription { get; set; }
        [DataMember]
        public string FctId { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
