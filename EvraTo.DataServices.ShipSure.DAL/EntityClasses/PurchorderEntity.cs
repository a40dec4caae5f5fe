/*
 * An LLBLGen entity holding a company id and an order number.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class PurchorderEntity : EntityBase2
    {
        public string CoyId { get; set; }
        public string OrdOrderNo { get; set; }
    }
}
