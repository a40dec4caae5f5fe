/*
 * AmountStandard is the only value and, being 0, also the default.
 */
namespace EvraTo.Contracts.Resource.Enums
{
    public enum AmountKind
    {
        AmountStandard,
    }
}
