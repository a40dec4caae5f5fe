/*
 * Response bundling a vessel's yearly reference CII rows, its CorrectionSetupVesselDetails flags
 * and an AllYearRequiredCII list. Both lists use VesselYearlyVesselReferenceCIIResponse rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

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
        public List<VesselYearlyVesselReferenceCIIResponse> AllYearRequiredCII { get; set; }
    }
}
