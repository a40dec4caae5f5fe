/*
 * Supplier contract kinds; the first four carry one-letter KeyValues (Belvito is M, not B), while
 * CommercialManager, None and Supplier, values 4 to 6, carry no attribute data.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum SupplierContractType
    {
        #region Combobox data items
        [EnumValueData(Name = "Belvito", KeyValue = "M")]
        Belvito = 0,
        [EnumValueData(Name = "Preferred", KeyValue = "P")]
        Preferred = 1,
        [EnumValueData(Name = "Contract", KeyValue = "C")]
        Contract = 2,
        [EnumValueData(Name = "GroupCompany", KeyValue = "G")]
        GroupCompany = 3,
        CommercialManager = 4,
        None = 5,
        Supplier = 6,
        #endregion
    }
}
