/*
 * Names a source company and order, plus a target vessel and an account code, for a copy.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CopyOrderParameters
    {
        [DataMember]
        public string FromCoyId { get; set; }
        [DataMember]
        public string FromOrderNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        /// <summary>
        /// The flag is typed as a string rather than a bool, so the receiver has to parse it; this
        /// contract fixes no allowed values.
        /// </summary>
        [DataMember]
        public string IsCopyNotes { get; set; }
        
    }
}
