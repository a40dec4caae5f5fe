using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Carries an order number with the CoyId, RoleIdentifier, EosId and EIC_ID strings used for
    /// order authorisation. Each is serialized under its property name, underscore included, and
    /// arrives as null when left out.
    /// </summary>
    [DataContract]
    public class EntityOrderAuthorizationDetail
    {
        #region properties

        /// <summary>
        /// Gets or sets the company identifier.
        /// </summary>
        /// <value>
        /// The company identifier.
        /// </value>
        [DataMember]
        public string CoyId { get; set; }

        /// <summary>
        /// Gets or sets the role identifier.
        /// </summary>
        /// <value>
        /// The role identifier.
        /// </value>
        [DataMember]
        public string RoleIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the eos identifier.
        /// </summary>
        /// <value>
        /// The eos identifier.
        /// </value>
        [DataMember]
        public string EosId { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>
        /// The order number.
        /// </value>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the eic identifier.
        /// </summary>
        /// <value>
        /// The eic identifier.
        /// </value>
        [DataMember]
        public string EIC_ID { get; set; }

        #endregion properties
    }
}
