/*
 * Requests contract details for a crew pool, with an overdue-day count and an extension flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetMOContractODDetailsByPoolIdRequest
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        /// <summary>
        /// This count is not nullable, so an absent value reads as 0.
        /// </summary>
        [DataMember]
        public int OverdueDays { get; set; }
        [DataMember]
        public bool IsExtension { get; set; }
    }
}
