using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class CorrectionSetupVesselDetails
    {
        [DataMember]
        public bool IsGrossTonnageAvailable { get; set; }
        [DataMember]
        public bool IsSumDwtAvailable { get; set; }
    }
}
