using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// One quoted line for a supplier order, keyed by SupplierOrderLineId. UnitPrice,
    /// DiscountPercent and ExWorkDays are nullable, so an unquoted price or lead time is null
    /// rather than zero, and a zero price is a real value. SolDangerousGoods is bool? as well,
    /// which keeps null apart from false. Nothing in this class computes a discounted price from
    /// these fields.
    /// </summary>
    [DataContract]
    public class SupplierOrderLineQuote
    {
        #region Properties
        /// <summary>
        /// Gets or sets the supplier order line identifier.
        /// </summary>
        /// <value>
        /// The supplier order line identifier.
        /// </value>
        [DataMember]
        public string SupplierOrderLineId { get; set; }

        /// <summary>
        /// Gets or sets the unit price.
        /// </summary>
        /// <value>
        /// The unit price.
        /// </value>
        [DataMember]
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// Gets or sets the discount percent.
        /// </summary>
        /// <value>
        /// The discount percent.
        /// </value>
        [DataMember]
        public decimal? DiscountPercent { get; set; }

        /// <summary>
        /// Gets or sets the ex work days.
        /// </summary>
        /// <value>
        /// The ex work days.
        /// </value>
        [DataMember]
        public int? ExWorkDays { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>
        /// The notes.
        /// </value>
        [DataMember]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the DGL identifier.
        /// </summary>
        /// <value>
        /// The DGL identifier.
        /// </value>
        [DataMember]
        public string DglId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [sol dangerous goods].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sol dangerous goods]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool? SolDangerousGoods { get; set; }

        /// <summary>
        /// Gets or sets the sol harmonized number.
        /// </summary>
        /// <value>
        /// The sol harmonized number.
        /// </value>
        [DataMember]
        public string SolHarmonizedNumber { get; set; }

        #endregion Properties
    }
}
