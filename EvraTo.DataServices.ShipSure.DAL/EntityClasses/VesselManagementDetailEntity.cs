using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselManagementDetailEntity : EntityBase2
    {
        public string WelnerenAuxcode { get; set; }
    }
}
