/*
 * LLBLGen Pro entity exposing only a country description.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class CountryEntity : EntityBase2
    {
        public string CntDesc { get; set; }
    }
}
