/*
 * Request contract asking for the components mapped to catalogue CatId on vessel VesId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CatalogueMappedComponentRequest
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
