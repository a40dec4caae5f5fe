/*
 * Holds one default value for running the optimiser, keyed by RvhId, RvdId and VesTypeCode, and
 * can copy itself.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class RunOptimiserDefaultValueDetail
    {
        [DataMember]
        public string RvhId { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string VesTypeCode { get; set; }
        [DataMember]
        public string RvdId { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. All four properties are immutable strings, so
        /// setting a property on the clone leaves the original unchanged.
        /// </summary>
        public RunOptimiserDefaultValueDetail GetClone()
        {
            return (RunOptimiserDefaultValueDetail)MemberwiseClone();
        }
    }
}
