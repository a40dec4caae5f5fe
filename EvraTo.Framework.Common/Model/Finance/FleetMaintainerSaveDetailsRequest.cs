using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FleetMaintainerSaveDetailsRequest
    {
        [DataMember]
        public string FLTID { get; set; }
        [DataMember]
        public string FMMID { get; set; }
        [DataMember]
        public string FMPID { get; set; }
    }
}
