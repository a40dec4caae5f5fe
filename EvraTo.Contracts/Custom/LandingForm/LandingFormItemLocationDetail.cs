/*
 * Describes one location row for a landing-form item and is the element type of
 * LandingFormItemDetail.LocationDetail. It repeats LfdId, LfiId, PilId, VivId and ConditionId from
 * the item, which lets a row be matched to its item by value, but nothing enforces that the values
 * agree.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class LandingFormItemLocationDetail
    {
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string LfiId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string ConditionId { get; set; }
        [DataMember]
        public string Condition { get; set; }
        /// <summary>
        /// AvailableStock, LandingQuantity and ReceivedQuantity are nullable, so null means not
        /// supplied, which is distinct from 0.
        /// </summary>
        [DataMember]
        public int? AvailableStock { get; set; }
        [DataMember]
        public int? LandingQuantity { get; set; }
        [DataMember]
        public int? ReceivedQuantity { get; set; }
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string LocationHierarchy { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
    }
}
