/*
 * Carries filters for a job search by vessel, name, type, interval type, PgrId and top system
 * area.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectJobRequest
    {
        /// <summary>
        /// IsCritical is an int, not a bool, so the contract sets no range on it.
        /// </summary>
        [DataMember]
        public int IsCritical { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string TopSystemArea { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
