/*
 * Declares a serializable data contract that has no members, so it carries no data.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BidRequestDetailToValidateBudget
    {
    }
}
