/*
 * Invoice address of a vessel for an accounting company, held as six separate address lines rather
 * than one block.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class InvoiceAddressDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// The six lines are independent strings; nothing here requires them to be filled in order
        /// or limits their length.
        /// </summary>
        [DataMember]
        public string InvoiceAddress1 { get; set; }
        [DataMember]
        public string InvoiceAddress2 { get; set; }
        [DataMember]
        public string InvoiceAddress3 { get; set; }
        [DataMember]
        public string InvoiceAddress4 { get; set; }
        [DataMember]
        public string InvoiceAddress5 { get; set; }
        [DataMember]
        public string InvoiceAddress6 { get; set; }
    }
}
