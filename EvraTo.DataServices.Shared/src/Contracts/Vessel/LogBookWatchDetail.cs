/*
 * One watch in an engine log book: log date, time slot id and description, log book id, ship and
 * engine room conditions, and the creator's name and id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class LogBookWatchDetail
    {
        /// <summary>
        /// Non-nullable; an omitted value reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string TimeSlotDescription { get; set; }
        [DataMember]
        public string TimeSlotId { get; set; }
        [DataMember]
        public string EngineLogBookId { get; set; }
        [DataMember]
        public string ShipCondition { get; set; }
        [DataMember]
        public string EngineRoomCondition { get; set; }
        [DataMember]
        public string LogBookCreatedBy { get; set; }
        [DataMember]
        public string LogBookCreatedById { get; set; }
    }
}
