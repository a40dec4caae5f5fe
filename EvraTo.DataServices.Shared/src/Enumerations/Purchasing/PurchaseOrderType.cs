/*
 * Numbers the kinds of purchase order from 0 to 69, with no gaps or repeats, all inside one
 * region. Only Materials, Spares, Consumables and Services carry an EnumValueData key and display
 * name; the rest are known by name and number only.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Key and display name are the same text, so renaming a display name changes the stored key
    /// too.
    /// </summary>
    public enum PurchaseOrderType
    {
        #region Combobox data items
        [EnumValueData(Name = "Materials", KeyValue = "Materials")]
        Materials = 0,
        [EnumValueData(Name = "Spares", KeyValue = "Spares")]
        Spares = 1,
        [EnumValueData(Name = "Consumables", KeyValue = "Consumables")]
        Consumables = 2,
        [EnumValueData(Name = "Services", KeyValue = "Services")]
        Services = 3,
        /// <summary>
        /// The unkeyed types begin here. Several sit next to keyed ones but are separate numbers,
        /// such as Spare (44) beside Spares (1), Service (39) beside Services (3) and Consumable
        /// (9) beside Consumables (2).
        /// </summary>
        AMOS = 4,
        BELVITO = 5,
        CERTIFICATE = 6,
        Chandlery = 7,
        ComponentListEntry = 8,
        Consumable = 9,
        ConsumableRequisition = 10,
        Demands = 11,
        Direct = 12,
        DirectPurchasingGeneral = 13,
        DirectPurchasingTechnical = 14,
        EvraTo = 15,
        Freight = 16,
        Inventory = 17,
        Invoice = 18,
        LineItem = 19,
        LubeOil = 20,
        Machinery = 21,
        MaintenanceStores = 22,
        Normal = 23,
        OrderLine = 24,
        OrderedSpare = 25,
        PO = 26,
        Purchase = 27,
        /// <summary>
        /// PurchaseOrder (28) and Purchase_Order (29) are separate values, as is Purchase at 27.
        /// </summary>
        PurchaseOrder = 28,
        Purchase_Order = 29,
        QuickOrder = 30,
        /// <summary>
        /// REQUISITION (31) and Requisition (34) differ only in case, so a case-insensitive parse
        /// of the name cannot tell which one is meant; parse with case kept.
        /// </summary>
        REQUISITION = 31,
        Regular = 32,
        Report = 33,
        Requisition = 34,
        Retail = 35,
        RunningOrder = 36,
        SHIP_TECH = 37,
        SPR = 38,
        Service = 39,
        ServiceOrder = 40,
        ServiceRequest = 41,
        ServicesOrder = 42,
        Solas = 43,
        Spare = 44,
        SparePart = 45,
        SparePartOrder = 46,
        SpareRequisition = 47,
        SparesAndConsumables = 48,
        SparesStores = 49,
        Standard = 50,
        Stock = 51,
        Store = 52,
        StoreRequisitionOrder = 53,
        SubVessel = 54,
        SupplierRequisition = 55,
        TechnicalJob = 56,
        VendorService = 57,
        VesselConsumable = 58,
        WorkRequest = 59,
        Component = 60,
        PrivateItem = 61,
        SpareItem = 62,
        StoreItem = 63,
        PMSTasks = 64,
        Value = 65,
        ServiceEngine = 66,
        VesselHotelPurchaseOrder = 67,
        VesselPurchaseOrder = 68,
        ServiceReq = 69,
        #endregion
    }


}
