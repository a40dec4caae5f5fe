/*
 * Two lookup code names, with implicit values 0 and 1.
 */
namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    public enum RAAttributeLookupCodes
    {
        RagRaLookupCodes,
        WorkType,
    }
}
