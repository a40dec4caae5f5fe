using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Component details for service records. IsCritical is bool?, so null, true and false are all
    /// distinct on the wire, and readers must not assume a value. IsDeleted is a plain bool that
    /// defaults to false. LastServiceDate and DueDate are both nullable, and nothing here enforces
    /// their order.
    /// </summary>
    [DataContract]
    public class ServiceComponentDetail
    {
        #region properties
        /// <summary>
        /// Identifier of component started service
        /// </summary>
        [DataMember]
        public string ComponentId { get; set; }

        /// <summary>
        /// Component Name 
        /// </summary>
        [DataMember]
        public string ComponentName { get; set; }

        /// <summary>
        /// Maker Name
        /// </summary>
        [DataMember]
        public string Maker { get; set; }


        /// <summary>
        /// Serial Number of the Component
        /// </summary>
        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Is Component Critial - Y/N
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }

        /// <summary>
        /// Position
        /// </summary>
        [DataMember]
        public string Position { get; set; }

        /// <summary>
        /// Is deleted
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }


        /// <summary>
        /// Maker's Model
        /// </summary>
        [DataMember]
        public string Model { get; set; }

        /// <summary>
        /// Designer
        /// </summary>
        [DataMember]
        public string Designer { get; set; }

        /// <summary>
        /// Last Service Date
        /// </summary>
        [DataMember]
        public DateTime? LastServiceDate { get; set; }


        /// <summary>
        /// Due Date
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }




        #endregion


    }
}
