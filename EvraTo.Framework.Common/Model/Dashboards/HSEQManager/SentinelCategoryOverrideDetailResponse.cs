/*
 * Declares no data members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelCategoryOverrideDetailResponse
    {
    }
}
