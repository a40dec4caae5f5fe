/*
 * Request contract with a component name and a vessel id; neither is checked here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetConsumablesCatalogueRequest
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
