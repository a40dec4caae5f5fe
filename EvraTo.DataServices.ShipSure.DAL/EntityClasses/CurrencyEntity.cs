/*
 * LLBLGen Pro entity with no members of its own beyond EntityBase2.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class CurrencyEntity : EntityBase2
    {
    }
}
