/*
 * A data contract with no members, so it carries no data on the wire.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Data.Common
{
    [DataContract]
    public class FindingActionReopenDetailResponse
    {
    }
}
