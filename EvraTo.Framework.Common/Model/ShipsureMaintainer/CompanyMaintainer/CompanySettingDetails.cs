/*
 * Holds a company's correspondence e-mail and four flags covering PO inclusion, documents,
 * rounding and credit notes. The flags are non-nullable, so an omitted one arrives as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanySettingDetails
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CorrespondenceEmail { get; set; }
        [DataMember]
        public bool IncludesPOInEmail { get; set; }
        [DataMember]
        public bool IsIncludeDocuments { get; set; }
        [DataMember]
        public bool IsRoundOff { get; set; }
        [DataMember]
        public bool IsSendCreditNotes { get; set; }
    }
}
