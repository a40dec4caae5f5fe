/*
 * Consequence kinds: Manageability (0), Potential (1) and Potential_likelihood (2).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ConsequenceType
    {
        Manageability,
        Potential,
        Potential_likelihood,
    }
}
