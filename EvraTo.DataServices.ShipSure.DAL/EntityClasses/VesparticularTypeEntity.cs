/*
 * An LLBLGen entity whose only declared member is the string PptType.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesparticularTypeEntity : EntityBase2
    {
        public string PptType { get; set; }
    }
}
