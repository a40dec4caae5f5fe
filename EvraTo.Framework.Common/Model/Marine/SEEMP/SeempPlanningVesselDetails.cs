/*
 * Groups a vessel's SEEMP planning data into general, dimension, company and owner parts. Company
 * and owner share SeempPlanningVesselCompanyDetails, and any part may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.SEEMP
{
    [DataContract]
    public class SeempPlanningVesselDetails
    {
        [DataMember]
        public SeempPlanningVesselGeneralDetails VesselGeneralDetails { get; set; }
        [DataMember]
        public SeempPlanningVesselDimensionDetails VesselDimensionDetails { get; set; }
        [DataMember]
        public SeempPlanningVesselCompanyDetails VesselCompanyDetails { get; set; }
        [DataMember]
        public SeempPlanningVesselCompanyDetails VesselOwnerDetails { get; set; }
    }
}
