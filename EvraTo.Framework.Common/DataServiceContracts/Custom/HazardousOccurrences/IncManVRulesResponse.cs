/*
 * Describes one rule entry with its name, description, icon URL and two ids, plus IsChecked and
 * IsCancelled flags that default to false. SaveEditedVRulesRequest sends lists of this type back,
 * so the type serves as input as well as output.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncManVRulesResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string IconUrl { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string SmvId { get; set; }
        [DataMember]
        public string VrzId { get; set; }
    }
}
