/*
 * Holds one vessel inventory item: its VivId, name, comment, drawing position, maker reference and
 * MunId, plus nullable VivRob and VivCertificateRequired. OrderLineInfoDetails embeds it as
 * VesInventory.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class VesInventoryDetails
    {
        [DataMember]
        public string MunId { get; set; }
        [DataMember]
        public string VivComment { get; set; }
        [DataMember]
        public string VivDrawingPos { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string VivMakersRef { get; set; }
        [DataMember]
        public string VivName { get; set; }
        [DataMember]
        public int? VivRob { get; set; }
        [DataMember]
        public bool? VivCertificateRequired { get; set; }
    }
}
