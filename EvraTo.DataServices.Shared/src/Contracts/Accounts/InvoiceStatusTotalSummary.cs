using System;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Plain type with no [DataContract], so every public read/write property is serialised. Adding
    /// the attribute later drops all of them unless each is marked.
    /// </summary>
    public class InvoiceStatusTotalSummary
    {
        /// <summary>
        /// Gets or sets Dispute
        /// </summary>
        public Int32 Disputed { get; set; }
        /// <summary>
        /// Gets Or Sets Proforma
        /// </summary>
        public Int32 ProForma { get; set; }
        /// <summary>
        /// Gets or Sets Red
        /// </summary>
        public Int32 Red { get; set; }
        /// <summary>
        /// Gets or Sets  Amber
        /// </summary>
        public Int32 Amber { get; set; }
        /// <summary>
        /// Gets or sets Green
        /// </summary>
        public Int32 Green { get; set; }
    }
}
