using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// ShowMarketPlaceIcon is nullable, so leaving it out sends null, not false.
    /// </summary>
    [DataContract]
    public class SummaryPurchOrderCompReq
    {
        #region Props

        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }

        /// <summary>
        /// Gets or sets the show market place icon.
        /// </summary>
        /// <value>
        /// The show market place icon.
        /// </value>
        [DataMember]
        public bool? ShowMarketPlaceIcon { get; set; }

        #endregion

    }
}
