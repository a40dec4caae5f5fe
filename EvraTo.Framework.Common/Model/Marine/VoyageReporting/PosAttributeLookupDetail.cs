/*
 * One lookup entry: PlkId, lookup code, name, description, nullable sort index, deleted flag,
 * nullable read-only and view-only flags, and Param1 and ParentId strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosAttributeLookupDetail
    {
        [DataMember]
        public string PlkId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? SortIndex { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// IsReadOnly and IsViewOnly are bool?, while IsDeleted is a plain bool, so only the first
        /// two can signal that no value was given.
        /// </summary>
        [DataMember]
        public bool? IsReadOnly { get; set; }
        [DataMember]
        public bool? IsViewOnly { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public string ParentId { get; set; }
    }
}
