/*
 * Lists the kinds of attribute lookup; Category is the only member and has value 0, so
 * default(MOCAttributeLookupType) is Category.
 */
namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    public enum MOCAttributeLookupType
    {
        Category,
    }
}
