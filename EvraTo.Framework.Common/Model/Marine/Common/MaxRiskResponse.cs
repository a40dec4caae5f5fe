/*
 * Returns a maximum risk factor as a nullable number, along with its RatId and description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MaxRiskResponse
    {
        /// <summary>
        /// Nullable, so a response can report that there is no risk factor by sending null.
        /// </summary>
        [DataMember]
        public int? MaxRiskFactor { get; set; }
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        [DataMember]
        public string MaxRiskFactorDesc { get; set; }
    }
}
