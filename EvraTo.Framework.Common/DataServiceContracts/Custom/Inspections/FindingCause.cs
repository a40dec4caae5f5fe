/*
 * Enum of finding causes; members take the values 0 to 4 in declaration order.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections
{
    public enum FindingCause
    {
        ControlManagementFailure,
        HumanFactors,
        JobFactors,
        SubstandardActs,
        SubstandardConditions,
    }
}
