/*
 * Search filter that holds a single TrbId string for batch customer lookups.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBatchCustDetSearchRequest
    {
        [DataMember]
        public string TrbId { get; set; }
    }
}
