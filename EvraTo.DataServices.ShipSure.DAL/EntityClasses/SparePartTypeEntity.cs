/*
 * An LLBLGen entity type that declares no members of its own.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class SparePartTypeEntity : EntityBase2
    {
    }
}
