/*
 * Describes a garbage category within an area, with category and area descriptions, a message, and
 * a distance from the nearest land.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GarbageDescriptionDetail
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CategoryCode { get; set; }
        [DataMember]
        public string AreaId { get; set; }
        [DataMember]
        public string CategoryDescription { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string EgdId { get; set; }
        [DataMember]
        public string AreaDescription { get; set; }
        /// <summary>
        /// This distance is nullable, so a description with no distance carries null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? DistanceFromNearestLand { get; set; }
    }
}
