/*
 * Two contract supplier types, where CstArea is 0 and CstContractSupplierType is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum ContractSupplierType
    {
        CstArea,
        CstContractSupplierType,
    }
}
