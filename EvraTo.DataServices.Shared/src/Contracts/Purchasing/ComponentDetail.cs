using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Equipment component details. MakerId and Maker are separate members, one for the maker's id
    /// and one for its name. They travel independently, so either may be null while the other is
    /// set. IsCriticalComponent is a plain bool and reads false when absent. ServiceComponentDetail
    /// carries a nullable IsCritical instead, so mapping between the two needs a rule for null.
    /// WarrantyEndDate is nullable, so a component with no warranty end can be sent as null. Member
    /// names are wire names, so renaming any property breaks peers built against this contract.
    /// </summary>
    [DataContract]
    public class ComponentDetail
    {
        #region Properties
        /// <summary>
        /// Gets or sets the component identifier.
        /// </summary>
        /// <value>
        /// The component identifier.
        /// </value>
        [DataMember] 
        public string ComponentId { get; set; }

        /// <summary>
        /// Gets or sets the component code.
        /// </summary>
        /// <value>
        /// The component code.
        /// </value>
        [DataMember]
        public string ComponentCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the component.
        /// </summary>
        /// <value>
        /// The name of the component.
        /// </value>
        [DataMember]
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets the type of the component.
        /// </summary>
        /// <value>
        /// The type of the component.
        /// </value>
        [DataMember]
        public string ComponentType { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the maker.
        /// </summary>
        /// <value>
        /// The maker.
        /// </value>
        [DataMember]
        public string MakerId { get; set; }

        /// <summary>
        /// Gets or sets the name of the maker.
        /// </summary>
        /// <value>
        /// The name of the maker.
        /// </value>
        [DataMember]
        public string Maker { get; set; }

        /// <summary>
        /// Gets or sets the type of the design.
        /// </summary>
        /// <value>
        /// The type of the design.
        /// </value>
        [DataMember]
        public string DesignType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is critical component.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is critical component; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsCriticalComponent { get; set; }

        /// <summary>
        /// Gets or sets the component notes.
        /// </summary>
        /// <value>
        /// The component notes.
        /// </value>
        [DataMember]
        public string ComponentNotes { get; set; }

        /// <summary>
        /// Gets or sets the warranty end date.
        /// </summary>
        /// <value>
        /// The warranty end date.
        /// </value>
        [DataMember]
        public DateTime? WarrantyEndDate { get; set; }

        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        /// <value>
        /// The vessel identifier.
        /// </value>
        [DataMember]
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        /// <value>
        /// The name of the vessel.
        /// </value>
        [DataMember]
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        [DataMember]
        public string Position { get; set; }



        #endregion Properties
    }
}
