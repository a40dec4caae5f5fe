/*
 * Describes one work order within a round: the component's name, id, maker, model, designer,
 * position and system area, with due and done dates, remarks and the HdwId and HrwId keys.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class RoundsWorkOrder
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string HrwId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// WorkDoneDate is nullable, so null marks an order with no done date recorded.
        /// </summary>
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
    }
}
