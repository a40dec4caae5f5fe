/*
 * Describes one lookup entry with its code, sort order, texts, image and a bag of extra
 * parameters, as a serialized data contract.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentalManagerAttributeLookup
    {
        [DataMember]
        public string EalId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        /// <summary>
        /// The sort order is nullable, so an entry without one keeps null instead of 0.
        /// </summary>
        [DataMember]
        public decimal? SortOrder { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public string TypeValue { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string VectorImage { get; set; }
        /// <summary>
        /// Values are typed as object, so DataContractSerializer can only write values whose
        /// runtime types it knows; the member keeps the spelling Paramters on the wire.
        /// </summary>
        [DataMember]
        public Dictionary<string, object> Paramters { get; set; }
    }
}
