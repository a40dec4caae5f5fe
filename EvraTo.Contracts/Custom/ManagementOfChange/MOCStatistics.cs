/*
 * Pairs one MOCStatStatus value from the shared vessel enumerations with a count.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCStatistics
    {
        [DataMember]
        public MOCStatStatus StatStatus { get; set; }
        /// <summary>
        /// A plain int, so an unset count reads 0.
        /// </summary>
        [DataMember]
        public int Count { get; set; }
    }
}
