/*
 * Describes one allocation from a source to a destination, with company, vessel and welneren ids
 * for each side, the destination vessel name, viv and vti ids, vivName and vtiQuantity.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesInventoryAllocationResponse
    {
        [DataMember]
        public string coyIdDest { get; set; }
        [DataMember]
        public string coyIdSrc { get; set; }
        [DataMember]
        public string vesIdDest { get; set; }
        [DataMember]
        public string vesIdSrc { get; set; }
        [DataMember]
        public string vesNameDest { get; set; }
        [DataMember]
        public string vivId { get; set; }
        [DataMember]
        public string vivName { get; set; }
        [DataMember]
        public string vtiId { get; set; }
        /// <summary>
        /// Plain int, so a missing quantity reads as 0; like every member here, its lower camel
        /// name goes on the wire as written.
        /// </summary>
        [DataMember]
        public int vtiQuantity { get; set; }
        [DataMember]
        public string welnerenIdDest { get; set; }
        [DataMember]
        public string welnerenIdSrc { get; set; }
    }
}
