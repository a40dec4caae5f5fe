/*
 * Returns one model's name, id, active flag, PPTId, last update and usage count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MakerMaintainer
{
    [DataContract]
    public class ModelDetailResponse
    {
        [DataMember]
        public string ModelName { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string PPTId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        /// <summary>
        /// UsageCount is a non-nullable int, so it reads 0 when absent, while UpdatedOn above is
        /// nullable.
        /// </summary>
        [DataMember]
        public int UsageCount { get; set; }
    }
}
