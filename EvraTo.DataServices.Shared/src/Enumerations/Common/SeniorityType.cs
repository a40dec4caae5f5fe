/*
 * Kinds of seniority; Bands and Banding are distinct members, 0 and 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum SeniorityType
    {
        Bands,
        Banding,
        ContractBased,
        Medical,
    }
}
