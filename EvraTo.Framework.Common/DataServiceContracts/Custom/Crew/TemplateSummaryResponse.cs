/*
 * Summarizes one template with its flags and exclusion data. TemplateId here is an Int64, unlike
 * the string TemplateId in TemplateCompleteRequest, so values have to be converted between the
 * two.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class TemplateSummaryResponse
    {
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public bool IsCore { get; set; }
        [DataMember]
        public bool IsAutoAssigned { get; set; }
        [DataMember]
        public bool IsTemplateActive { get; set; }
        [DataMember]
        public bool IsPermanentExclude { get; set; }
        [DataMember]
        public string ExcludeRemarks { get; set; }
        [DataMember]
        public Int64 TemplateId { get; set; }
        /// <summary>
        /// Nullable, so a null ExcludeToDate leaves the exclusion without an end date on the wire.
        /// </summary>
        [DataMember]
        public DateTime? ExcludeToDate { get; set; }
    }
}
