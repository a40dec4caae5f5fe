/*
 * Links a list of seafarer recovery ids to one invoice detail line id; the list holds plain
 * strings and may be null or empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SeafarerRecoveriesLinkRequest
    {
        [DataMember]
        public string InvoiceDetailLineId { get; set; }
        [DataMember]
        public List<string> SeafarerRecoveryIds { get; set; }
    }
}
