/*
 * Labels a transaction's linked account. Crew is 0, so it is the default.
 */
namespace EvraTo.Contracts.Models.CrewOnboard
{
    public enum LinkedAccountTypes
    {
        Crew,
        None,
    }
}
