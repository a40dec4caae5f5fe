/*
 * Serializable request naming the account, client, destination and source ids plus an invoice date
 * for an issuer lookup. All ids are plain strings, so nothing here checks their format or
 * presence.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.ViewModel
{
    [DataContract]
    public class InvoiceIssuerSRDetailsRequest
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string Aux8Lookup { get; set; }
        [DataMember]
        public string ClientCmpId { get; set; }
        [DataMember]
        public string ClientCoyId { get; set; }
        [DataMember]
        public string DestinationCmpId { get; set; }
        [DataMember]
        public string DestinationCoyId { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted date arrives as DateTime.MinValue rather than null, and
        /// callers must treat that value as missing.
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public string SourceCoyId { get; set; }
    }
}
