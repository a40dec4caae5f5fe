/*
 * Seven named parameters; with no explicit values they are numbered 0 to 6 in declaration order.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    public enum EnvironmentCategoryParameter1
    {
        GAS_TYPE,
        KeepComponentAsChild,
        OdsGas,
        Ozone,
        System,
        VesselTypeList,
        WarrantyRegulationMarpol,
    }
}
