/*
 * Carries one InvoiceDocumentDetail to save and a Refetch flag that reads as false when missing.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveInvoiceDocumentReq
    {
        [DataMember]
        public InvoiceDocumentDetail InvoiceDocumentDetail { get; set; }
        [DataMember]
        public bool Refetch { get; set; }
    }
}
