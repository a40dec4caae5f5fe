/*
 * Entity company type with a single member, Charterer, at ordinal 0.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum EntCompanyTypeEnum
    {
        Charterer,
    }
}
