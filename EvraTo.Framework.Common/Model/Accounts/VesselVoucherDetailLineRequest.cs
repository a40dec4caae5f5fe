/*
 * Describes one vessel voucher line as a serializable contract. It holds a line number, DrAccount
 * and CrAccount strings, a currency, a nullable amount, a nullable date, several classification
 * strings and an Errors string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class VesselVoucherDetailLineRequest
    {
        /// <summary>
        /// LineNumber is a plain int, so a line sent without it reads as 0.
        /// </summary>
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string Claims { get; set; }
        [DataMember]
        public string CrAccount { get; set; }
        [DataMember]
        public string Curr { get; set; }
        [DataMember]
        public string DrAccount { get; set; }
        [DataMember]
        public string General1 { get; set; }
        [DataMember]
        public string General3 { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public decimal? OrigAmount { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string Ref { get; set; }
        [DataMember]
        public string Seasonal { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        /// <summary>
        /// Errors is a single string per line. ValidateVesselVoucherDetailsResponse carries a list
        /// of these lines next to its own IsError flag.
        /// </summary>
        [DataMember]
        public string Errors { get; set; }
    }
}
