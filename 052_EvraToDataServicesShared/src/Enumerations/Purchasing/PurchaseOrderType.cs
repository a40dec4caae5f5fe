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
        #endregion
    }


}
