/*
 * Declares three categories, numbered 0 to 2 by declaration order.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    public enum ConsumptionCategoryAttribute
    {
        ROB,
        Consumption,
        Fuel,
    }
}
