/*
 * Carries the two string criteria of a charterer search, a name and an id; either may stay null.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ChartererSearchRequest
    {
        [DataMember]
        public string ChartererName { get; set; }

        [DataMember]
        public string ChartererId { get; set; }
    }
}
