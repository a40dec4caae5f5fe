/*
 * Describes one sea waste category with its identifier, title, description, colour, and a deleted
 * flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.Map
{
    [DataContract]
    public class SeaWasteCategoryResponse
    {
        [DataMember]
        public string SeaWasteCategoryId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
