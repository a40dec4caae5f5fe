using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Authorisation state flags for an order. Most flags are plain bool and default to false when
    /// absent, so a missing flag reads the same as a negative answer.
    /// IsProformaAuthorisationProcessed alone is bool?, which gives three states: true, false and
    /// null, where null means no value was supplied. Code reading it has to handle null rather than
    /// treat it as false. The FO pair is split: IsFOAuthRequired says whether that authorisation is
    /// needed, and IsOrderFOAuthorisationProcessed says whether it has been processed.
    /// </summary>
    [DataContract]
    public class PendingOrderAuthorisationDetail
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is current user authorisation required.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is current user authorisation required; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsCurrentUserAuthorisationRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is further order authorisation required.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is further order authorisation required; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsFurtherOrderAuthorisationRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is order authorisation processed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is order authorisation processed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsOrderAuthorisationProcessed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is client authorisation required.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is client authorisation required; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsClientAuthorisationRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is client authorisation processed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is client authorisation processed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsClientAuthorisationProcessed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is proforma authorisation processed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is proforma authorisation processed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool? IsProformaAuthorisationProcessed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is order fo authorisation processed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is order fo authorisation processed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsOrderFOAuthorisationProcessed { get; set; }

        /// <summary>Gets or sets a value indicating whether this instance is Flag Officer Authorisation Needed.</summary>
        /// <value><c>true</c> if this instance is Flag Officer Authorisation Needed; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsFOAuthRequired { get; set; }
        #endregion Properties

    }
}
