/*
 * Summary data contract for a form template type with its status, group description and update
 * stamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewFormTemplateTypeSummary
    {
        [DataMember]
        public string FttId { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ScannedGroupDesc { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Non-nullable, so a summary built without this value reports DateTime.MinValue instead of
        /// null.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string SPName { get; set; }
    }
}
