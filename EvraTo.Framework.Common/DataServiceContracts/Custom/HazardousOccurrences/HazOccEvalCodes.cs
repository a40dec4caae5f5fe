/*
 * Enum with a single member, SR, which takes the value 0.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    public enum HazOccEvalCodes
    {
        SR,
    }
}
