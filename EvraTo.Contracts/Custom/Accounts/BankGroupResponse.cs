/*
 * Bank payment settings for one bank: name, SWIFT code, payment method, payment directory and
 * sub-path, and an upload website.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class BankGroupResponse
    {
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string PaymentMethod { get; set; }
        /// <summary>
        /// Parts of the SWIFT identifier are carried as split pieces, characters one to four and
        /// five to six, alongside the full BankSwiftCode. Nothing in this type keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public string SwiftIdentifierFirstFour { get; set; }
        [DataMember]
        public string SwiftIdentifierFiveAndSix { get; set; }
        [DataMember]
        public string PaymentDirectory { get; set; }
        [DataMember]
        public string UploadFileWebsite { get; set; }
        [DataMember]
        public string BankSwiftCode { get; set; }
        [DataMember]
        public string PaymentDirectorySubPath { get; set; }
    }
}
