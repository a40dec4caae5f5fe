/*
 * An LLBLGen entity whose only declared member is the string ThbId.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class ThumbnailEntity : EntityBase2
    {
        public string ThbId { get; set; }
    }
}
