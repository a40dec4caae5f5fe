/*
 * LLBLGen Pro entity holding an area and a contract supplier type string.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class ContractSupplierTypeEntity : EntityBase2
    {
        public string CstArea { get; set; }
        public string CstContractSupplierType { get; set; }
    }
}
