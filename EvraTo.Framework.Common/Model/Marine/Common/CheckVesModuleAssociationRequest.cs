/*
 * Identifies a selected item by its id and table name, together with a vessel and
 * VlkIdAssociation, so the item's table travels as a string rather than as a type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class CheckVesModuleAssociationRequest
    {
        [DataMember]
        public string SelectedItemId { get; set; }
        [DataMember]
        public string SelectedItemTableName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdAssociation { get; set; }
    }
}
