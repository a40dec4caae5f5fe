using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class ThumbnailEntity : IEntity2
    {
        public string ThbId { get; set; }
    }
}
