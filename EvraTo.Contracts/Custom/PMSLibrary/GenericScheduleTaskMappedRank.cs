/*
 * Rank assignment for a schedule task, with optional man hours and a cost.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericScheduleTaskMappedRank
    {
        [DataMember]
        public int? ManHours { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string ThirdPartyPosition { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string TmrId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Cost is a non-nullable decimal, so an omitted cost reads as 0 and cannot be told apart
        /// from a real zero. ManHours is an int?, so it stays null instead.
        /// </summary>
        [DataMember]
        public decimal Cost { get; set; }
    }
}
