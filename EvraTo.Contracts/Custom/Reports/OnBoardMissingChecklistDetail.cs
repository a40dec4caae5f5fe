/*
 * Data contract with no members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reports
{
    [DataContract]
    public class OnBoardMissingChecklistDetail
    {
    }
}
