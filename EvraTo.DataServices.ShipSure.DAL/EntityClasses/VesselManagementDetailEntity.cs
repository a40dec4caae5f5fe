using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselManagementDetailEntity : IEntity2
    {
        public string WelnerenAuxcode { get; set; }
    }
}
