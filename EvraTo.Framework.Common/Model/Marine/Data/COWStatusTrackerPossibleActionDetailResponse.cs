/*
 * Declares a data contract with no members, so it serializes with no content.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Data
{
    [DataContract]
    public class COWStatusTrackerPossibleActionDetailResponse
    {
    }
}
