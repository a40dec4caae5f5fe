/*
 * Holds the parts of a bank statement's detailed description as separate string members, each
 * serialized under its short name exactly as written. Every member is text, the value date
 * included, so the reader does any parsing into dates or numbers.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Operation
{
    [DataContract]
    public class BankStatementDetailedDescription
    {
        [DataMember]
        public string FTC { get; set; }
        [DataMember]
        public string FTD { get; set; }
        [DataMember]
        public string YourRef { get; set; }
        [DataMember]
        public string Ref { get; set; }
        [DataMember]
        public string InvNo { get; set; }
        [DataMember]
        public string ValueDate { get; set; }
        [DataMember]
        public string Beneficiary { get; set; }
        [DataMember]
        public string BI { get; set; }
        [DataMember]
        public string BN { get; set; }
        [DataMember]
        public string BO { get; set; }
        [DataMember]
        public string AB { get; set; }
        [DataMember]
        public string OA { get; set; }
        [DataMember]
        public string VSGL00 { get; set; }
    }
}
