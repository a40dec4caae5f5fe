/*
 * One lookup attribute with its id, name, code, description, two free-form parameter strings, a
 * sort position and an image path.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MaintenanceAttributeLookup
    {
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public string MlaParams { get; set; }
        [DataMember]
        public string MlaParam2 { get; set; }
        /// <summary>
        /// Nullable, so wherever entries are sorted by this, null entries need a chosen place.
        /// </summary>
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public string PathButtonImage { get; set; }
    }
}
