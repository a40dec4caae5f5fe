using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// This class has no [DataContract], so the DataContractSerializer treats it as a plain type
    /// and serializes every public read-write property. The [DataMember] marks below neither select
    /// nor exclude anything. IsDeleted reads false when not set.
    /// </summary>
    public class LinkedDefectRequisitionRequest
    {
        #region Properties
        /// <summary>
        /// Gets or sets the drq identifier.
        /// </summary>
        /// <value>
        /// The drq identifier.
        /// </value>
        [DataMember]
        public string DrqId { get; set; }

        /// <summary>
        /// Gets or sets the dwo identifier.
        /// </summary>
        /// <value>
        /// The dwo identifier.
        /// </value>
        [DataMember]
        public string DwoId { get; set; }

        /// <summary>
        /// Gets or sets the order identifier.
        /// </summary>
        /// <value>
        /// The order identifier.
        /// </value>
        [DataMember]
        public string OrderId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is deleted; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion
    }
}
