/*
 * Carries the fields for saving an automatic master invoice: header ids and descriptions, a
 * payment term, two attribute members and a list of AMICustomerDetails entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveAutoMasterInvoiceRequest
    {
        /// <summary>
        /// HMIAttribute is an int while FNLLineAttribute is a string, so the two attributes cannot
        /// be handled as one type.
        /// </summary>
        [DataMember]
        public int HMIAttribute { get; set; }
        [DataMember]
        public string ITLId { get; set; }
        [DataMember]
        public string BADId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Nothing here sets a default list, so it may arrive null or empty.
        /// </summary>
        [DataMember]
        public List<AMICustomerDetails> CustomerDetailsList { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string FNLLineAttribute { get; set; }
        [DataMember]
        public string HMIDesc { get; set; }
        [DataMember]
        public string HMIId { get; set; }
        [DataMember]
        public string HMIMasterName { get; set; }
        /// <summary>
        /// Plain int, so a payment term missing from the data reads as 0.
        /// </summary>
        [DataMember]
        public int HMIPaymentTerm { get; set; }
        [DataMember]
        public string HMIPeriodDesc { get; set; }
        [DataMember]
        public string SrcCmpId { get; set; }
        [DataMember]
        public string SrcCoyId { get; set; }
    }
}
