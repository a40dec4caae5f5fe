/*
 * Serializable request naming, by PtrId alone, the component whose lube oil mapping is to be
 * removed.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class RemoveComponenLubeOilMappingRequest
    {
        [DataMember]
        public string PtrId { get; set; }
    }
}
