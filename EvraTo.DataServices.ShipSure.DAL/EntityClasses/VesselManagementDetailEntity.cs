/*
 * An LLBLGen entity holding the string WelnerenAuxcode and five nullable decimal Auth limits:
 * vessel, office and three levels.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselManagementDetailEntity : EntityBase2
    {
        public string WelnerenAuxcode { get; set; }
        public decimal? WelnerenAuthVesselLimit { get; set; }
        public decimal? WelnerenAuthOfficeLimit { get; set; }
        public decimal? WelnerenAuthLevel1 { get; set; }
        public decimal? WelnerenAuthLevel2 { get; set; }
        public decimal? WelnerenAuthLevel3 { get; set; }
    }
}
