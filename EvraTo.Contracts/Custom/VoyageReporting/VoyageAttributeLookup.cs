/*
 * Holds one lookup entry, PlkId with its Name and an optional SortIndex; a null SortIndex gives
 * the entry no position for ordering.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageAttributeLookup
    {
        [DataMember]
        public string PlkId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int? SortIndex { get; set; }
    }
}
