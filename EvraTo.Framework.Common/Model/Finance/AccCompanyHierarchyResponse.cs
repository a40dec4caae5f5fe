/*
 * Serializable entry that joins a company id with a vessel name and the text shown for that entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccCompanyHierarchyResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DisplayText { get; set; }
    }
}
