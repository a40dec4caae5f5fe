/*
 * Describes a payscale template by its id, description, active flag and start date, the user and
 * time of its last update, and the PayscaleMap entries serialized inside it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.PayrollPayscaleTemplateMainTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PayrollPayscaleTemplateMain
    {
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string PayscaleTemplateDescription { get; set; }
        [DataMember]
        public string PayscaleTemplateId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// UpdatedOn is non-nullable, unlike StartDate and IsActive, so it reads as
        /// DateTime.MinValue when not supplied.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public List<PayscaleMap> PayscaleMaps { get; set; }
    }
}
