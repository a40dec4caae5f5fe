/*
 * Declares a data contract with no members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections
{
    [DataContract]
    public class FindingReopenDetailResponse
    {
    }
}
