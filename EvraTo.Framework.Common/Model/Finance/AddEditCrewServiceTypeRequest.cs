using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AddEditCrewServiceTypeRequest
    {
        [DataMember]
        public string FcsDescription { get; set; }
        [DataMember]
        public string FcsId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsHOB { get; set; }
    }
}
