/*
 * Returns just the invoice header id as a single string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedPostingResult
    {
        [DataMember]
        public string InvoiceHeaderId { get; set; }
    }
}
