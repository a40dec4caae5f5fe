/*
 * Holds a single CatalogueName string for a mapped catalogue item.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedCatalogueItemDetail
    {
        [DataMember]
        public string CatalogueName { get; set; }
    }
}
