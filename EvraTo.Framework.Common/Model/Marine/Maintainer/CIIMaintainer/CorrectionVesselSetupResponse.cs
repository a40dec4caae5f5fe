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
    public class CorrectionVesselSetupResponse
    {
        [DataMember]
        public List<VesselYearlyVesselReferenceCIIResponse> VesselReferenceCIIResponses { get; set; }
        [DataMember]
        public CorrectionSetupVesselDetails VesselDetail { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AllYearRequiredCII { get; set; }
    }
}
