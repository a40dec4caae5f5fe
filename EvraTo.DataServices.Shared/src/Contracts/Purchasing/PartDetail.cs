/*
 * Serializable contract carrying one vessel part id.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class PartDetail
    {
        [DataMember]
        public string VesselPartId { get; set; }
        /// <summary>
        /// Static and without DataMember, so it is not serialized and one value is shared by every
        /// instance.
        /// </summary>
        public static string BarcodeText { get; set; }
    }
}
