/*
 * Returns one machinery waste type as an EnoId with a short and a long description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class MachineryWasteTypeResponse
    {
        [DataMember]
        public string EnoId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
    }
}
