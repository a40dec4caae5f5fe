/*
 * Lists purchase order types, including aliases that share a value: FixedAssets equals Spares (2)
 * and Service equals Services (0), repeating their attribute data.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum EntityPurchaseOrderType
    {
        //Services
        [EnumValueData(Name = "Services", KeyValue = "GLAS00000014")]
        Services,

        //Consumable
        [EnumValueData(Name = "Consumables", KeyValue = "GLAS00000012")]
        Consumables,

        //Spare
        [EnumValueData(Name = "Fixed Asset", KeyValue = "GLAS00000015")]
        Spares,

        //Stock
        [EnumValueData(Name = "Stock", KeyValue = "GLAS00000013")]
        Stock,
        /// <summary>
        /// AppStock is pinned at 4; with the later explicit values, no member has the value 5 or
        /// 10.
        /// </summary>
        AppStock = 4,
        [EnumValueData(Name = "Fixed Asset", KeyValue = "GLAS00000015")]
        FixedAssets = Spares,
        General = 6,
        General_Service = 7,
        Quote = 8,
        Reimbursement = 9,
        [EnumValueData(Name = "Services", KeyValue = "GLAS00000014")]
        Service = Services,
        ServiceOrder = 11,
    }
}
