/*
 * Serializable summary of one berth's rank, with a slot count and a list of shared Lookup entries
 * for the slots.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class BerthWiseSlotDetailReponse
    {
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// Set separately from SlotDetailList, so nothing here keeps the count and the list length
        /// in step.
        /// </summary>
        [DataMember]
        public int SlotCount { get; set; }
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> SlotDetailList { get; set; }
    }
}
