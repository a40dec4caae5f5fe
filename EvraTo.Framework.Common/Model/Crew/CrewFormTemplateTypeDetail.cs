/*
 * Data contract for a form template type with flags, identifiers, description, short code and an
 * SPName string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewFormTemplateTypeDetail
    {
        [DataMember]
        public string FttId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// ModifyOnlyIsActive and IsActive are plain bools and default to false when not set.
        /// </summary>
        [DataMember]
        public bool ModifyOnlyIsActive { get; set; }
        [DataMember]
        public string DsgId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string SPName { get; set; }
    }
}
