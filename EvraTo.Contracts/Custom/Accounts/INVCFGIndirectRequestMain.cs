/*
 * Serializable request naming an IsrId, source, destination and client ids, an integer attribute,
 * a direct-invoice flag and a list of company ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class INVCFGIndirectRequestMain
    {
        [DataMember]
        public string IsrId { get; set; }
        [DataMember]
        public string SourceCoyId { get; set; }
        [DataMember]
        public string DestinationCmpId { get; set; }
        [DataMember]
        public string DestinationCoyId { get; set; }
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string ClientCoyId { get; set; }
        /// <summary>
        /// When the member is not sent it defaults to false, so a receiver cannot tell it apart
        /// from an explicit false.
        /// </summary>
        [DataMember]
        public bool isDirectInvoice { get; set; }
        [DataMember]
        public List<string> companyList { get; set; }
    }
}
