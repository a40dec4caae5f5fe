/*
 * Reports only whether a company's OCR service has expired.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Shipsure.CommonOCR
{
    [DataContract]
    public class CompanyOCRDetails
    {
        [DataMember]
        public bool IsServiceExpired { get; set; }
    }
}
