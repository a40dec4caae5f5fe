/*
 * Serializable row that pairs string keys with a defect number, name, status code and text, a
 * category, an optional due date and a DefectWorkOrderStatus value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectTaskMappedWorkOrder
    {
        [DataMember]
        public string DwmId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string Category { get; set; }
        /// <summary>
        /// DueDate is nullable, so a row without a due date carries null instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DefectWorkOrderStatus WorkOrdersStatus { get; set; }
    }
}
