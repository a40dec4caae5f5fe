using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageDigitalVerificationDetail
    {
        [DataMember]
        public List<object> AttributeDetails { get; set; }
        [DataMember]
        public List<object> ActivityDetails { get; set; }
        [DataMember]
        public List<object> EventDetails { get; set; }
    }
}
